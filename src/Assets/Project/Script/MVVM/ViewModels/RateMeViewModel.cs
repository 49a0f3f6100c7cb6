/*
 * Rate-me view model whose reveal hook only runs the base behaviour.
 */
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class RateMeViewModel : ViewModelBase
    {
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
        }
    }
}
