/*
 * Sets up the menu scene by spawning the selected car in viewing mode, keeping it inactive, and
 * applying its saved siren, colour, wheel and applique. The first menu load in the process shows
 * the cover view alone. Later loads open the top bar and show the car-selection view instead. Menu
 * music then plays and the global state resumes.
 */
using Assets.Project.Script.MVVM.View;
using Assets.Project.Script.MVVM.ViewModels;
using Assets.Sources.Core.Infrastructure;
using Assets.uMVVM.Sources.Core.Manager;
using Assets.uMVVM.Sources.Core.View;

public class MenuSceneStart : AbsSceneStart<MenuSceneStart>
{
    /// <summary>
    /// Being static, it survives scene reloads for the life of the process; it turns false during
    /// the first Start.
    /// </summary>
    private static bool firstEnter = true;

    private void Start()
    {
        InitScene();
        ViewManager.Instance.OpenView<BGView, BGViewModel>();
        if (firstEnter)
        {
            firstEnter = false;
            ViewManager.Instance.OnlyShowOneViewByLayer<CoverView, CoverViewModel>();
        }
        else
        {
            ViewManager.Instance.OpenView<TopBarView, TopBarViewModel>();
            ViewManager.Instance.OnlyShowOneViewByLayer<SelectCarView, SelectCarViewModel>();
        }
        //背景音乐
        SingletonGetMono<SoundManager>.Instance.PlayBackgroundSound("MenuBackgroundSound");
        SingletonGetMono<GlobalStart>.Instance.Resume();
    }

    void InitScene()
    {
        var constCarModel = DataManager.Instance.userModel.Data.GetSelConstCarModel();
        var haveCarModel = constCarModel.GetSelHaveCarModel();
        var spawnerCar = FindObjectOfType<SpawnerCar>();

        // Unlike the play scene, this spawns with false and then deactivates the car through the
        // spawner.
        var currCar = spawnerCar.SpawnerPlayerCar(constCarModel.PrefabFullPath, false);
        spawnerCar.SetCarActiveState(false);

        var playOrSeeHand = currCar.GetComponent<PlayOrSeeHand>();
        playOrSeeHand.SetSeeMode();

        // With no owned car for the selection, none of the customisations below is applied.
        if (haveCarModel != null)
        {
            var sirenModeHand = currCar.GetComponent<SirenModeHand>();
            if (haveCarModel.UseSiren) sirenModeHand.OpenSiren(); else sirenModeHand.CloseSiren();

            HaveColorModel haveColorModel = haveCarModel.GetSelectHaveColorModel();
            if (haveColorModel != null)
            {
                ConstColorModel constColorModel = haveColorModel.GetConstColorModel();
                if (constColorModel != null)
                {
                    BodyColorHand bodyColorHand = currCar.GetComponent<BodyColorHand>();
                    if (bodyColorHand != null)
                        bodyColorHand.ChangeColor(constColorModel.HexColor);
                }
            }

            HaveWheelModel haveWheelModel = haveCarModel.GetSelectHaveWheelModel();
            if (haveWheelModel != null)
            {
                ConstWheelModel constWheelModel = haveWheelModel.GetConstWheelModel();
                if (constWheelModel != null)
                {
                    BodyWheelHand bodyWheelHand = currCar.GetComponent<BodyWheelHand>();
                    if (bodyWheelHand != null)
                        bodyWheelHand.ChangeWheel(constWheelModel.ModelPrefabFullPath);
                }
            }

            // Each customisation is applied only when the owned row, its catalogue entry and the
            // matching component on the car are all present; the applique is loaded from
            // TextureFullPath.
            HaveAppliqueModel haveAppliqueModel = haveCarModel.GetSelectHaveAppliqueModel();
            if (haveAppliqueModel != null)
            {
                ConstAppliqueModel constAppliqueModel = haveAppliqueModel.GetConstAppliqueModel();
                if (constAppliqueModel != null)
                {
                    BodyAppliqueHand bodyAppliqueHand = currCar.GetComponent<BodyAppliqueHand>();
                    if (bodyAppliqueHand != null)
                    {
                        bodyAppliqueHand.ChangeApplique(constAppliqueModel.TextureFullPath);
                    }
                }
            }
        }
    }
}
