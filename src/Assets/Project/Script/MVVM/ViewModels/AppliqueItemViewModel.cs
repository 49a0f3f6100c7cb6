/*
 * Holds the display state of one applique choice and turns a click into a buy or enable request on
 * the nearest SelectCarViewModel ancestor. InitializationFromData fills every bindable property
 * from a constant applique model plus the lock and selection flags.
 */
using System.Linq;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class AppliqueItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Id of the constant model last loaded. It is the only value passed when asking the car
        /// viewmodel to buy or enable this applique.
        /// </summary>
        public int constAppliqueModelId { get; private set; }

        public BindableProperty<string> ImageApplique = new BindableProperty<string>();

        public BindableProperty<bool> LockState = new BindableProperty<bool>();

        public BindableProperty<string> Name = new BindableProperty<string>();

        public BindableProperty<int> Price = new BindableProperty<int>();

        public BindableProperty<bool> SelectState = new BindableProperty<bool>();

        #region 重写uGUI初始化回调方法
        /// <summary>
        /// 初始化回调
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
        }
        #endregion

        #region 页面Api
        public void SetSelectState(bool selectState)
        {
            SelectState.Value = selectState;
        }

        public void InitializationFromData(ConstAppliqueModel constAppliqueModel, bool lockState, bool selectState)
        {
            constAppliqueModelId = constAppliqueModel.Id;
            Name.Value = constAppliqueModel.Name;
            Price.Value = constAppliqueModel.Price;
            // The image property holds the model's texture path, not a loaded texture.
            ImageApplique.Value = constAppliqueModel.TextureFullPath;
            LockState.Value = lockState;
            SelectState.Value = selectState;
        }

        /// <summary>
        /// 为车辆挂载装饰物
        /// </summary>
        public void EnableApplique()
        {
            var carView = this.Ancestors<SelectCarViewModel>().FirstOrDefault();
            if (carView != null)
            {
                // A locked applique is bought rather than enabled. If no SelectCarViewModel
                // ancestor exists, the click has no effect.
                if (LockState.Value)
                {
                    carView.BuyApplique(constAppliqueModelId);
                }
                else
                {
                    carView.EnableApplique(constAppliqueModelId);
                }
            }
        }
        #endregion
    }
}
