/*
 * Drives one prize label on the lucky-spin wheel. It stores the table entry's id and count and
 * builds an image path from the goods type and goods id. It then places the label along the middle
 * of its wedge, at 60% of half the parent's larger side, in the parent's local space.
 */
using uMVVM.Sources.Infrastructure;
using UnityEngine;

namespace Assets.Project.Script.MVVM.ViewModels
{
    public class LuckySpinItemViewModel : ViewModelBase
    {
        #region BindableProperty
        public BindableProperty<int> Count = new BindableProperty<int>();
        public BindableProperty<Vector3> LocalPosition = new BindableProperty<Vector3>();
        public BindableProperty<string> LuckyGoodsTypeStr = new BindableProperty<string>();
        #endregion

        #region GetSet
        public int constLuckySpinModelId { get; private set; }
        #endregion


        protected override void OnInitialize()
        {
            base.OnInitialize();
        }

        public void InitializationFromData(ConstLuckySpinModel constLuckySpinModel,float minAngle,float maxAngle,Transform parent, Transform centerPoint)
        {
            LuckyGoodsTypeStr.Value = string.Format("Textures/LuckyGoodsTypes/{0}{1}", constLuckySpinModel.LuckyGoodsType, constLuckySpinModel.GoodsId);

            // Kept so callers can map this label back to its table row.
            constLuckySpinModelId = constLuckySpinModel.Id;
            Count.Value = constLuckySpinModel.GoodsCount;

            // Halfway along the wedge itself, so 0 and 270 give 135 even past 180 degrees.
            float middleAngle = Mathf.Lerp(minAngle, maxAngle, 0.5f);
            RectTransform pRectTransform = parent.GetComponent<RectTransform>();
            // The radius comes from the larger side, so a 400×300 parent gives 200, and the next
            // line scales it to 120.
            float length =(pRectTransform.rect.width>pRectTransform.rect.height? pRectTransform.rect.width: pRectTransform.rect.height)/2 ;
            length = length * 0.6f;
            // Rotating by the negative middle angle turns the helper's local up axis toward the
            // wedge centre. This leaves centerPoint rotated as a side effect.
            centerPoint.localEulerAngles = new Vector3(0, 0, -middleAngle);
            Vector3 tPosition = centerPoint.TransformPoint(0, length, 0);
            // The world point is converted back into the parent's space, because LocalPosition is
            // bound as a local position.
            LocalPosition.Value= parent.InverseTransformPoint(tPosition);
        }
    }
}
