/*
 * Renders one applique entry in a list. OnInitialize registers a handler on Binder for each
 * AppliqueItemViewModel property, and each handler pushes the new value into a named text, image
 * or button widget. It also wires the btn_Applique click back to EnableApplique on the view model,
 * which is the only flow from the view to the model. Every handler ignores the old value.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
namespace Assets.Project.Script.MVVM.View
{
    public class AppliqueItemView : UnityGuiView<AppliqueItemViewModel>
    {
        public AppliqueItemView()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add<string>("Name", OnNamePropertyVlaueChanged);
            Binder.Add<string>("ImageApplique", OnImageAppliquePropertyVlaueChanged);
            Binder.Add<bool>("LockState", OnLockStatePropertyVlaueChanged);
            Binder.Add<bool>("SelectState", OnSelectStatePropertyVlaueChanged);
            Binder.Add<int>("Price", OnPricePropertyVlaueChanged);

            monoButtonEventComponent.BindEvent("btn_Applique", OnClickApplique);
        }

        private void OnClickApplique()
        {
            BindingContext.EnableApplique();
        }

        private void OnSelectStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_SelectState", newvalue);
        }

        private void OnPricePropertyVlaueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Price", newvalue.ToString());
        }

        /// <summary>
        /// A locked item shows both the lock icon and its price image, and unlocking hides both.
        /// </summary>
        private void OnLockStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_LockState", newvalue);
            monoImageEventComponent.SetImageState("img_Price", newvalue);
        }

        /// <summary>
        /// newvalue is a Resources path. The loaded sprite is copied with Instantiate, and the
        /// button gets the copy, not the loaded asset itself.
        /// </summary>
        private void OnImageAppliquePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            Sprite constSprite = Resources.Load<Sprite>(newvalue);

            monoButtonEventComponent.SetButtonSprite("btn_Applique", GameObject.Instantiate(constSprite));
        }

        private void OnNamePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Name", newvalue);
        }
    }
}
