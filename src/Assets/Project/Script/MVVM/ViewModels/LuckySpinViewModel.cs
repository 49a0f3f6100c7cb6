/*
 * Builds the lucky-spin wheel and settles each spin. OnInitialize orders the spin table by Index
 * and lays the entries out as consecutive wedges, each Probability percent of 360 degrees.
 * StartTheLottery picks a random angle, finds its wedge, adds 10 to 20 full turns and publishes
 * the negated total for the view to animate. CompleteTheLottery then grants the prize. The
 * isBusying flag ties the two calls together: a new spin is refused until CompleteTheLottery has
 * run.
 */
using System;
using System.Linq;
using Assets.Project.Script.UtilScript;
using Assets.Sources.Core.Infrastructure;
using Assets.Sources.Core.DataBinding;
using Assets.uMVVM.Sources.Core.View;
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class LuckySpinViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by StartTheLottery and cleared only at the end of CompleteTheLottery.
        /// </summary>
        private bool isBusying;
        #region BindableProperty
        public BindableProperty<float> TargetRotationAngle = new BindableProperty<float>(true);
        public ObservableList<LuckySpinItem> LuckySpinItemList = new ObservableList<LuckySpinItem>();
        #endregion

        #region BindableProperty

        /// <summary>
        /// The wedge chosen by the last StartTheLottery, and read by CompleteTheLottery to decide
        /// the reward.
        /// </summary>
        public LuckySpinItem TargetGoods { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();
            var sortedLuckySpinModels = DataManager.Instance.constLuckySpinModel.DataList;
            // Wedges are laid out in Index order, so Index, not list position, decides where each
            // prize sits.
            sortedLuckySpinModels.Sort((model1, model2) =>
            {
                return model1.Index.CompareTo(model2.Index);
            });
            var luckySpinItemList = new System.Collections.Generic.List<LuckySpinItem>();
            float currentAngle = 0;
            for (int i = 0; i < sortedLuckySpinModels.Count; i++)
            {
                LuckySpinItem luckySpinItem = new LuckySpinItem()
                {
                    ConstLuckySpinModel = sortedLuckySpinModels[i],
                    Index = sortedLuckySpinModels[i].Index,
                    MinAngle = currentAngle,
                };
                // Cumulative layout: probabilities 25, 25 and 50 give the wedges [0,90), [90,180)
                // and [180,360).
                currentAngle += sortedLuckySpinModels[i].Probability * 0.01f * 360f;
                luckySpinItem.MaxAngle = currentAngle;
                luckySpinItemList.Add(luckySpinItem);
                // Entries after the one that reaches 360 get no wedge. If the probabilities sum
                // under 100 (or fall just short of it in float), a roll past the last wedge goes
                // to the last wedge.
                if (luckySpinItem.MaxAngle >= 360)
                {
                    luckySpinItem.MaxAngle = 360;
                    break;
                }
            }
            // The list is published once, after every wedge has its final bounds.
            LuckySpinItemList.Value = luckySpinItemList;
        }


        public void StartTheLottery()
        {
            if (isBusying)
            {
                return;
            }
            isBusying = true;
            // Random.value is in [0,1], so the angle is in [0,360].
            var targetAngle = UnityEngine.Random.value * 360;
            // Bounds are half-open, so an angle on a boundary belongs to the next wedge. Any angle
            // not inside a wedge, such as exactly 360, falls back to the last wedge.
            TargetGoods = LuckySpinItemList.Value.SingleOrDefault(m => targetAngle >= m.MinAngle && targetAngle < m.MaxAngle) ?? LuckySpinItemList.Value.Last();

            // Truncating Lerp(10,20,r) gives 10 to 19 turns, and 20 only when r is exactly 1.
            var turnsNumber = (int)Mathf.Lerp(10, 20, UnityEngine.Random.value);
            // Extra turns keep the landing angle modulo 360. For example, 100 with 12 turns
            // becomes 4420, published as -4420.
            targetAngle += turnsNumber * 360;
            TargetRotationAngle.Value = -targetAngle;
        }

        public void CompleteTheLottery()
        {



            switch (TargetGoods.ConstLuckySpinModel.LuckyGoodsType)
            {
                case GoodsTypeEnum.Car:
                    // Single requires exactly one car with the prize's GoodsId and throws
                    // otherwise.
                    var carModel = DataManager.Instance.constCarModel.DataList.Single(m => m.Id == TargetGoods.ConstLuckySpinModel.GoodsId);
                    var haveCarModel = carModel.GetSelHaveCarModel();
                    if (haveCarModel!=null)
                    {
                        // A car already owned pays half its price with integer division, so a
                        // price of 1501 gives 750.
                        DataManager.Instance.userModel.Data.Money += carModel.Price / 2;
                        DataManager.Instance.userModel.SaveData();
                        ViewManager.Instance.ShowTipMessage($"Car Is Have , Get Money {carModel.Price / 2}");

                    }
                    else
                    {
                        GeneralLogic.Instance.UnLockCar(carModel,true);
                        ViewManager.Instance.ShowTipMessage("Get Car Success");

                    }
                    break;
                case GoodsTypeEnum.Money:
                    DataManager.Instance.userModel.Data.Money += TargetGoods.ConstLuckySpinModel.GoodsCount;
                    DataManager.Instance.userModel.SaveData();
                    ViewManager.Instance.ShowTipMessage($"Get Money {TargetGoods.ConstLuckySpinModel.GoodsCount}");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Only here does the wheel accept the next StartTheLottery.
            isBusying = false;
        }

        /// <summary>
        /// One wedge of the wheel: its table row and its angle range, [MinAngle, MaxAngle) in
        /// degrees.
        /// </summary>
        public class LuckySpinItem
        {
            public int Index { get; set; }
            public ConstLuckySpinModel ConstLuckySpinModel { get; set; }
            public float MinAngle { get; set; }
            public float MaxAngle { get; set; }
        }

    }
}
