/*
 * Shows a tip message in txt_Info by typing it out with a DOTween text tween, and hides itself
 * through the view manager when either close button is pressed. ShowTipInfo relies on OnInitialize
 * having already fetched the text component.
 */
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using DG.Tweening;
using UnityEngine.UI;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class TipMessageView : UnityGuiView<TipMessageViewModel>
    {
        private string _info;
        /// <summary>
        /// Current typing tween, or null when none is running; the tween's completion callback sets
        /// it back to null.
        /// </summary>
        Tween txtAnim;
        private Text txtInfo;

        #region 构造函数&初始化
        public TipMessageView()
        {

        }
        /// <summary>
        /// 初始化回调
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            txtInfo = monoTextEventComponent.GetTextGetComponent("txt_Info");

            monoButtonEventComponent.BindEvent("btn_DefaultClose", OnClickClose);
            monoButtonEventComponent.BindEvent("btn_Close", OnClickClose);
        }
        #endregion

        #region UI事件回调
        void OnClickClose()
        {
            Singleton<global::Assets.uMVVM.Sources.Core.View.ViewManager>.Instance.HideView<TipMessageView>();
        }
        #endregion

        #region 页面逻辑
        /// <summary>
        /// 显示提示消息
        /// </summary>
        /// <param name="message"></param>
        public void ShowTipInfo(string message)
        {
            // Finishes any running tween first, then clears the text it filled in, so a new
            // message never overlaps the old one being typed.
            if (txtAnim != null)
            {
                txtAnim.Complete();
            }
            txtInfo.text = string.Empty;
            _info = message;
            if (!string.IsNullOrEmpty(_info))
            {
                // Types the message over 0.3 seconds after a 0.2 second delay, at a constant rate.
                // SetUpdate(true) runs it on unscaled time, so it still plays while the game's
                // time scale is zero. An empty or null message leaves the text blank and starts no
                // tween.
                txtAnim = txtInfo.DOText(_info, 0.3f).SetUpdate(true).
                    SetAutoKill(true).
                    SetDelay(0.2f).
                    SetEase(Ease.Linear).
                    Pause().
                    OnComplete(() =>
                    {
                        _info = string.Empty;
                        txtAnim = null;
                    });
                txtAnim.PlayForward();
            }
        }
        #endregion
    }
}
