/*
 * Builds a closed shape from the point array, scaling each point and giving it a natural handle.
 * By default a handle is perpendicular to the direction from the origin to its point, with length
 * controlPointDistance times scale. An entry in pointAngles with the same index replaces that
 * handle with an angle in degrees and a length.
 */
using UnityEngine;

public class RageShapePolygon : AbstractRageShape {

    [System.Serializable]
    public class ControlPoint {
        public float angle;
        public float length;
    }

    [SerializeField]
    private ControlPoint[] pointAngles;
    [SerializeField]
    private float controlPointDistance;
    [SerializeField]
    private bool pointsAreWorldPositions;

    /// <summary>
    /// Starts with two zero points; Refresh keeps the spline's point count equal to this array's
    /// length.
    /// </summary>
    [SerializeField]
    private Vector3[] point = new Vector3[2];

    /// <summary>
    /// Refresh the shape. Call this if you've changed the shape in some way.
    /// </summary>
    public override void Refresh() {
        base.Refresh();

        RefreshPointCount(point.Length);

        for (int i = 0; i < point.Length; i++) {
            var position = point[i] * scale;

            //Make it world.
            if (pointsAreWorldPositions) {
                // Scale is applied before this conversion, so world-space points are scaled in
                // world units and then turned into local coordinates.
                position = transform.InverseTransformPoint(position);
            }

            // (y, -x) rotates the point direction 90 degrees clockwise. For example, a point at
            // (1, 0) gets a handle pointing along (0, -1).
            var handlePosition = new Vector3(position.y, -position.x).normalized * controlPointDistance * scale;
            // Points that have no matching pointAngles entry keep the perpendicular default.
            if (pointAngles != null && i < pointAngles.Length) {
                var handleData = pointAngles[i];
                // These loops bring the angle into [0, 360), for example -90 becomes 270.
                // ControlPoint is a class, so the wrapped angle is written back into the
                // serialized array.
                while (handleData.angle < 0) {
                    handleData.angle += 360;
                }
                while (handleData.angle >= 360) {
                    handleData.angle -= 360;
                }

                handlePosition = UnityHelper.CreateVector2AngleDeg(handleData.angle) * handleData.length * controlPointDistance * scale;
            }

            SetNaturalPoint(i, position, handlePosition, 1);
        }

        RefreshMesh();
    }

    public Vector3[] Point {
        get {
            return point;
        }
        set {
            point = value;
        }
    }
}
