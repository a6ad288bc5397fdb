/// <summary>
/// A source of time that can run at its own scale, such as a pausable game clock.
/// </summary>
public abstract class TimeBase {

    public abstract float TimeScale { get; }

    public abstract float DeltaTime { get; }
}
