/*
 * Follows the applique item pattern for car colors. It carries one color option's name, price,
 * lock state and selection state, plus its hex color string in ImageColor. A click is forwarded to
 * the nearest SelectCarViewModel ancestor.
 */
using System.Linq;
using uMVVM.Sources.Infrastructure;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class ColorItemViewModel:ViewModelBase
    {
        public int constColorModelId { get; private set; }

        public BindableProperty<string> ImageColor = new BindableProperty<string>();

        public BindableProperty<bool> LockState = new BindableProperty<bool>();

        public BindableProperty<string> Name = new BindableProperty<string>();

        public BindableProperty<int> Price = new BindableProperty<int>();

        public BindableProperty<bool> SelectState = new BindableProperty<bool>();

        #region 构造函数&初始化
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

        public void InitializationFromData(ConstColorModel constColorModel, bool lockState, bool selectState)
        {
            constColorModelId = constColorModel.Id;
            Name.Value = constColorModel.Name;
            Price.Value = constColorModel.Price;
            LockState.Value = lockState;
            SelectState.Value = selectState;
            // ImageColor receives the model's hex color text, so views bound to it get a color
            // code rather than an image path.
            ImageColor.Value = constColorModel.HexColor;
        }

        /// <summary>
        /// 为车辆设置颜色
        /// </summary>
        public void EnableColor()
        {
            var curcarView = this.Ancestors<SelectCarViewModel>().FirstOrDefault();
            if (curcarView != null)
            {
                // Locked colors go to BuyColor and unlocked ones to EnableColor; with no
                // SelectCarViewModel above this item, nothing happens.
                if (LockState.Value)
                {
                    curcarView.BuyColor(constColorModelId);
                }
                else
                {
                    curcarView.EnableColor(constColorModelId);
                }
            }
        }
        #endregion
    }
}
