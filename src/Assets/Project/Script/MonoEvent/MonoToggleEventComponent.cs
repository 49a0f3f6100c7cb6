/*
 * Finds every Toggle under this GameObject, inactive ones included, and keeps those named with the
 * "tog_" prefix in a dictionary keyed by that name. Callers set, read, show or hide each toggle by
 * name. Init must run first: before it, or with no match, setters do nothing and getters return
 * false or null. When a registered toggle changes state, OnToggleClickAction runs first, then the
 * callback bound under that toggle's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Project.Script.MonoEvent
{
    public class MonoToggleEventComponent : MonoBehaviour
    {
        /// <summary>
        /// Callbacks keyed by full object name, prefix included; created on the first BindEvent.
        /// </summary>
        private Dictionary<string, Action<bool>> dic_Binder;
        private Dictionary<string, Toggle> dic_Toggle;
        public Action<Toggle, bool> OnToggleClickAction;

        private readonly string QianZhui = "tog_";

        //身上所有开关
        private Toggle[] TotalToggle;

        public void Awake()
        {

        }

        // Use this for initialization
        public void Start()
        {



        }






        public void SetToggleValue(string togName, bool flag)
        {
            if (dic_Toggle != null && dic_Toggle.ContainsKey(togName))
            {


                // Setting isOn fires onValueChanged when the state changes, so the Init listeners
                // also run for changes made from code.
                dic_Toggle[togName].isOn = flag;
            }
            else
            {
            }
        }
        /// <summary>
        /// An unknown name returns false, the same as an unchecked toggle.
        /// </summary>
        public bool GetToggleValue(string togName)
        {
            if (dic_Toggle != null && dic_Toggle.ContainsKey(togName))
            {



                return dic_Toggle[togName].isOn;
            }
            return false;
        }






        /// <summary>
        /// 初始化字典
        /// <para>
        /// **第一步**：获取身上所有组件Toggle，并且存到字典里面
        /// </para>
        /// <para>
        /// **第二步**：给每一个Toggle绑定点击事件
        /// </para>
        /// </summary>
        public void Init()
        {
            //第一步：获取身上所有组件Toggle，并且存到字典里面

            TotalToggle = this.gameObject.GetComponentsInChildren<Toggle>(true);



            for (var i = 0; i < TotalToggle.Length; i++)
            {



                if (TotalToggle[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_Toggle == null)
                {
                    dic_Toggle = new Dictionary<string, Toggle>();
                }
                // The first toggle with a given name wins; duplicates get no listener, and running
                // Init again adds none to names already stored.
                if (dic_Toggle.ContainsKey(TotalToggle[i].gameObject.name))
                {
                    continue;
                }
                dic_Toggle.Add(TotalToggle[i].gameObject.name, TotalToggle[i]);

                //第二步：给每一个Toggle绑定点击事件

                var tmpindex = i;
                // tmpindex keeps this iteration's index for the lambda; the shared loop variable i
                // would read TotalToggle.Length when the event fires.
                TotalToggle[i].onValueChanged.AddListener((val) =>
                {
                    // The shared handler runs before the name-bound callback, and both receive the
                    // new state.
                    if (OnToggleClickAction != null)
                    {
                        OnToggleClickAction(TotalToggle[tmpindex], val);
                    }

                    /// <summary>
                    /// 调用监听器
                    /// </summary>
                    InvokeEvent(TotalToggle[tmpindex].name, val);
                });




            }

        }



        public void SetToggleState(string togName, bool state)
        {
            if (dic_Toggle != null && dic_Toggle.ContainsKey(togName))
            {


                dic_Toggle[togName].gameObject.SetActive(state);
            }
        }
        public Transform GetToggleTransform(string togName)
        {
            if (dic_Toggle != null && dic_Toggle.ContainsKey(togName))
            {



                return dic_Toggle[togName].transform;
            }
            return null;
        }


        #region 监听器

        /// <summary>
        /// 绑定函数
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="action"></param>
        public void BindEvent(string strName, Action<bool> action)
        {
            if (dic_Binder == null)
            {
                dic_Binder = new Dictionary<string, Action<bool>>();
            }
            // The indexer replaces any earlier callback for the name, so only the last one bound
            // runs.
            dic_Binder[strName] = action;
        }

        /// <summary>
        /// 调用函数
        /// </summary>
        /// <param name="strName"></param>
        private void InvokeEvent(string strName, bool flag)
        {
            if (dic_Binder != null && dic_Binder.ContainsKey(strName) && (dic_Binder[strName] != null))
            {
                dic_Binder[strName](flag);
            }
        }

        #endregion





    }
}
