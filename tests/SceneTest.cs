using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the stand-in's scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Makes a test's own objects as a scene does, and destroys them after it.
/// </summary>
public abstract class SceneTest : IDisposable {

    private readonly List<GameObject> made = new List<GameObject>();

    protected T Add<T>(string json, Transform parent = null) where T : Component {
        var gameObject = new GameObject(typeof(T).Name);
        made.Add(gameObject);
        gameObject.transform.parent = parent;
        var component = gameObject.AddComponent<T>();
        JsonUtility.FromJsonOverwrite(json, component);
        return component;
    }

    protected static Vector3[] Points(Component component) {
        var spline = component.GetComponent<RageSpline>();
        return Enumerable.Range(0, spline.GetPointCount()).Select(spline.GetPosition).ToArray();
    }

    protected static void Near(Vector3 expected, Vector3 actual) {
        Assert.True((expected - actual).magnitude < 1e-4f, expected + " != " + actual);
    }

    public void Dispose() {
        foreach (var gameObject in made) {
            UnityEngine.Object.DestroyImmediate(gameObject);
        }
    }
}
