/*
 * Adds a car from a catalogue entry to the owned-car table, along with an owned row for every free
 * colour, wheel and applique, and selects the first of each for that car. If the car is already
 * owned, nothing is added. Saving the four tables is optional and happens last, after all inserts.
 */
using Assets.Sources.Core.Infrastructure;
using System.Linq;
using UnityEngine;

namespace Assets.Project.Script.UtilScript
{
    public class GeneralLogic : Singleton<GeneralLogic>
    {
        //解锁车辆
        public void UnLockCar(ConstCarModel constCarModel, bool isWriteData)
        {
            // SingleOrDefault returns null when no row has this catalogue Id, and throws if the
            // table already holds more than one.
            var isHave = DataManager.Instance.haveCarModel.DataList.SingleOrDefault(m => m.ConstCarModelId == constCarModel.Id);
            if (isHave != null)
            {
                Debug.Log("unLock Car Fail , Car Is Have!");
                return;
            }
            //库里添加车辆
            var haveCarModel = new HaveCarModel(constCarModel);
            // The car row is inserted before its child rows are built, and each child takes
            // haveCarModel.Id as its HaveCarModelId.
            DataManager.Instance.haveCarModel.Insert(haveCarModel);

            //给车辆添加免费的颜色
            var haveColorModel = DataManager.Instance.constColorModel.DataList
                .Where(m => m.Free).Select(m => new HaveColorModel() { HaveCarModelId = haveCarModel.Id, ConstColorModelId = m.Id }).ToList();
            haveColorModel.ForEach(m => DataManager.Instance.haveColorModel.Insert(m));
            // At least one free colour must exist, because an empty list makes indexing [0] throw;
            // the wheels and appliques below have the same requirement.
            haveCarModel.SelectHaveColorModelId = haveColorModel[0].Id;

            //给车辆添加免费的轮胎
            var haveWheelModel = DataManager.Instance.constWheelModel.DataList
                .Where(m => m.Free).Select(m => new HaveWheelModel() { HaveCarModelId = haveCarModel.Id, ConstWheelModelId = m.Id }).ToList();
            haveWheelModel.ForEach(m => DataManager.Instance.haveWheelModel.Insert(m));
            haveCarModel.SelectHaveWheelModelId = haveWheelModel[0].Id;

            //给车辆添加免费的车贴
            var haveAppliqueModel = DataManager.Instance.constAppliqueModel.DataList
                .Where(m => m.Free).Select(m => new HaveAppliqueModel() { HaveCarModelId = haveCarModel.Id, ConstAppliqueModelId = m.Id }).ToList();
            haveAppliqueModel.ForEach(m => DataManager.Instance.haveAppliqueModel.Insert(m));
            haveCarModel.SelectHaveAppliqueModelId = haveAppliqueModel[0].Id;

            // When false, none of the four tables is saved here.
            if (isWriteData)
            {
                DataManager.Instance.haveColorModel.SaveData();
                DataManager.Instance.haveWheelModel.SaveData();
                DataManager.Instance.haveAppliqueModel.SaveData();
                DataManager.Instance.haveCarModel.SaveData();
            }
        }
    }
}
