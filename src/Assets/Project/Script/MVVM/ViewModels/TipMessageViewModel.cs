/*
 * View model for the tip message view; it adds nothing to the base reveal behavior.
 */
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class TipMessageViewModel : ViewModelBase
    {
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
        }

    }
}
