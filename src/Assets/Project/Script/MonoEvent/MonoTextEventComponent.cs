/*
 * Stores every Text under this GameObject, inactive ones included, whose object name starts with
 * "txt_", keyed by that name. Callers set or read its string and get its Transform or the Text
 * component itself. Init must run first: before it, or without matches, SetTextString does nothing
 * and the getters return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Script.MonoEvent
{
    //需要解析的文本
    public class MonoTextEventComponent : MonoBehaviour
    {


        private Dictionary<string, Text> dic_Text;
        private readonly string QianZhui = "txt_";
        //身上所有的文本
        private Text[] TotalText;

        // Use this for initialization
        public void Awake()
        {


        }

        // Use this for initialization
        public void Start()
        {


        }





        public void SetTextString(string txtName, string str)
        {
            if (dic_Text != null && dic_Text.ContainsKey(txtName))
            {
                dic_Text[txtName].text = str;
            }
        }
        /// <summary>
        /// Null means an unknown name, not empty text; a registered Text can return an empty
        /// string.
        /// </summary>
        public string GetTextString(string txtName)
        {
            if (dic_Text != null && dic_Text.ContainsKey(txtName))
            {
                return dic_Text[txtName].text;

            }

            return null;
        }


        public Transform GetTextTransform(string txtName)
        {
            if (dic_Text != null && dic_Text.ContainsKey(txtName))
            {
                return dic_Text[txtName].transform;
            }
            return null;
        }
        /// <summary>
        /// Hands out the Text component so callers can change properties that the other methods
        /// don't reach.
        /// </summary>
        public Text GetTextGetComponent(string txtName)
        {
            if (dic_Text != null && dic_Text.ContainsKey(txtName))
            {


                return dic_Text[txtName];
            }
            return null;
        }


        //初始化
        public void Init()
        {
            //第一步：获取身上所有组件Text，并且存到字典里面
            TotalText = gameObject.GetComponentsInChildren<Text>(true);
            for (var i = 0; i < TotalText.Length; i++)
            {

                if (TotalText[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_Text == null)
                {
                    dic_Text = new Dictionary<string, Text>();
                }
                // Keeps the first Text found for each name; later ones with the same name are
                // skipped.
                if (dic_Text.ContainsKey(TotalText[i].gameObject.name))
                {
                    continue;
                }
                dic_Text.Add(TotalText[i].gameObject.name, TotalText[i]);
            }
        }
    }
}
