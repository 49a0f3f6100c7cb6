/*
 * View model for the wait view; it keeps the base reveal behavior unchanged.
 */
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class WaitViewModel : ViewModelBase
    {
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
        }
    }
}
