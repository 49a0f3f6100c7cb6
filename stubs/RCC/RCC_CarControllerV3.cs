// Stand-in for the car-controller asset: a plain arcade car instead of the asset's wheel physics.
// While canControl, gasInput/brakeInput/handbrakeInput/steerInput (set by the game's own UI code)
// become a forward speed in km/h: gas accelerates (useTurbo: +15 %), NOS (useNOS and boostInput > 1)
// adds acceleration and lifts the cap by nosSpeedBonus, brakes slow it, top speed is maxspeed;
// without control or gas it coasts down. Steering turns it about its up axis. Each FixedUpdate it
// reads the Rigidbody's forward velocity (so a launch velocity set from outside counts), moves the
// transform and writes the velocity back. Its lights (RCC_Light children) follow highBeamHeadLightsOn and
// brakeInput; its horn, an AudioSource made in Awake, plays while hornOn.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool AIController;
    public bool isSleeping;

    public bool useNOS;
    public bool useTurbo;
    public bool highBeamHeadLightsOn;
    public bool hornOn;

    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public float handbrakeInput;
    /// <summary>1 = no boost; above 1 fires the NOS when useNOS.</summary>
    public float boostInput = 1f;

    /// <summary>Top speed, km/h.</summary>
    public float maxspeed = 220f;
    /// <summary>Current forward speed, km/h.</summary>
    public float speed;
    /// <summary>km/h gained per second at full gas from standstill.</summary>
    private const float acceleration = 25f;
    /// <summary>km/h lost per second at full brake.</summary>
    private const float brakeForce = 60f;
    /// <summary>km/h lost per second while coasting.</summary>
    private const float coastDrag = 4f;
    private const float nosSpeedBonus = 30f;
    /// <summary>Degrees per second of turn at full steer (reached from 30 km/h).</summary>
    private const float steerRate = 40f;

    public GameObject chassis;

    public RCC_WheelCollider FrontLeftWheelCollider;
    public RCC_WheelCollider FrontRightWheelCollider;
    public RCC_WheelCollider RearLeftWheelCollider;
    public RCC_WheelCollider RearRightWheelCollider;

    private RCC_WheelCollider[] _allWheelColliders;

    /// <summary>The RCC_WheelCollider components in the car's children (also inactive ones).</summary>
    public RCC_WheelCollider[] allWheelColliders
    {
        get
        {
            if (_allWheelColliders == null || _allWheelColliders.Length == 0)
                _allWheelColliders = GetComponentsInChildren<RCC_WheelCollider>(true);
            return _allWheelColliders;
        }
    }

    private Rigidbody rigid;
    private AudioSource hornSource;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        hornSource = gameObject.AddComponent<AudioSource>();
        hornSource.clip = Resources.Load<AudioClip>("Sound/Horn");
        hornSource.loop = true;
    }

    private void Update()
    {
        if (hornOn && !hornSource.isPlaying) hornSource.Play();
        else if (!hornOn && hornSource.isPlaying) hornSource.Stop();
    }

    private void FixedUpdate()
    {
        float dt = Time.deltaTime;
        float v = rigid ? Vector3.Dot(rigid.velocity, transform.forward) * 3.6f : speed;
        float gas = Mathf.Clamp01(gasInput);

        if (canControl)
        {
            bool nos = useNOS && boostInput > 1f;
            float top = maxspeed + (nos ? nosSpeedBonus : 0f);
            float acc = acceleration * gas * (useTurbo ? 1.15f : 1f);
            if (nos) acc += acceleration * (boostInput - 1f);
            // Acceleration fades as the car nears its top speed.
            acc *= Mathf.Clamp01(1.1f - v / top);
            v = v > top ? Mathf.Max(top, v - coastDrag * 5f * dt) : Mathf.Min(top, v + acc * dt);
            v -= (Mathf.Clamp01(brakeInput) + Mathf.Clamp01(handbrakeInput) * 0.5f) * brakeForce * dt;
            if (gas < 0.05f) v -= coastDrag * dt;

            float turn = Mathf.Clamp(steerInput, -1f, 1f) * steerRate * Mathf.Clamp01(v / 30f) * dt;
            if (turn != 0f) transform.rotation = transform.rotation * Quaternion.Euler(0f, turn, 0f);
        }
        else
        {
            v -= coastDrag * dt;
        }

        speed = Mathf.Max(0f, v);
        Vector3 velocity = transform.forward * (speed / 3.6f);
        transform.position += velocity * dt;
        if (rigid) rigid.velocity = velocity;
        if (speed > 0f) isSleeping = false;
    }
}
