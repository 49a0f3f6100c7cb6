/*
 * Tracks a player-driven car's progress around the waypoints in the scene's
 * RCC_AIWaypointsContainer. Each physics step, while the car can be controlled, it checks the
 * distance to the next target waypoint. Inside the radius, it reports the point, advances, and
 * wraps to a new lap at the end of the list. If the car faces away from the target for too long,
 * it is moved back to the previous waypoint. InitCarLapPointEvent supplies the callbacks that
 * receive these point and lap events.
 */
using UnityEngine;

/// <summary>
/// Player controlled AI movement.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Player AI Controller")]
public class RCC_PlayerAICarController : MonoBehaviour
{
    private RCC_CarControllerV3 carController;    //  Car Controller.
    public RCC_AIWaypointsContainer waypointsContainer;    //  Waypoint container.
    private System.Action<int> OnLapComplete;
    private System.Action<int> OnPointComplete;

    public int 当前圈数;
    private float 临时偏移时间计数;
    public float 偏移时间计数 = 3f;
    public int 检测下一个目标的半径距离 = 20; 
    public int 正面角度范围 = 120;

    public int 通过总目标点;  // 与waypoint序列号的区别是waypoint不为次序号

    public int 下一个目标点 = 1;

    // 初始化车圈点事件
    public void InitCarLapPointEvent(System.Action<int> lapAction, System.Action<int> pointAction)
    {
        OnLapComplete = lapAction;
        OnPointComplete = pointAction;
    }

    public void Start()
    {
    }

    // Getting components.
    private void Awake()
    {

        carController = GetComponent<RCC_CarControllerV3>();

        if (FindObjectOfType<RCC_Camera>())
        {
            FindObjectOfType<RCC_Camera>().playerCar = carController;
        }

        // This component only tracks progress and repositions the car, so the controller is told
        // the car is not AI-driven.
        carController.AIController = false; 

        waypointsContainer = FindObjectOfType<RCC_AIWaypointsContainer>();
    }

    private void FixedUpdate()
    {
        if (!carController.canControl)
            return;

        Navigation();

    }

    private void Navigation()
    {
        if (!waypointsContainer)
        {
            Debug.LogError("Waypoints Container Couldn't Found!");
            enabled = false;
            return;
        }

        if (waypointsContainer.waypoints.Count < 1)
        {
            Debug.LogError("Waypoints Container Doesn't Have Any Waypoints!");
            enabled = false;
            return;
        }

        float distToCurrentPoint = Vector3.Distance(transform.position, waypointsContainer.waypoints[下一个目标点].position);

        // 计算方位向量
        Vector3 targetDirection = waypointsContainer.waypoints[下一个目标点].position - transform.position;
        float angle = Vector3.Angle(transform.forward, targetDirection);


        // The callback receives the index just reached, before the index advances.
        if (distToCurrentPoint < 检测下一个目标的半径距离)
        {
            if (OnPointComplete != null)
            {
                OnPointComplete(下一个目标点);
            }
            下一个目标点 += 1;                 //设为下一个目标点
            通过总目标点 += 1;


           // 到达下一个点
            if (下一个目标点 >= waypointsContainer.waypoints.Count)          //  路径点计数 
            {
                下一个目标点 = 0;
                当前圈数 += 1;
                if (OnLapComplete != null)
                {
                    OnLapComplete(当前圈数);
                }
            }

            // Reaching a point restarts the facing-away timer.
            临时偏移时间计数 = 0;
        }
        else if (angle > 正面角度范围)  //偏离下一个目标点方向超过可视范围  主要用于变道
        {
            // Time.deltaTime inside FixedUpdate is the fixed step, so with the defaults this fires
            // after about 3 seconds spent facing more than 120 degrees away.
            if (临时偏移时间计数 >= 偏移时间计数)//偏移路线过长 或 小车可能未走动 则强制放到初始点
            {
                临时偏移时间计数 = 0;

                int preW = 下一个目标点 - 1;
                // When the target is index 0, the previous point is the last waypoint.
                if (preW < 0)
                {
                    preW = waypointsContainer.waypoints.Count - 1;
                }

                Vector3 p0 = waypointsContainer.waypoints[preW].position;
                Vector3 direction = (waypointsContainer.waypoints[下一个目标点].position - waypointsContainer.waypoints[preW].position).normalized;

                // The car is raised one unit above the previous waypoint and faces along the
                // segment toward the target.
                transform.position = p0 + Vector3.up;
                transform.rotation = Quaternion.LookRotation(direction);
            }
            else
            {
                临时偏移时间计数 += Time.deltaTime;
            }
        }
        else
        {
            // Facing the target again clears the accumulated time.
            临时偏移时间计数 = 0;
        }
    }

}
