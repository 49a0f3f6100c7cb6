/*
 * Keeps the game options in step across three places: bindable properties for the options UI, the
 * saved options data held by DataManager, and the vehicle controller settings. OnInitialize loads
 * each stored value through the same public setters the UI calls, so the first load and later user
 * changes take one path. Each setter writes the data and saves it. SetControllerType also switches
 * the mobile controller mode and asks an open OperaView to refresh its controls.
 */
using uMVVM.Sources.Infrastructure;
using Assets.Sources.Core.Infrastructure;
using Assets.Project.Script.MVVM.View;
using Assets.uMVVM.Sources.Core.View;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class OptionViewModel:ViewModelBase
    {
        public BindableProperty<ControllerTypeEnum> ControllerType = new BindableProperty<ControllerTypeEnum>();
        public BindableProperty<GraphicsLevelEnum> QualityLevel = new BindableProperty<GraphicsLevelEnum>();
        public BindableProperty<bool> Bloom = new BindableProperty<bool>();
        public BindableProperty<bool> Flares = new BindableProperty<bool>();
        public BindableProperty<bool> HQLights = new BindableProperty<bool>();


        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Each call writes back the value it just read and saves it, so initialization
            // triggers five saves of unchanged data.
            SetQualityLevel(DataManager.Instance.optionsModel.Data.GraphicsLevelEnum);
            SetControllerType(DataManager.Instance.optionsModel.Data.ControllerTypeEnum);
            SetBloom(DataManager.Instance.optionsModel.Data.Bloom);
            SetFlares(DataManager.Instance.optionsModel.Data.Flares);
            SetHQLights(DataManager.Instance.optionsModel.Data.HQLights);
        }

        public void SetControllerType(ControllerTypeEnum e)
        {
            ControllerType.Value = e;
            DataManager.Instance.optionsModel.Data.ControllerTypeEnum = e;
            DataManager.Instance.optionsModel.SaveData();
            // Only TouchScreen and Gyro have a matching controller mode here; any other value
            // falls back to TouchScreen, while the stored enum keeps the value that was passed in.
            switch (e)
            {
                case ControllerTypeEnum.TouchScreen:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
                    break;
                case ControllerTypeEnum.Gyro:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
                    break;
                default:
                    RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
                    break;
            }

            // The operation view is refreshed only if it exists, so a controller change made on
            // the options screen reaches the on-screen controls at once.
            var view = ViewManager.Instance.GetView<OperaView>();
            if (view)
            {
                view.BindingContext.UpdateOperaUI();
            }
        }

        public void SetBloom(bool flag)
        {
            DataManager.Instance.optionsModel.Data.Bloom = flag;
            DataManager.Instance.optionsModel.SaveData();
            Bloom.Value = flag;
        }
        public void SetFlares(bool flag)
        {
            DataManager.Instance.optionsModel.Data.Flares = flag;
            DataManager.Instance.optionsModel.SaveData();
            Flares.Value = flag;
        }
        public void SetHQLights(bool flag)
        {
            DataManager.Instance.optionsModel.Data.HQLights = flag;
            DataManager.Instance.optionsModel.SaveData();
            HQLights.Value = flag;
        }
        public void SetQualityLevel(GraphicsLevelEnum e)
        {
            QualityLevel.Value = e;
            DataManager.Instance.optionsModel.Data.GraphicsLevelEnum = e;
            DataManager.Instance.optionsModel.SaveData();
        }
    }
}
