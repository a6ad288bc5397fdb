/// <summary>
/// A TimeBase with one instance, made on first read.
/// </summary>
public abstract class TimeBaseSingleton<T> : TimeBase where T : TimeBaseSingleton<T>, new() {

    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                instance = new T();
            }
            return instance;
        }
    }
}
