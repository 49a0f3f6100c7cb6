/*
 * Shows one wheel choice in a selection list. Its name, price, picture, lock marker and selection
 * marker follow the view model, and a click on the wheel image calls EnableWheel on it.
 */
using Assets.Project.Script.MVVM.ViewModels;
using UnityEngine;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.View
{
    public class WheelItemView : UnityGuiView<WheelItemViewModel>
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();
            Binder.Add<string>(nameof(BindingContext.Name), OnNamePropertyVlaueChanged);
            Binder.Add<string>(nameof(BindingContext.ImageWheel), OnImageWheelPropertyVlaueChanged);
            Binder.Add<bool>(nameof(BindingContext.LockState), OnLockStatePropertyVlaueChanged);
            Binder.Add<bool>(nameof(BindingContext.SelectState), OnSelectStatePropertyVlaueChanged);
            Binder.Add<int>(nameof(BindingContext.Price), OnPricePropertyVlaueChanged);

            monoButtonEventComponent.BindEvent("btn_Wheel", OnClickWheel);
        }

        private void OnClickWheel()
        {
            BindingContext.EnableWheel();
        }

        private void OnSelectStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            // Selection only shows or hides the highlight image.
            monoImageEventComponent.SetImageState("img_SelectState", newvalue);
        }

        private void OnPricePropertyVlaueChanged(int oldvalue, int newvalue)
        {
            // Price is an int shown without formatting, so 1500 shows as "1500".
            monoTextEventComponent.SetTextString("txt_Price", newvalue.ToString());
        }

        private void OnLockStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            // A locked wheel shows both the lock image and the price image; unlocking hides both
            // together.
            monoImageEventComponent.SetImageState("img_LockState", newvalue);
            monoImageEventComponent.SetImageState("img_Price", newvalue);
        }

        private void OnImageWheelPropertyVlaueChanged(string oldvalue, string newvalue)
        {
            // The value is a path under a Resources folder; the loaded sprite is copied with
            // Object.Instantiate before it is set on the button.
            var loadSprite = Resources.Load<Sprite>(newvalue);
            monoButtonEventComponent.SetButtonSprite("btn_Wheel", Object.Instantiate(loadSprite));
        }


        private void OnNamePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Name", newvalue);
        }
    }
}
