/*
 * Renders one scene entry. Binder maps the name, image, lock, selection, price and best score of
 * SceneItemViewModel onto named widgets, and btn_Scene calls EnableScene on the view model. The
 * lock flag switches the entry between showing a price and showing its best score.
 */
using Assets.Project.Script.MVVM.ViewModels;
using uMVVM.Sources.Infrastructure;
using UnityEngine;
namespace Assets.Project.Script.MVVM.View
{
    public class SceneItemView : UnityGuiView<SceneItemViewModel>
    {
        public SceneItemView()
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();

            Binder.Add<string>("Name", OnNamePropertyVlaueChanged);
            Binder.Add<string>("ImageScene", OnImageScenePropertyVlaueChanged);
            Binder.Add<bool>("LockState", OnLockStatePropertyVlaueChanged);
            Binder.Add<bool>("SelectState", OnSelectStatePropertyVlaueChanged);
            Binder.Add<int>("Price", OnPricePropertyVlaueChanged);
            Binder.Add<float>("BestScore", OnBestScorePropertyVlaueChanged);
            monoButtonEventComponent.BindEvent("btn_Scene", OnClickScene);
        }

        private void OnClickLeaderboard()
        {
            BindingContext.ShowLeaderboard();
        }

        /// <summary>
        /// Formatted with two decimals in the current culture, so 12.25 gives "12.25".
        /// </summary>
        private void OnBestScorePropertyVlaueChanged(float oldvalue, float newvalue)
        {
            monoTextEventComponent.SetTextString("txt_BestScore", newvalue.ToString("F2"));
        }

        private void OnClickScene()
        {
            BindingContext.EnableScene();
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
        /// Locked shows the lock icon and the price, and unlocked shows only img_BestScore, because
        /// that image is driven by the negated flag.
        /// </summary>
        private void OnLockStatePropertyVlaueChanged(bool oldvalue, bool newvalue)
        {
            monoImageEventComponent.SetImageState("img_LockState", newvalue);
            monoImageEventComponent.SetImageState("img_BestScore", !newvalue);
            monoImageEventComponent.SetImageState("img_Price", newvalue);
        }

        /// <summary>
        /// newvalue is the Resources path of the preview. The loaded sprite is copied with
        /// Instantiate before it goes into img_SceneImage.
        /// </summary>
        private void OnImageScenePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            Sprite constSprite = Resources.Load<Sprite>(newvalue);

            monoImageEventComponent.SetImageSprite("img_SceneImage", GameObject.Instantiate(constSprite));
        }

        private void OnNamePropertyVlaueChanged(string oldvalue, string newvalue)
        {
            monoTextEventComponent.SetTextString("txt_Name", newvalue);
        }
    }
}
