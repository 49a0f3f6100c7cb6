/*
 * Viewmodel with no state or behavior beyond ViewModelBase.
 */
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class BGViewModel : ViewModelBase
    {
        public BGViewModel()
        {
        }
    }
}
