/*
 * One slot of the lucky-spin wheel. Binder pushes the reward count, the reward's sprite path and
 * the slot's local position from LuckySpinItemViewModel into the UI and the transform. There is no
 * click handling.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
namespace Assets.Project.Script.MVVM.View
{
    public class LuckySpinItemView : UnityGuiView<LuckySpinItemViewModel>
    {
        public LuckySpinItemView()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add<int>("Count", OnCountPropertyVlaueChanged);
            Binder.Add<string>("LuckyGoodsTypeStr", OnLuckyGoodsTypeStrPropertyVlaueChanged);
            Binder.Add<Vector3>("LocalPosition", OnLocalPositionPropertyVlaueChanged);
        }
        private void OnLocalPositionPropertyVlaueChanged(Vector3 oldvalue, Vector3 newvalue)
        {
            transform.localPosition = newvalue;
        }
        /// <summary>
        /// If the path loads no sprite, the update is skipped and img_Sprite keeps its previous
        /// sprite. The loaded asset is set directly, without being copied.
        /// </summary>
        private void OnLuckyGoodsTypeStrPropertyVlaueChanged(string oldvalue, string newvalue)
        {
            Sprite constSprite = Resources.Load<Sprite>(newvalue);

            if (constSprite)
            {
                monoImageEventComponent.SetImageSprite("img_Sprite", constSprite);
            }
        }
        /// <summary>
        /// Shown with a leading X, so 3 becomes "X 3".
        /// </summary>
        private void OnCountPropertyVlaueChanged(int oldvalue, int newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Count", $"X {newvalue}");
        }
    }
}
