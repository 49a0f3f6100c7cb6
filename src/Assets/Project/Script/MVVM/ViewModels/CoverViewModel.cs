/*
 * Cover screen viewmodel whose two methods set the fight mode on the shared FightManager
 * singleton, either standalone or network.
 */
using Assets.Project.Script.Fight;
using Assets.Sources.Core.Infrastructure;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class CoverViewModel : ViewModelBase
    {
        public CoverViewModel()
        {

        }

        /// <summary>
        /// 揭示效果完成后, 渲染效果出现过渡(比如文字显示完成滚动开始，图片显示完成全部显示, 真实开始帧也要在这里啊, 就和开始跑步要有起始点一样，
        /// 再比如用户一输入操作就要有反映)
        /// </summary>
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
        }

        public void SetStandAloneMode()
        {
            // Overwrites any earlier choice, so whichever of the two setters runs last decides the
            // mode.
            Singleton<FightManager>.Instance.UseFightMode = FightMode.StandAlone;
        }

        public void SetMultiplayerMode()
        {
            Singleton<FightManager>.Instance.UseFightMode = FightMode.Network;
        }
    }
}
