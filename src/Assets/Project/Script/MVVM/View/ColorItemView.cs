/*
 * Renders one color choice. OnInitialize registers Binder handlers for the name, color, lock,
 * selection and price properties of ColorItemViewModel, and each handler writes into a named
 * widget. The btn_Color click calls EnableColor on the view model, which is the only path back
 * from the view. Old values are never used.
 */
using UnityEngine;
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
namespace Assets.Project.Script.MVVM.View
{
    public class ColorItemView : UnityGuiView<ColorItemViewModel>
    {
        public ColorItemView()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add<string>("Name", OnNamePropertyVlaueChanged);
            Binder.Add<string>("ImageColor", OnImageColorPropertyVlaueChanged);
            Binder.Add<bool>("LockState", OnLockStatePropertyVlaueChanged);
            Binder.Add<bool>("SelectState", OnSelectStatePropertyVlaueChanged);
            Binder.Add<int>("Price", OnPricePropertyVlaueChanged);

            monoButtonEventComponent.BindEvent("btn_Color", OnClickColor);
        }

        private void OnSelectStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_SelectState", newvalue);
        }

        private void OnClickColor()
        {
            BindingContext.EnableColor();
        }

        private void OnPricePropertyVlaueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Price", newvalue.ToString());
        }

        /// <summary>
        /// Locked means both the lock icon and the price image are shown, and unlocked hides both.
        /// </summary>
        private void OnLockStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_LockState", newvalue);
            monoImageEventComponent.SetImageState("img_Price", newvalue);
        }

        /// <summary>
        /// ImageColor is an HTML color string parsed by Unity, so "#FF0000" becomes opaque red and
        /// tints btn_Color. A value that does not parse is logged together with the offending
        /// string, and the button keeps its previous color.
        /// </summary>
        private void OnImageColorPropertyVlaueChanged(string oldvalue, string newvalue)
        {
            Color color;
            if (!ColorUtility.TryParseHtmlString(newvalue, out color))
            {
                Debug.LogError("颜色转换失败:" + newvalue);
            }
            else
            {
                monoButtonEventComponent.SetButtonColor("btn_Color", color);
            }
        }

        private void OnNamePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Name", newvalue);
        }
    }
}
