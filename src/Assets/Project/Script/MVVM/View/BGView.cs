/*
 * Binds a BGViewModel to a GUI view and adds no bindings or handlers of its own.
 */
using uMVVM.Sources.Infrastructure;
using Assets.Project.Script.MVVM.ViewModels;
namespace Assets.Project.Script.MVVM.View
{
    public class BGView : UnityGuiView<BGViewModel>
    {

        public BGView()
        {
        }
    }
}
