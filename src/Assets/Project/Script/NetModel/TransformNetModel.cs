/*
 * Network message carrying a Unity Vector3 position and Quaternion rotation; its constructor sets
 * the code to NetCodeEnum.Transform.
 */
using UnityEngine;

namespace Assets.Project.Script.NetModel
{
    public class TransformNetModel : NetModel
    {
        public TransformNetModel()
        {
            UseNetCodeEnum = NetCodeEnum.Transform;
        }

        public Vector3 CurrPosition { get; set; }
        public Quaternion CurrRotation { get; set; }

        public override sealed NetCodeEnum UseNetCodeEnum { get; set; }
    }
}
