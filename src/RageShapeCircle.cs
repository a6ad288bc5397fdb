using UnityEngine;

public class RageShapeCircle : AbstractRageShape {

    [SerializeField]
    private int pointResolution = 1;
    [SerializeField]
    private float controlPointHandleDistance = 0.55f;

    /// <summary>
    /// Refresh the shape. Call this if you've changed the shape in some way.
    /// </summary>
    public override void Refresh() {
        base.Refresh();

        pointResolution = Mathf.Max(pointResolution, 1);

        // Doubles per resolution step: 1 gives 4 points, 2 gives 8, 3 gives 16.
        int pointCount = (int)Mathf.Pow(2, 1 + pointResolution);
        // For 4 points, 0.55 approximates the standard cubic Bézier quarter-circle handle length.
        float handleDistance = (controlPointHandleDistance / pointResolution) * scale;

        RefreshPointCount(pointCount);

        //Position the points of the shape in a circle.
        float angle = 0;
        float angleChange = Mathf.PI * 2 / pointCount;
        for (int i = 0; i < pointCount; i++) {
            var position = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * scale;

            //Handle lengths assure that the edges will be positioned and sized perfectly.
            var handleAngle = angle + Mathf.PI / 2f;
            var handlePosition = new Vector3(Mathf.Cos(handleAngle), Mathf.Sin(handleAngle)) * handleDistance;

            SetNaturalPoint(i, position, handlePosition, 1);
            // Decreasing angle places points clockwise.
            angle -= angleChange;
        }

        RefreshMesh();
    }
}
