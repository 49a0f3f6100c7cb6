/*
 * Backs one wheel option in the car selection screen, holding its name, price, image path, lock
 * and selection. InitializationFromData fills those values. EnableWheel forwards a click to the
 * nearest SelectCarViewModel ancestor, asking it to buy the wheel if locked or to fit it
 * otherwise.
 */
using System.Linq;
using uMVVM.Sources.Infrastructure;


namespace Assets.Project.Script.MVVM.ViewModels
{
    public class WheelItemViewModel : ViewModelBase
    {
        #region BindableProperty
        public BindableProperty<string> ImageWheel = new BindableProperty<string>();
        public BindableProperty<bool> LockState = new BindableProperty<bool>();
        public BindableProperty<string> Name = new BindableProperty<string>();
        public BindableProperty<int> Price = new BindableProperty<int>();
        public BindableProperty<bool> SelectState = new BindableProperty<bool>();
        #endregion
        #region GetSet
        /// <summary>
        /// This is the id passed to BuyWheel or EnableWheel, so it is valid only after
        /// InitializationFromData.
        /// </summary>
        public int constWheelModelId { get; private set; }
        #endregion


        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        /// <summary>
        /// Only the selection highlight changes, and lock state stays as initialised.
        /// </summary>
        public void SetSelectState(bool selectState)
        {
            SelectState.Value = selectState;
        }

        public void InitializationFromData(ConstWheelModel constWheelModel, bool lockState, bool selectState)
        {
            constWheelModelId = constWheelModel.Id;
            Name.Value = constWheelModel.Name;
            Price.Value = constWheelModel.Price;
            ImageWheel.Value= constWheelModel.UIPrefabFullPath;
            LockState.Value = lockState;
            SelectState.Value = selectState;
        }

        public void EnableWheel()
        {
            // Wheel clicks go to the car selection view model. Without such an ancestor, the click
            // does nothing.
            SelectCarViewModel viewModelBase = this.Ancestors<SelectCarViewModel>().FirstOrDefault();
            if (viewModelBase != null)
            {
                // The bound lock state picks the action, so a stale value after purchase would
                // route to BuyWheel again until it is refreshed.
                if (LockState.Value)
                {
                    viewModelBase.BuyWheel(constWheelModelId);
                }
                else
                {
                    viewModelBase.EnableWheel(constWheelModelId);
                }
            }
        }
    }
}
