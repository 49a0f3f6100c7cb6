using uMVVM.Sources.Infrastructure;
using Assets.Project.Script.MVVM.View;
using Assets.uMVVM.Sources.Core.View;
using Assets.Project.Script.Fight;

namespace Assets.Project.Script.MVVM.ViewModels
{
    /// <summary>
    /// Adds no behaviour beyond the base view model.
    /// </summary>
    public class RateMeViewModel : ViewModelBase
    {
        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
        }
    }
}
