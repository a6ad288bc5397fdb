using System.Linq;
using UnityEngine;

public static class UnityHelper {

    public static T[] FindObjectsOfType<T>() where T : Object {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    /// <summary>
    /// The unit vector at the given angle, counter-clockwise from the x axis.
    /// </summary>
    public static Vector2 CreateVector2AngleDeg(float degrees) {
        float radians = degrees * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(radians), Mathf.Sin(radians));
    }
}
