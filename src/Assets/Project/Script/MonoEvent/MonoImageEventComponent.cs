/*
 * Collects every Image under this GameObject, inactive ones included, whose object name starts
 * with "img_" into a dictionary keyed by that name. Callers then set fill, color, sprite and
 * active state, or read the sprite and Transform, by name. Init must run first: before it, or when
 * no name matches, the dictionary stays null, setters do nothing and getters return null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Script.MonoEvent
{
    public class MonoImageEventComponent : MonoBehaviour
    {
        private readonly string QianZhui = "img_";
        //需要解析的图片
        private Dictionary<string, Image> dic_Image;
        //身上所有的图片
        private Image[] TotalImage;

        // Use this for initialization
        public void Awake()
        {

        }

        // Use this for initialization
        public void Start()
        {


        }
        /// <summary>
        /// Unity clamps fillAmount to 0..1, so 1.5 is stored as 1; the fill only shows on an Image
        /// whose type is Filled.
        /// </summary>
        public void SetImageAmout(string imgName, float v)
        {
            if (dic_Image != null && dic_Image.ContainsKey(imgName))
            {
                dic_Image[imgName].fillAmount = v;
            }
            else
            {
            }


        }
        public void SetImageColor(string imgName, Color color)
        {
            if (dic_Image != null && dic_Image.ContainsKey(imgName))
            {
                dic_Image[imgName].color = color;
            }
            else
            {
            }


        }



        public void SetImageState(string imgName, bool flag)
        {
            if (dic_Image != null && dic_Image.ContainsKey(imgName))
            {
                // Switches the whole GameObject, so its children hide or show with it.
                dic_Image[imgName].gameObject.SetActive(flag);
            }
            else
            {
            }
        }
        public void SetImageSprite(string imgName, Sprite sprite)
        {
            if (dic_Image != null && dic_Image.ContainsKey(imgName))
            {
                dic_Image[imgName].sprite = sprite;
            }
            else
            {
            }
        }
        /// <summary>
        /// Null means either an unknown name or an Image with no sprite assigned.
        /// </summary>
        public Sprite GetImageSprite(string imgName)
        {
            if (dic_Image != null && dic_Image.ContainsKey(imgName))
            {
                return dic_Image[imgName].sprite;
            }

            return null;
        }

        public Transform GetImageTransform(string imgName)
        {
            if (dic_Image != null && dic_Image.ContainsKey(imgName))
            {
                return dic_Image[imgName].transform;
            }
            return null;
        }

        //初始化
        public void Init()
        {
            //第一步：获取身上所有组件Image，并且存到字典里面
            TotalImage = this.gameObject.GetComponentsInChildren<Image>(true);
            for (var i = 0; i < TotalImage.Length; i++)
            {

                // Case-sensitive ordinal prefix test; Images on objects with other names are
                // ignored.
                if (TotalImage[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_Image == null)
                {
                    dic_Image = new Dictionary<string, Image>();
                }
                // When two objects share a name, the first one found stays registered and later
                // ones are skipped.
                if (dic_Image.ContainsKey(TotalImage[i].gameObject.name))
                {
                    continue;
                }
                dic_Image.Add(TotalImage[i].gameObject.name, TotalImage[i]);
            }





        }
    }
}
