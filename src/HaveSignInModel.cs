/*
 * Records a claimed sign-in reward by its catalog Id and the time of sign-in. SignInTime is
 * DateTime.MinValue until it is assigned.
 */
using Assets.Sources.Core.Infrastructure;
using System;
using System.Linq;

public class HaveSignInModel : BaseModel
{
    public HaveSignInModel()
    {
    }

    public int ConstSignInModelId { get; set; }

    public DateTime SignInTime { get; set; }

    public ConstSignInModel GetConstSignInModel()
    {
        return Singleton<DataManager>.Instance.constSignInModel.DataList.SingleOrDefault(m => m.Id == ConstSignInModelId);
    }
}
