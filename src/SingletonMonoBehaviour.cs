using UnityEngine;

/// <summary>
/// Instance is the scene's T, or a new game object holding one when the scene has none.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

    public static T Instance {
        get {
            var instance = (T)FindObjectOfType(typeof(T));
            if (instance == null) {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }
}
