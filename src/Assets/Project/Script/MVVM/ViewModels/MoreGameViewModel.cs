/*
 * A view model with no bound state, whose reveal runs only the base behaviour.
 */
using uMVVM.Sources.Infrastructure;


namespace Assets.Project.Script.MVVM.ViewModels
{
    public class MoreGameViewModel : ViewModelBase
    {
        #region BindableProperty

        #endregion

        public override void OnFinishReveal()
        {
            base.OnFinishReveal();
        }
    }
}
