using UnityEngine;

/// <summary>
/// The engine's own time.
/// </summary>
public class TimeDefault : TimeBaseSingleton<TimeDefault> {

    public override float TimeScale {
        get {
            return Time.timeScale;
        }
    }

    public override float DeltaTime {
        get {
            return Time.deltaTime;
        }
    }
}
