/*
 * Slide-in animation for a widget, which waits in a paused state until ViewAnim plays it.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.uMVVM.Sources.Core.View
{
    /// <summary>
    /// 相对移动动画: 控件从 原位置+偏移 移回布局里的原位置.
    /// </summary>
    public class LocalRelativelyMoveAnim : ViewAnim
    {
        public override void InitAnim(Vector3 offset, float duration, float delay)
        {
            Vector3 origin = transform.localPosition;
            // For example, a layout position of (0, 0, 0) with offset (-300, 0, 0) starts the
            // widget at (-300, 0, 0), and the tween brings it back to the origin.
            transform.localPosition = origin + offset;
            Anim = transform.DOLocalMove(origin, duration)
                .SetDelay(delay)
                .SetEase(Ease.OutSine)
                .SetUpdate(true)
                .SetAutoKill(false)
                .Pause();
        }
    }
}
