/*
 * Forwards a parent shape's color and alpha events to the AbstractRageShape on this object, which
 * acts as the glow of a shape that is not copied point by point. The glow color from the parent
 * becomes the outline color, and also the fill color unless this spline has no fill. Subscriptions
 * are made in OnEnable and removed in OnDisable. They are always made on the current parent, which
 * must have an AbstractRageShape.
 */
using UnityEngine;

/// <summary>
/// For simple shapes which don't scale (ShapePolygons and ShapeElipse).
/// </summary>
[ExecuteInEditMode]
public class RageGlowSimple : MonoBehaviour {

    #region Fields

    private RageSpline rageSpline;
    private AbstractRageShape myAbstractShape;
    protected AbstractRageShape parentShape;

    #endregion

    #region Methods

    protected void Awake() {
        // Keeps the local x and y and places the glow at local z = 1.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 1);
    }

    protected void OnEnable() {
        // Components are fetched on every enable instead of in Awake, so they match the object's
        // current setup each time it is enabled.
        this.myAbstractShape = GetComponent<AbstractRageShape>();
        this.rageSpline = GetComponent<RageSpline>();
        this.parentShape = transform.parent.GetComponent<AbstractRageShape>();
        parentShape.EventRefreshedColor += OnParentShapeRefreshedColor;
        parentShape.EventRefreshedColorAlpha += OnParentShapeRefreshedColorAlpha;
    }

    protected void OnDisable() {
        this.parentShape = transform.parent.GetComponent<AbstractRageShape>();
        parentShape.EventRefreshedColor -= OnParentShapeRefreshedColor;
        parentShape.EventRefreshedColorAlpha -= OnParentShapeRefreshedColorAlpha;
    }

    private void OnParentShapeRefreshedColor(Color? outlineColor, Color? fillColor, Color? outlineColorGlow) {
        // The fill is null when the spline has no fill and the glow color otherwise; the parent's
        // own outline and fill colors are ignored.
        var useFillColor = rageSpline.GetFill() == RageSpline.Fill.None ? null : outlineColorGlow;
        myAbstractShape.RefreshColors(outlineColorGlow, useFillColor, null);
    }
    
    private void OnParentShapeRefreshedColorAlpha(float percent) {
        myAbstractShape.RefreshColors(percent);
    }

    #endregion
}
