/*
 * Finds every Dropdown under this GameObject, inactive ones included, and keeps those whose object
 * name starts with "ddn_" in a dictionary keyed by that name. Callers then read, set, show, hide
 * and refill them by name. Init must run first: until then, or when no name matches, the
 * dictionary is null, so setters do nothing and getters return 0 or null. When a registered
 * dropdown's value changes, OnDropdownSelectAction runs first, then the callback bound under that
 * dropdown's name with BindEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Script.MonoEvent
{

    public class MonoDropdownEventComponent : MonoBehaviour
    {
        /// <summary>
        /// Callbacks keyed by full object name, prefix included; one per name, created on the first
        /// BindEvent.
        /// </summary>
        private Dictionary<string, Action<int>> dic_Binder;
        private Dictionary<string, Dropdown> dic_Dropdown;
        /// <summary>
        /// Shared handler for every registered dropdown; it receives the dropdown and its new
        /// index.
        /// </summary>
        public Action<Dropdown, int> OnDropdownSelectAction;

        private readonly string QianZhui = "ddn_";
        //身上所有下拉框
        private Dropdown[] TotalDropdown;

        public void Awake()
        {

        }

        // Use this for initialization
        public void Start()
        {



        }


        /// <summary>
        /// Selects the option whose text equals val exactly; an unknown name or text leaves the
        /// dropdown as it is. With options "Low" and "High", val "High" selects index 1.
        /// </summary>
        public void SetDropdownValue(string ddnName, string val)
        {
            if (dic_Dropdown != null && dic_Dropdown.ContainsKey(ddnName))
            {



                var allOptions = dic_Dropdown[ddnName].options;
                // SingleOrDefault throws InvalidOperationException when two options have the same
                // text, so option texts must be unique.
                var conditionOption = allOptions.SingleOrDefault(data => data.text == val);
                if (conditionOption != null)
                {
                    var index = allOptions.IndexOf(conditionOption);

                    // Assigning value makes Unity fire onValueChanged when the index changes, so
                    // the listeners added in Init run for this change too.
                    dic_Dropdown[ddnName].value = index;
                    dic_Dropdown[ddnName].RefreshShownValue();



                }
                else
                {

                }



            }
            else
            {

            }
        }
        /// <summary>
        /// The index is not checked here; Unity clamps it into the option range, and a changed
        /// value fires the Init listeners.
        /// </summary>
        public void SetDropdownValue(string ddnName, int index)
        {
            if (dic_Dropdown != null && dic_Dropdown.ContainsKey(ddnName))
            {


                dic_Dropdown[ddnName].value = index;


                dic_Dropdown[ddnName].RefreshShownValue();

            }
            else
            {

            }
        }


        /// <summary>
        /// Returns the selected index widened to float; an unknown name also gives 0, the same as
        /// the first option.
        /// </summary>
        public float GetDropdownValue(string ddnName)
        {
            if (dic_Dropdown != null && dic_Dropdown.ContainsKey(ddnName))
            {


                return dic_Dropdown[ddnName].value;
            }
            return 0;
        }





        /// <summary>
        /// 初始化字典
        /// <para>
        /// **第一步**：获取身上所有组件Dropdown，并且存到字典里面
        /// </para>
        /// <para>
        /// **第二步**：给每一个Dropdown绑定点击事件
        /// </para>
        /// </summary>
        public void Init()
        {
            //第一步：获取身上所有组件Dropdown，并且存到字典里面

            TotalDropdown = this.gameObject.GetComponentsInChildren<Dropdown>(true);



            for (var i = 0; i < TotalDropdown.Length; i++)
            {



                // Ordinal match is case-sensitive, so "DDN_x" or "ddnx" is skipped.
                if (TotalDropdown[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_Dropdown == null)
                {
                    dic_Dropdown = new Dictionary<string, Dropdown>();
                }
                // Only the first object found with a given name is kept; later duplicates get no
                // entry and no listener, and calling Init again adds no second listener to names
                // already stored.
                if (dic_Dropdown.ContainsKey(TotalDropdown[i].gameObject.name))
                {
                    continue;
                }
                dic_Dropdown.Add(TotalDropdown[i].gameObject.name, TotalDropdown[i]);


                    //第二步：给每一个Dropdown绑定点击事件
                    var tmpindex = i;
                    // tmpindex copies i because the lambda runs later; capturing the shared loop
                    // variable i would read its final value, TotalDropdown.Length, and index out
                    // of range.
                    TotalDropdown[i].onValueChanged.AddListener((val) =>
                    {
                        // The shared handler runs before the name-bound callback, and both receive
                        // the same new index.
                        if (OnDropdownSelectAction != null)
                        {
                            OnDropdownSelectAction(TotalDropdown[tmpindex], val);
                        }
                          


                        /// <summary>
                        /// 调用监听器
                        /// </summary>
                        InvokeEvent(TotalDropdown[tmpindex].name, val);
                    });




                }

        }



        public void SetDropdownState(string ddnName, bool state)
        {
            if (dic_Dropdown != null && dic_Dropdown.ContainsKey(ddnName))
            {


                dic_Dropdown[ddnName].gameObject.SetActive(state);
            }
        }
        public Transform GetDropdownTransform(string ddnName)
        {
            if (dic_Dropdown != null && dic_Dropdown.ContainsKey(ddnName))
            {


                return dic_Dropdown[ddnName].transform;
            }
            return null;
        }


        #region 监听器

        /// <summary>
        /// 绑定函数
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="action"></param>
        public void BindEvent(string strName, Action<int> action)
        {
            if (dic_Binder == null)
            {
                dic_Binder = new Dictionary<string, Action<int>>();
            }
            // The indexer replaces any earlier callback for the name, so only the last one bound
            // runs; names can be bound before Init.
            dic_Binder[strName] = action;
        }

        /// <summary>
        /// 调用函数
        /// </summary>
        /// <param name="strName"></param>
        private void InvokeEvent(string strName, int val)
        {
            if (dic_Binder != null && dic_Binder.ContainsKey(strName) && (dic_Binder[strName] != null))
            {
                dic_Binder[strName](val);
            }
        }


        #endregion

        #region 扩展








        /// <summary>
        /// 设置Dropdown选择的数量和值
        /// </summary>
        /// <param name="ddnName">Dropdown名字</param>
        /// <param name="newvalue">Dropdown的值列表</param>
        public void SetDropdownSelectValue(string ddnName, List<string> newvalue)
        {
            if (dic_Dropdown != null && dic_Dropdown.ContainsKey(ddnName))
            {


                dic_Dropdown[ddnName].ClearOptions();
                // Replaces the whole option list with newvalue, in its order, then redraws the
                // caption to match.
                dic_Dropdown[ddnName].AddOptions(newvalue);


                dic_Dropdown[ddnName].RefreshShownValue();

            }
            else
            {

            }
        }
        #endregion
    }
}
