using System;
using UnityEngine;

[Serializable]
public class ScreenShake {

    #region Fields

    [SerializeField]
    private float duration;
    [SerializeField]
    private float power;
    [SerializeField]
    private EaseType powerEase;
    /// <summary>
    /// Degrees of roll per unit of power: power 0.2 gives a random roll within ±2°.
    /// </summary>
    [SerializeField]
    private float powerToAngleConversion = 10f;


    private float countdown;
    private Vector3 currentOffset;
    private Quaternion currentRotation;


    #endregion

    #region Properties

    /// <summary>
    /// Adjusts the power of the shake.
    /// </summary>
    public float Power {
        get {
            return power;
        }
        set {
            power = value;
        }
    }

    public float Duration {
        get {
            return duration;
        }
    }

    /// <summary>
    /// The current offset of the shake. Gets recalculated every update while shaking.
    /// </summary>
    /// <value>
    /// The current offset.
    /// </value>
    public Vector3 CurrentOffset {
        get {
            return Active ? currentOffset : Vector3.zero;
        }
        private set {
            currentOffset = value;
        }
    }

    public TimeBase Time { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// Takes the engine's time when no TimeBase was set. Update calls it, as nothing else does.
    /// </summary>
    private void Start() {
        if (Time == null) {
            Time = TimeBaseSingleton<TimeDefault>.Instance;
        }
    }

    /// <summary>
    /// Ticks the shake. If the shake is active, recalculates the CurrentOffset.
    /// When the duration is finished, the offset is reset.
    /// </summary>
    public void Update() {
        Start();
        // A paused time base freezes both the countdown and the current offset.
        if (Time.TimeScale == 0)
        {
            return;
        }

        if (countdown > 0) {
            countdown -= Time.DeltaTime;
            if (countdown <= 0)
            {
                countdown = 0;
                CurrentOffset = Vector3.zero;
            }
            else
            {
                UpdateOffset();
            }
        }
    }

    /// <summary>
    /// Starts the shake using the inspector-overrideable value.
    /// </summary>
    public void StartShake()
    {
        StartShake(duration);
    }

    /// <summary>
    /// Overwrites duration, so a later StartShake() reuses this value. Zero or negative leaves the
    /// shake inactive.
    /// </summary>
    public void StartShake(float newDuration)
    {
        this.duration = newDuration;
        countdown = newDuration;
        // Computed immediately so the first frame already shakes.
        UpdateOffset();
    }

    private void UpdateOffset() {
        float currentPower = CurrentPower;

        // Offset lies anywhere within a circle whose radius is the current power.
        CurrentOffset = UnityEngine.Random.insideUnitCircle * currentPower;

        float anglePower = currentPower * powerToAngleConversion;
        CurrentRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(-anglePower, anglePower));
    }

    public Quaternion CurrentRotation {
        get {
            return Active ? currentRotation : Quaternion.identity;
        }
        set {
            currentRotation = value;
        }
    }

    /// <summary>
    /// Whether the shake has a positive power.
    /// </summary>
    public bool HasPower {
        get {
            return power > 0;
        }
    }

    public float CurrentPower {
        get {
            return Active ? Ease.ChangeFloat(powerEase, PercentLeft, 0, 1, 1) * power : 0f;
        }
    }

    /// <summary>
    /// Gets the percentage left ticking down.
    /// 100% just after StartShake(), 0% towards the end.
    /// </summary>
    public float PercentLeft {
        // Example: duration 0.5 with 0.25 left gives 0.5.
        get {
            return Active ? countdown / duration : 0f;
        }
    }

    /// <summary>
    /// Whether the screen is currently shaking or not.
    /// </summary>
    public bool Active {
        get {
            return countdown > 0;
        }
    }

    #endregion
}
