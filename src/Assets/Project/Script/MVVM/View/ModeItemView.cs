/*
 * Renders one game-mode entry. Binder maps the name, image, lock, selection, price and best score
 * of ModeItemViewModel onto named widgets. Two buttons call back into the view model: btn_Mode
 * calls EnableMode and btn_Leaderboard calls ShowLeaderboard. The lock state decides whether the
 * entry shows its price or its best score.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.View
{
    public class ModeItemView : UnityGuiView<ModeItemViewModel>
    {
        public ModeItemView()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add<string>("Name", OnNamePropertyVlaueChanged);
            Binder.Add<string>("ImageMode", OnImageModePropertyVlaueChanged);
            Binder.Add<bool>("LockState", OnLockStatePropertyVlaueChanged);
            Binder.Add<bool>("SelectState", OnSelectStatePropertyVlaueChanged);
            Binder.Add<int>("Price", OnPricePropertyVlaueChanged);
            Binder.Add<float>("BestScore", OnBestScorePropertyVlaueChanged);
            monoButtonEventComponent.BindEvent("btn_Mode", OnClickMode);
            monoButtonEventComponent.BindEvent("btn_Leaderboard", OnClickLeaderboard);
        }

        private void OnClickLeaderboard()
        {
            BindingContext.ShowLeaderboard();
        }

        /// <summary>
        /// Formatted with two decimals in the current culture, so 7.5 becomes "7.50", or "7,50"
        /// where the culture uses a comma.
        /// </summary>
        private void OnBestScorePropertyVlaueChanged(float oldvalue, float newvalue)
        {
            monoTextEventComponent.SetTextString("txt_BestScore", newvalue.ToString("F2"));
        }

        private void OnClickMode()
        {
            BindingContext.EnableMode();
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
        /// img_BestScore follows the inverse of the flag. With LockState true, img_LockState and
        /// img_Price are shown and img_BestScore is hidden. With false, only the best score remains
        /// visible.
        /// </summary>
        private void OnLockStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_LockState", newvalue);
            monoImageEventComponent.SetImageState("img_BestScore", !newvalue);
            monoImageEventComponent.SetImageState("img_Price", newvalue);
        }

        /// <summary>
        /// newvalue is a Resources path. A copy of the loaded sprite, made with Instantiate, is
        /// placed in img_ModeImage.
        /// </summary>
        private void OnImageModePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            Sprite constSprite = Resources.Load<Sprite>(newvalue);

            monoImageEventComponent.SetImageSprite("img_ModeImage", GameObject.Instantiate(constSprite));
        }

        private void OnNamePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Name", newvalue);
        }
    }
}
