/*
 * Exit screen viewmodel with no state; besides its constructor, its only member passes reveal
 * completion on to the base class.
 */
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class ExitViewModel : ViewModelBase
    {
        public ExitViewModel()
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
    }
}
