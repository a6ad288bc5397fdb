// The host's part, as Unity does on loading a scene: makes the game objects, adds the components,
// gives them their inspector values, calls what the editor or the game calls, runs frames and
// prints each script's result.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

class ExampleJoint : FSJointComponent {
    public override void InitJoint() {
        Console.WriteLine("  InitJoint called");
    }
}

static class Example {

    static T Add<T>(string name, string json, Transform parent = null) where T : Component {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent;
        var component = gameObject.AddComponent<T>();
        JsonUtility.FromJsonOverwrite(json, component);
        return component;
    }

    static string Points(Component component) {
        var spline = component.GetComponent<RageSpline>();
        return string.Join(" ", Enumerable.Range(0, spline.GetPointCount()).Select(i => spline.GetPosition(i)));
    }

    static void Main() {
        var settings = Add<VisualSettings>("VisualSettings", "{\"outlineWidth\":0.1}");

        var circle = Add<RageShapeCircle>("Circle", "{\"pointResolution\":1,\"scale\":2,\"glow\":true}");
        circle.Refresh();
        settings.AddGlowToAll();
        var glow = circle.GetComponentInChildren<RageGlowCopyParentShape>();
        Console.WriteLine("Circle points:      " + Points(circle));
        Console.WriteLine("Circle glow points: " + Points(glow) + ", outline width " + glow.GetComponent<RageSpline>().GetOutlineWidth());
        JsonUtility.FromJsonOverwrite("{\"outlineWidth\":0.3}", settings);
        JsonUtility.FromJsonOverwrite("{\"scale\":1.1}", glow);
        settings.RefreshAll();
        Console.WriteLine("After RefreshAll, glow scale 1.1: " + Points(glow) + ", outline width " + glow.GetComponent<RageSpline>().GetOutlineWidth());

        var polygon = Add<RageShapePolygon>("Polygon", "{\"point\":[{\"x\":1,\"y\":1},{\"x\":3,\"y\":1},{\"x\":2,\"y\":4}],\"pointsAreWorldPositions\":true,\"controlPointDistance\":0.5,\"pointAngles\":[{\"angle\":-90,\"length\":1}]}");
        polygon.transform.localPosition = new Vector3(1, 1);
        polygon.Refresh();
        var polygonSpline = polygon.GetComponent<RageSpline>();
        Console.WriteLine("Polygon points (local): " + Points(polygon) + ", first handle " + polygonSpline.GetInControlPositionPointSpace(0));

        var regular = Add<RageShapeRegularPolygon>("RegularPolygon", "{\"sequence\":[{\"distance\":1},{\"distance\":0.5}],\"sequenceRepetition\":3,\"controlPointDistanceMultiplier\":0.2}");
        regular.Refresh();
        Console.WriteLine("Regular polygon points: " + Points(regular));

        var simpleGlow = Add<RageShapeCircle>("SimpleGlow", "{\"scale\":1.1}", circle.transform);
        simpleGlow.gameObject.AddComponent<RageGlowSimple>();
        var simpleGlowSpline = simpleGlow.GetComponent<RageSpline>();
        circle.RefreshColors(new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0));
        Console.WriteLine("Simple glow after parent's glow colour: outline " + simpleGlowSpline.GetOutlineColor1() + ", fill " + simpleGlowSpline.GetFillColor1());
        circle.RefreshColors(null, null, null);
        circle.RefreshColors(0.5f);
        Console.WriteLine("Simple glow after null colours and alpha 0.5: outline " + simpleGlowSpline.GetOutlineColor1() + ", material " + simpleGlow.renderer.material.color);

        var triangle = Add<Triangle>("Triangle", "{\"points\":[{\"x\":0,\"y\":0},{\"x\":3,\"y\":0},{\"x\":0,\"y\":3}]}");
        triangle.UpdateMesh();
        var mesh = triangle.GetComponent<MeshFilter>().mesh;
        Console.WriteLine("Triangle vertices: " + string.Join(" ", mesh.vertices) + ", triangles: " + string.Join(",", mesh.triangles));

        var shake = new ScreenShake();
        JsonUtility.FromJsonOverwrite("{\"power\":0.2,\"powerEase\":1}", shake);
        shake.StartShake(0.5f);
        var joint = Add<ExampleJoint>("Joint", "{}");
        var jointStart = (IEnumerator)typeof(FSJointComponent).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(joint, null);
        jointStart.MoveNext();
        Console.WriteLine("Shake offsets, 0.1 s a frame:");
        for (int frame = 1; frame <= 6; frame++) {
            Time.deltaTime = 0.1f;
            shake.Update();
            Console.WriteLine("  frame " + frame + ": offset " + shake.CurrentOffset + ", percent left " + shake.PercentLeft.ToString("F2") + ", active " + shake.Active);
            if (frame == 1) {
                Console.WriteLine("  end of frame 1, the joint's Start resumes:");
                jointStart.MoveNext();
            }
        }

        var group = ScriptableObject.CreateInstance<FSCollisionGroup>();
        Console.WriteLine("Collision group: BelongsTo " + group.BelongsTo + ", CollidesWith " + group.CollidesWith);
    }
}
