using DG.Tweening;
using UnityEngine;

namespace Assets.uMVVM.Sources.Core.View
{
    /// <summary>
    /// 控件动画: 正向播放让控件出现, 反向播放让它退回. 补间不自动销毁, 可以反复播放; 走不受 timeScale 影响的时间.
    /// </summary>
    public abstract class ViewAnim : MonoBehaviour
    {
        protected Tweener Anim;

        /// <summary>
        /// 建立动画, 控件放到起点 (退回的位置)
        /// </summary>
        /// <param name="offset">退回位置相对控件原位置的偏移</param>
        /// <param name="duration">时长(秒)</param>
        /// <param name="delay">开始前的延迟(秒)</param>
        public abstract void InitAnim(Vector3 offset, float duration, float delay);

        public void PlayForward()
        {
            Anim.PlayForward();
        }

        public void PlayBackwards()
        {
            Anim.PlayBackwards();
        }

        /// <summary>
        /// 从起点重新正向播放 (视图每次揭示时)
        /// </summary>
        public void Restart()
        {
            Anim.Restart(true);
        }
    }
}
