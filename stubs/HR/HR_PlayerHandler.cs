// Stand-in for the game-play asset's player handler: it sits on the player's car and keeps the run's
// figures from the car's motion. Its rules, each frame while alive (speeds in km/h, times in s):
// - speed = the car's RCC_CarControllerV3.speed; distance (km) adds speed * time; score adds one point
//   a metre driven, plus each near miss's score.
// - highSpeedCurrent counts while speed > 100 and drops to 0 below it; highSpeedTotal keeps the sum.
// - opposideDirectionCurrent counts in TwoWay mode while the car is on the left half of the road
//   (world x < 0) above 50, and drops to 0 otherwise; opposideDirectionTotal keeps the sum.
// - near miss: a traffic car (HR_TrafficCar) that passes from ahead of the car to behind it within
//   nearMissDistance sideways while speed > 80: nearMisses + 1, combo + 1, score 100 * combo,
//   side = the side the other car passed on; OnNearMiss is raised. combo falls to 0 after
//   comboTime without a near miss.
// - Time mode: timeLeft counts down while the car is controllable; at 0 the player dies.
// - Bomb mode: the bomb arms once speed first exceeds 80; armed, bombHealth (0..100) drains
//   bombDrain a second while speed < 80 and the car is controllable; at 0 the player dies.
// - Crash() (also death by time or bomb) takes control from the car and raises OnPlayerDied, once.
// The mode is not read from the game: whoever spawns the player sets `mode` (e.g. in an
// OnPlayerSpawned handler, which runs before the first frame's figures); it defaults to OneWay.
// Start (only when enabled) raises OnPlayerSpawned.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The side a near miss happened on.</summary>
public enum Side { Left, Right }

public class HR_PlayerHandler : MonoBehaviour
{
    public enum Mode { OneWay, TwoWay, Time, Bomb }

    public static event System.Action<HR_PlayerHandler> OnPlayerSpawned;
    public static event System.Action<HR_PlayerHandler, int, Side> OnNearMiss;
    public static event System.Action<HR_PlayerHandler> OnPlayerDied;

    public Mode mode = Mode.OneWay;

    public float score;
    public float speed;
    public float distance;
    public float highSpeedCurrent;
    public float highSpeedTotal;
    public float opposideDirectionCurrent;
    public float opposideDirectionTotal;
    public int combo;
    public int nearMisses;
    public float bombHealth = 100f;
    public float timeLeft = 100f;

    private const float nearMissDistance = 2f;
    private const float comboTime = 2f;
    private const float bombDrain = 10f;

    private RCC_CarControllerV3 carController;
    private bool crashed;
    private bool bombArmed;
    private float comboTimer;
    private readonly Dictionary<HR_TrafficCar, float> aheadOfUs = new Dictionary<HR_TrafficCar, float>();

    private void Awake()
    {
        carController = GetComponent<RCC_CarControllerV3>();
    }

    private void Start()
    {
        if (OnPlayerSpawned != null) OnPlayerSpawned(this);
    }

    private void Update()
    {
        if (crashed || !carController) return;
        float dt = Time.deltaTime;
        speed = carController.speed;
        float metres = speed / 3.6f * dt;
        distance += metres / 1000f;
        score += metres;

        if (speed > 100f) { highSpeedCurrent += dt; highSpeedTotal += dt; }
        else highSpeedCurrent = 0f;

        if (mode == Mode.TwoWay && transform.position.x < 0f && speed > 50f) { opposideDirectionCurrent += dt; opposideDirectionTotal += dt; }
        else opposideDirectionCurrent = 0f;

        CheckNearMisses();
        if (combo > 0 && (comboTimer += dt) > comboTime) combo = 0;

        if (mode == Mode.Time && carController.canControl)
        {
            timeLeft = Mathf.Max(0f, timeLeft - dt);
            if (timeLeft <= 0f) Crash();
        }
        else if (mode == Mode.Bomb)
        {
            if (speed > 80f) bombArmed = true;
            else if (bombArmed && carController.canControl)
            {
                bombHealth = Mathf.Max(0f, bombHealth - bombDrain * dt);
                if (bombHealth <= 0f) Crash();
            }
        }
    }

    private void CheckNearMisses()
    {
        foreach (HR_TrafficCar other in FindObjectsOfType<HR_TrafficCar>())
        {
            Vector3 local = transform.InverseTransformPoint(other.transform.position);
            float lastZ;
            bool passed = aheadOfUs.TryGetValue(other, out lastZ) && lastZ > 0f && local.z <= 0f;
            aheadOfUs[other] = local.z;
            if (!passed || speed <= 80f || Mathf.Abs(local.x) > nearMissDistance) continue;
            nearMisses++;
            combo++;
            comboTimer = 0f;
            int gained = 100 * combo;
            score += gained;
            if (OnNearMiss != null) OnNearMiss(this, gained, local.x < 0f ? Side.Left : Side.Right);
        }
    }

    /// <summary>The player's car crashes: it loses control and OnPlayerDied is raised (once).</summary>
    public void Crash()
    {
        if (crashed) return;
        crashed = true;
        if (carController) carController.canControl = false;
        if (OnPlayerDied != null) OnPlayerDied(this);
    }
}
