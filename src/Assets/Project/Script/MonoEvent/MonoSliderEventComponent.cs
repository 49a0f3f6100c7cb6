/*
 * Finds every Slider under this GameObject, inactive ones included, and keeps those named with the
 * "sdr_" prefix in a dictionary keyed by that name. Callers set value and range, show, hide or
 * read each slider by name. Init must run first: before it, or with no match, setters do nothing
 * and getters return 0 or null. When a registered slider's value changes, OnSliderClickAction runs
 * first, then the callback bound under that slider's name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Script.MonoEvent
{
    public class MonoSliderEventComponent : MonoBehaviour
    {
        private Dictionary<string, Action<float>> dic_Binder;
        private Dictionary<string, Slider> dic_Slider;
        public Action<Slider, float> OnSliderClickAction;

        private readonly string QianZhui = "sdr_";

        //身上所有滑动条
        private Slider[] TotalSlider;

        public void Awake()
        {

        }

        // Use this for initialization
        public void Start()
        {



        }




        public void SetSliderValue(string sdrName, float val)
        {
            if (dic_Slider != null && dic_Slider.ContainsKey(sdrName))
            {


                // Unity clamps val into the slider's current min..max and fires onValueChanged
                // when the stored value changes, which reaches the Init listeners.
                dic_Slider[sdrName].value = val;
            }
            else
            {
            }
        }

        /// <summary>
        /// Changes only the range; Unity re-clamps the current value into it, which can also fire
        /// the listeners.
        /// </summary>
        public void SetSliderValue(string sdrName, float minVal, float maxVal)
        {
            if (dic_Slider != null && dic_Slider.ContainsKey(sdrName))
            {

                dic_Slider[sdrName].minValue = minVal;
                dic_Slider[sdrName].maxValue = maxVal;

            }
            else
            {

            }
        }
        /// <summary>
        /// The range is set before the value so val is clamped against the new range. With an old
        /// range of 0..100, val 150 and a new range of 0..200 keep 150, whereas setting the value
        /// first would store 100.
        /// </summary>
        public void SetSliderValue(string sdrName, float val, float minVal, float maxVal)
        {
            if (dic_Slider != null && dic_Slider.ContainsKey(sdrName))
            {

                dic_Slider[sdrName].minValue = minVal;
                dic_Slider[sdrName].maxValue = maxVal;
                dic_Slider[sdrName].value = val;
            }
            else
            {

            }
        }
        /// <summary>
        /// An unknown name returns 0, the same as a slider sitting at 0.
        /// </summary>
        public float GetSliderValue(string sdrName)
        {
            if (dic_Slider != null && dic_Slider.ContainsKey(sdrName))
            {


                return dic_Slider[sdrName].value;
            }
            return 0;
        }





        /// <summary>
        /// 初始化字典
        /// <para>
        /// **第一步**：获取身上所有组件Slider，并且存到字典里面
        /// </para>
        /// <para>
        /// **第二步**：给每一个Slider绑定点击事件
        /// </para>
        /// </summary>
        public void Init()
        {
            //第一步：获取身上所有组件Slider，并且存到字典里面

            TotalSlider = this.gameObject.GetComponentsInChildren<Slider>(true);

            for (var i = 0; i < TotalSlider.Length; i++)
            {



                // Case-sensitive ordinal prefix check.
                if (TotalSlider[i].gameObject.name.StartsWith(QianZhui, StringComparison.Ordinal) == false)
                {
                    continue;
                }
                if (dic_Slider == null)
                {
                    dic_Slider = new Dictionary<string, Slider>();
                }
                // The first slider with a given name wins; later duplicates get no listener, and
                // running Init again adds none to names already stored.
                if (dic_Slider.ContainsKey(TotalSlider[i].gameObject.name))
                {
                    continue;
                }
                dic_Slider.Add(TotalSlider[i].gameObject.name, TotalSlider[i]);


                //第二步：给每一个Slider绑定点击事件
                var tmpindex = i;
                // tmpindex holds this iteration's index; capturing the shared loop variable i
                // would read TotalSlider.Length and go out of range.
                TotalSlider[i].onValueChanged.AddListener((val) =>
                {
                    if (OnSliderClickAction != null)
                    {
                        OnSliderClickAction(TotalSlider[tmpindex], val);
                    }

                    /// <summary>
                    /// 调用监听器
                    /// </summary>
                    InvokeEvent(TotalSlider[tmpindex].name, val);
                });




            }

        }



        public void SetSliderState(string sdrName, bool state)
        {
            if (dic_Slider != null && dic_Slider.ContainsKey(sdrName))
            {


                dic_Slider[sdrName].gameObject.SetActive(state);
            }
        }
        public Transform GetSliderTransform(string sdrName)
        {
            if (dic_Slider != null && dic_Slider.ContainsKey(sdrName))
            {


                return dic_Slider[sdrName].transform;
            }
            return null;
        }


        #region 监听器

        /// <summary>
        /// 绑定函数
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="action"></param>
        public void BindEvent(string strName, Action<float> action)
        {
            if (dic_Binder == null)
            {
                dic_Binder = new Dictionary<string, Action<float>>();
            }
            // Replaces any earlier callback for the name, leaving one per name.
            dic_Binder[strName] = action;
        }

        /// <summary>
        /// 调用函数
        /// </summary>
        /// <param name="strName"></param>
        private void InvokeEvent(string strName, float val)
        {
            // Skips names with no callback and names bound to null.
            if (dic_Binder != null && dic_Binder.ContainsKey(strName) && (dic_Binder[strName] != null))
            {
                dic_Binder[strName](val);
            }
        }


        #endregion
    }
}
