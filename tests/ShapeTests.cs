/*
 * Tests how the shape components build their splines. A circle is checked for its point layout,
 * handles and resolution. A polygon is checked for world-to-local conversion and angle wrapping. A
 * regular polygon is checked for its angle modes and for the one setup it rejects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShapeTests : SceneTest {

    [Fact]
    public void CircleIsClockwiseWithTangentHandles() {
        var circle = Add<RageShapeCircle>("{\"pointResolution\":1,\"scale\":2}");
        circle.Refresh();

        var spline = circle.GetComponent<RageSpline>();
        // With resolution 1 there are four points at radius 2, clockwise from +x, and resolution 2
        // doubles them to eight.
        var expected = new[] { new Vector3(2, 0), new Vector3(0, -2), new Vector3(-2, 0), new Vector3(0, 2) };
        Assert.Equal(4, spline.GetPointCount());
        for (int i = 0; i < 4; i++) {
            Near(expected[i], spline.GetPosition(i));
            Assert.True(spline.GetNatural(i));
            // Handles are tangent, with a length of 0.55 of the radius. For point (2, 0), the in
            // handle is (0, 1.1) and the out handle is (0, −1.1).
            Near(new Vector3(-expected[i].y, expected[i].x) * 0.55f, spline.GetInControlPositionPointSpace(i));
            Near(new Vector3(expected[i].y, -expected[i].x) * 0.55f, spline.GetOutControlPositionPointSpace(i));
        }

        JsonUtility.FromJsonOverwrite("{\"pointResolution\":2}", circle);
        circle.Refresh();
        Assert.Equal(8, spline.GetPointCount());
    }

    [Fact]
    public void PolygonTurnsWorldPointsLocalAndWrapsHandleAngles() {
        var parent = Add<MeshFilter>("{}");
        parent.transform.localPosition = new Vector3(1, 1);
        var polygon = Add<RageShapePolygon>("{\"point\":[{\"x\":1,\"y\":1},{\"x\":3,\"y\":1},{\"x\":2,\"y\":4}],\"pointsAreWorldPositions\":true,"
            + "\"controlPointDistance\":1,\"pointAngles\":[{\"angle\":-30,\"length\":1}]}", parent.transform);
        polygon.Refresh();

        var spline = polygon.GetComponent<RageSpline>();
        // The parent sits at (1, 1), so the world points (1,1), (3,1) and (2,4) become the local
        // points (0,0), (2,0) and (1,3).
        Assert.Equal(new[] { new Vector3(0, 0), new Vector3(2, 0), new Vector3(1, 3) }, Points(polygon));
        // The angle list is private, so reflection is used to check that −30 was stored as 330.
        var pointAngles = (RageShapePolygon.ControlPoint[])typeof(RageShapePolygon).GetField("pointAngles", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(polygon);
        Assert.Equal(330, pointAngles[0].angle);
        // The first point's handle points along 330 degrees, with the length of 1 set by
        // controlPointDistance.
        Near(new Vector3(Mathf.Cos(330 * Mathf.Deg2Rad), Mathf.Sin(330 * Mathf.Deg2Rad)), spline.GetInControlPositionPointSpace(0));
        // Without an angle the handle is perpendicular to the point's direction.
        Near(new Vector3(0, -1), spline.GetInControlPositionPointSpace(1));
    }

    [Theory]
    // Two parts repeated 3 times: six points 60 degrees apart, clockwise.
    [InlineData("{\"sequence\":[{},{}],\"sequenceRepetition\":3}", new float[] { 0, -60, -120, -180, -240, -300 })]
    // Additive: each AnglePercent is a fraction of a full turn, from startAnglePercent.
    [InlineData("{\"sequence\":[{\"anglePercentDivider\":4}],\"sequenceRepetition\":3,\"angleTreatmentType\":1,\"startAnglePercent\":0.25}", new float[] { 90, 0, -90 })]
    // Absolute: each point at -AnglePercent of a full turn, startAnglePercent ignored.
    [InlineData("{\"sequence\":[{\"anglePercentDivider\":4},{\"anglePercentDivider\":2}],\"sequenceRepetition\":1,\"angleTreatmentType\":2,\"startAnglePercent\":0.1}", new float[] { -90, -180 })]
    public void RegularPolygonPlacesPointsByAngleMode(string json, float[] degrees) {
        var polygon = Add<RageShapeRegularPolygon>(json);
        polygon.Refresh();

        var points = Points(polygon);
        Assert.Equal(degrees.Length, points.Length);
        for (int i = 0; i < degrees.Length; i++) {
            // Every point lies on the unit circle at the listed angle.
            Near(new Vector3(Mathf.Cos(degrees[i] * Mathf.Deg2Rad), Mathf.Sin(degrees[i] * Mathf.Deg2Rad)), points[i]);
        }
    }

    [Fact]
    public void RegularPolygonRefusesAbsoluteAnglesRepeated() {
        var polygon = Add<RageShapeRegularPolygon>("{\"sequence\":[{},{}],\"sequenceRepetition\":3,\"angleTreatmentType\":2}");
        // Absolute angles repeated three times are rejected. xUnit's Assert.Throws matches the
        // exact type, so Refresh must throw a plain Exception and not a subclass.
        Assert.Throws<Exception>(() => polygon.Refresh());
    }
}
