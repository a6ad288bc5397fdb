/*
 * Places the points of a sequence around a circle and repeats the sequence sequenceRepetition
 * times, so the spline has sequence.Length times sequenceRepetition points. Each entry gives a
 * point's radius, its angular step (AnglePercent), its handle angle and length, and its width
 * scale. The AngleTreatmentType decides whether the steps are scaled to fill exactly one turn,
 * used as fractions of a full turn, or used as absolute positions.
 */
using System;
using UnityEngine;

public class RageShapeRegularPolygon : AbstractRageShape {

    [Serializable]
    public class PointData {

        public float controlPointAngle;
        public float distance = 1;
        public float anglePercentFactor = 1;
        public float anglePercentDivider = 1;
        public float controlPointDistance = 1;
        public float widthScale = 1;

        /// <summary>
        /// The entry's share of the angle; for example, factor 1 with divider 3 gives 1/3.
        /// </summary>
        public float AnglePercent {
            get {
                return anglePercentFactor / anglePercentDivider;
            }
        }
    }

    /// <summary>
    /// In AnglesWeightedPerSequence the steps are scaled so that all repetitions add up to one
    /// turn. In AdditiveAngles each AnglePercent is a fraction of a full turn added in turn. In
    /// AbsoluteAngles each point sits at -AnglePercent of a full turn.
    /// </summary>
    public enum AngleTreatmentType {
        AnglesWeightedPerSequence,
        AdditiveAngles,
        AbsoluteAngles
    }

    #region Inspector fields.

    [SerializeField]
    private PointData[] sequence;

    [SerializeField]
    private float startAnglePercent;
    [SerializeField]
    private AngleTreatmentType angleTreatmentType;
    /// <summary>
    /// Has no initializer, so it stays 0 unless set in the inspector, and a value of 0 gives every
    /// handle zero length.
    /// </summary>
    [SerializeField]
    private float controlPointDistanceMultiplier;

    [SerializeField]
    private int sequenceRepetition = 3;

    #endregion

    #region Properties

    public PointData[] Sequence {
        get {
            return sequence;
        }
    }

    #endregion

    /// <summary>
    /// Refresh the shape. Call this if you've changed the shape in some way.
    /// </summary>
    public override void Refresh() {
        base.Refresh();

        // Absolute angles would put every repetition on the same positions, so this combination is
        // rejected.
        if (angleTreatmentType == AngleTreatmentType.AbsoluteAngles && sequenceRepetition > 1) {
            throw new Exception("Absolute Angles and more than one sequence? That doesn't make ANY sense.");
        }

        int pointCount = sequence.Length * sequenceRepetition;
        RefreshPointCount(pointCount);

        float angleChange = Mathf.PI * 2;
        // For example, AnglePercents 1 and 0.5 with 3 repetitions give a total of 4.5. The steps
        // are then 2π/4.5 and π/4.5, and six points cover exactly one turn.
        if (angleTreatmentType == AngleTreatmentType.AnglesWeightedPerSequence) {
            float totalAnglePercent = 0;
            foreach (var sequencePart in sequence) {
                totalAnglePercent += sequencePart.AnglePercent;
            }
            totalAnglePercent *= sequenceRepetition;
            angleChange /= totalAnglePercent;
        }

        // startAnglePercent is a fraction of a turn; 0.25 starts at π/2.
        float angle = startAnglePercent * 2 * Mathf.PI;
        int n = 0;
        for (int i = 0; i < sequenceRepetition; i++) {
            for (int ii = 0; ii < sequence.Length; ii++) {
                var sequencePart = sequence[ii];

                if (angleTreatmentType == AngleTreatmentType.AbsoluteAngles) {
                    // The sign is negative so absolute positions run clockwise, the same direction
                    // as the decreasing angle in the other modes.
                    angle = -sequencePart.AnglePercent * angleChange;
                }

                var position = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle)) * sequencePart.distance * scale;

                // A controlPointAngle of 0 makes the handle tangent to the circle (radial angle
                // plus 90 degrees); 90 makes it point along the radius.
                float handleAngle = angle + (90 - sequencePart.controlPointAngle) * Mathf.Deg2Rad;
                var handlePosition = new Vector3(Mathf.Cos(handleAngle), Mathf.Sin(handleAngle)) * sequencePart.controlPointDistance * scale * controlPointDistanceMultiplier;

                SetNaturalPoint(n, position, handlePosition, sequencePart.widthScale);

                // In absolute mode the angle is set again for each point, so no step is
                // accumulated.
                if (angleTreatmentType != AngleTreatmentType.AbsoluteAngles) {
                    angle -= sequencePart.AnglePercent * angleChange;
                }
                n++;
            }
        }

        RefreshMesh();
    }
}
