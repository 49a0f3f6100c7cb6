/*
 * Finds named buttons under this GameObject, wires their clicks, and lets other code attach
 * actions and change button looks by button name. Init collects every child Button, including
 * inactive ones, whose GameObject name starts with btn_ ignoring case. It registers each by name
 * and adds one click listener to each. A click plays the ButtonPress sound, passes the Button to
 * OnButtonClickAction and then runs the action bound to its name through BindEvent. The Set
 * methods and GetButtonTransform do nothing or return null for names Init has not registered.
 */
using Assets.Sources.Core.Infrastructure;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Script.MonoEvent
{
    public class MonoButtonEventComponent : MonoBehaviour
    {
        /// <summary>
        /// 按钮点击回调 
        /// </summary>
        private Dictionary<string, System.Action> dic_Binder;
        /// <summary>
        /// Registered buttons keyed by full GameObject name, prefix included; only Init fills it.
        /// </summary>
        private Dictionary<string, Button> dic_Button;

        /// <summary>
        /// Called for every registered button click, before the action bound to the button's name.
        /// </summary>
        public System.Action<Button> OnButtonClickAction;

        /// <summary>
        /// 存储所有按钮对象
        /// </summary>
        private Button[] TotalButton;
        /// <summary>
        /// Name prefix that decides which child buttons Init registers.
        /// </summary>
        private readonly string QianZhui = "btn_";

        public void Awake()
        {

        }

        public void Start()
        {


        }


        /// <summary>
        /// 按钮绑定事件
        /// </summary>
        public void BindEvent(string strName, System.Action action)
        {
            // Actions can be bound before or after Init because the lookup happens at click time.
            // Binding the same name again replaces the earlier action.
            if (dic_Binder == null)
            {
                dic_Binder = new Dictionary<string, System.Action>();
            }
            //根据按钮对象的名称，保存相关事件
            dic_Binder[strName] = action;
        }

        /// <summary>
        /// 触发按钮事件
        /// </summary>
        /// <param name="strName"></param>
        private void InvokeEvent(string strName)
        {
            // A click on a button with no bound action, or with a null one, does nothing here.
            if (dic_Binder != null && dic_Binder.ContainsKey(strName) && dic_Binder[strName] != null)
            {
                dic_Binder[strName].Invoke();
            }
        }

        /// <summary>
        /// /设置按钮是否可见
        /// </summary>
        public void SetButtonActive(string btnName, bool flag)
        {
            if (dic_Button != null && dic_Button.ContainsKey(btnName))
            {
                dic_Button[btnName].gameObject.SetActive(flag);
            }
        }

        /// <summary>
        /// 设置按钮是否可点击
        /// </summary>
        public void SetButtonInteractable(string btnName, bool flag)
        {
            if (dic_Button != null && dic_Button.ContainsKey(btnName))
            {
                dic_Button[btnName].interactable = flag;
            }
        }

        /// <summary>
        /// 设置按钮的颜色
        /// </summary>
        public void SetButtonColor(string btnName, Color color)
        {
            if (dic_Button != null && dic_Button.ContainsKey(btnName))
            {
                dic_Button[btnName].targetGraphic.color = color;
            }
        }

        /// <summary>
        /// 设置按钮的图片
        /// </summary>
        public void SetButtonSprite(string btnName, Sprite sprite)
        {
            if (dic_Button != null && dic_Button.ContainsKey(btnName))
            {
                dic_Button[btnName].image.sprite = sprite;
            }
        }

        /// <summary>
        /// 初始化MonoButton
        /// </summary>
        public void Init()
        {
            // Passing true includes inactive children, so hidden buttons are registered as well.
            TotalButton = gameObject.GetComponentsInChildren<Button>(true);
            for (int i = 0; i < TotalButton.Length; i++)
            {
                if (TotalButton[i].gameObject.name.StartsWith(QianZhui, System.StringComparison.CurrentCultureIgnoreCase))
                {
                    // Copy of the loop index, so each listener refers to its own button rather
                    // than the final value of i.
                    int tmp = i;
                    //按钮绑定事件   
                    TotalButton[i].onClick.AddListener(() =>
                    {
                        SingletonGetMono<uMVVM.Sources.Core.Manager.SoundManager>.Instance.PlaySoundEffects("ButtonPress");
                        if (OnButtonClickAction != null)
                        {
                            OnButtonClickAction.Invoke(TotalButton[tmp]);
                        }
                        // Button.name is its GameObject name, so this matches the keys used by
                        // BindEvent and dic_Button.
                        InvokeEvent(TotalButton[tmp].name);
                    });

                    if (dic_Button == null)
                    {
                        dic_Button = new Dictionary<string, Button>();
                    }
                    // Add throws if two registered buttons share the same GameObject name, so
                    // prefixed names under this object must be unique.
                    dic_Button.Add(TotalButton[i].gameObject.name, TotalButton[i]);
                }
            }
        }

        /// <summary>
        /// Returns null when the name is not registered or Init has not run.
        /// </summary>
        public Transform GetButtonTransform(string btnName)
        {

            if (dic_Button != null && dic_Button.ContainsKey(btnName))
            {
                return dic_Button[btnName].transform;
            }
            else
            {
                return null;
            }
        }

    }
}
