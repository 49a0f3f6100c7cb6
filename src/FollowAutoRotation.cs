/*
 * Orbits this object around a target at a set distance. Yaw advances automatically each frame, or
 * follows pointer axes while dragging is enabled and the first touch is moving. The first
 * LateUpdate with a target snaps to the target's pose, and later frames ease toward the computed
 * orbit point. The Set methods change the distance and sideways offset that the next frame uses.
 */
using UnityEngine;

public class FollowAutoRotation : MonoBehaviour
{
    private bool _init;
    public bool canDrag;
    [Header("当前旋转的X轴")]
    public float CurrRotationX;
    [Header("当前旋转的Y轴")]
    public float CurrRotationY;
    [Header("设置主界面状态左右方向距离")]
    public float MainSteerDistance;
    [Header("围绕旋转的目标")]
    public Transform target;
    [Header("想要到达目标位置的相对位置")]
    public Vector3 WantRelativePosition;
    [Header("想要到达目标旋转的相对旋转")]
    public Vector3 WantRelativeRotation;
    [Header("相对目标距离")]
    public float distance = 3.0f;
    [Header("设置主界面状态距离")]
    public float MainDistance = 4;
    [Header("X轴方向 最大值")]
    public float MaxRotationLimitX = 80f;
    [Header("X轴方向 最小值")]
    public float MinRotationLimitX = -20f;
    [Header("位置到达需要时间")]
    public float PositionTime = 0.3f;
    [Header("自动旋转Y轴速度")]
    public float rotatespeed = 10.0f;
    [Header("拖拽旋转X轴速度")]
    public float RotationSpeedX = 10.0f;
    [Header("拖拽旋转X轴灵敏度")]
    [Range(0f, 1f)]
    public float RotationSpeedXScale = 0.5f;
    [Header("拖拽旋转y轴速度")]
    public float RotationSpeedY = 10.0f;
    [Header("拖拽旋转y轴灵敏度")]
    [Range(0, 1f)]
    public float RotationSpeedYScale = 0.5f;
    [Header("旋转到达需要时间")]
    public float RotationTime = 0.3f;
    [Header("设置选车状态距离")]
    public float SelectDistance = 5;
    [Header("设置选车状态方向位移")]
    public float SelectSteerDistance = 1.86f;
    [Header("设置触摸状态距离")]
    public float TouchDistance = 3.43f;

    public void SetTouchDistance()
    {
        // Changes only the distance, so the sideways offset from the previous state stays.
        distance = TouchDistance;
    }

    public void SetMainDistance()
    {
        distance = MainDistance;
        // The x of this offset shifts the orbit point sideways in this object's local frame.
        WantRelativePosition.x = MainSteerDistance;
    }

    public void SetSelectDistance()
    {
        distance = SelectDistance;
        WantRelativePosition.x = SelectSteerDistance;
    }

    // Use this for initialization
    void Start()
    {
        CurrRotationX = transform.eulerAngles.x;
        CurrRotationY = transform.eulerAngles.y;
        if (GetComponent<Rigidbody>())
        {
            // Stops physics from rotating the body while the script sets the rotation.
            GetComponent<Rigidbody>().freezeRotation = true;
        }
        SetSelectDistance();
    }

    void LateUpdate()
    {
        if (target)
        {
            if (!_init)
            {

                // Snaps on the first frame so the easing starts from the target's pose.
                _init = true;
                transform.position = target.position;
                transform.rotation = target.rotation;
            }
            else
            {       
                //drag
                if (canDrag && Input.touchCount>0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        CurrRotationY += Input.GetAxis("Mouse X") * RotationSpeedY * RotationSpeedYScale;
                        CurrRotationX -= Input.GetAxis("Mouse Y") * RotationSpeedX * RotationSpeedXScale;
                    }
                    else
                    {
                        // A touch that began, stayed still or ended keeps the automatic spin
                        // going.
                        CurrRotationY += rotatespeed * Time.deltaTime;
                    }
                }
                else
                {
                  CurrRotationY += rotatespeed * Time.deltaTime;
                }
                CurrRotationX = ClampAngle(CurrRotationX, MinRotationLimitX, MaxRotationLimitX);
               
                Quaternion rotation = Quaternion.Euler(CurrRotationX, CurrRotationY, 0);
     
                // With pitch 0, yaw 0 and distance 3, this is 3 units behind the target along
                // world minus z.
                Vector3 position = rotation * Vector3.back * distance + target.position;
                // The offset is applied in this object's current frame, so it follows the present
                // facing rather than the final orbit rotation.
                Vector3 localPosition = transform.InverseTransformPoint(position);
                localPosition += WantRelativePosition;

                position = transform.TransformPoint(localPosition);

                Quaternion rotationTo = Quaternion.Euler(rotation.eulerAngles + WantRelativeRotation);

                // The factor is deltaTime over RotationTime, about 0.056 per frame at 60 fps with
                // 0.3, so the rotation approaches the goal gradually; a factor above 1 is clamped
                // and snaps.
                transform.rotation = Quaternion.Lerp(transform.rotation, rotationTo, Time.deltaTime * (1 / RotationTime));

                transform.position = Vector3.Lerp(transform.position, position, Time.deltaTime * (1 / PositionTime));
            }
        }
    }

    /// <summary>
    /// Wraps the angle at most once, so -380 becomes -20 and is then clamped to the range.
    /// </summary>
    static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
        {
            angle += 360F;
        }
        if (angle > 360F)
        {
            angle -= 360F;
        }
        return Mathf.Clamp(angle, min, max);
    }
}
