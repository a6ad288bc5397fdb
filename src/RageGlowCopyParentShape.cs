/*
 * Makes this object's RageSpline a glow copy of the RageSpline on its parent shape. It copies
 * every parent point, with positions multiplied by scale and handles by scaleControlPoints, and
 * then rebuilds the mesh using widths and a vertex density that fall back to shared or parent
 * values. Awake caches the components and records the spline's starting colors once. OnEnable
 * subscribes to the parent's refresh, color and alpha events, and OnDisable unsubscribes from
 * them. The parent's Glow flag controls whether the glow renders at all.
 */
using UnityEngine;

/// <summary>
/// Glow outline that copies the points of the parent shape.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(RageSpline))]
public class RageGlowCopyParentShape : MonoBehaviour {

    #region Fields

    /// <summary>
    /// A value of zero or less here, as with antiAliasWidth, means RefreshMesh uses the
    /// VisualSettings value instead.
    /// </summary>
    [SerializeField]
    private float outlineWidth;
    [SerializeField]
    private float antiAliasWidth;
    /// <summary>
    /// Zero or less means RefreshMesh takes the parent spline's VertexDensity.
    /// </summary>
    [SerializeField]
    private int vertexDensity;

    protected RageSpline rageSpline;
    protected AbstractRageShape parentShape;
    protected RageSpline parentRageSpline;

    private VisualSettings visualSettings;
    /// <summary>
    /// Set once RefreshColors(float) has read renderer.material, which makes Unity create a
    /// per-renderer material copy; OnDestroy destroys that copy only when this is true.
    /// </summary>
    private bool materialCreated;

    [HideInInspector]
    [SerializeField]
    private Color defaultOutlineColor;
    [HideInInspector]
    [SerializeField]
    private Color defaultFillColor;
    /// <summary>
    /// Serialized so the default colors are captured only on the first Awake; later Awakes keep the
    /// saved defaults instead of whatever colors were applied since.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private bool colorsSet;

    /// <summary>
    /// Multiplies each copied point position; scaleControlPoints multiplies each handle offset. For
    /// example, scale 1.1 turns a parent point at (1, 0) into (1.1, 0).
    /// </summary>
    [SerializeField]
    private float scale = 1f;
    [SerializeField]
    private float scaleControlPoints = 1f;

    #endregion

    #region Properties

    public Color DefaultOutlineColor {
        get {
            return defaultOutlineColor;
        }
        private set {
            defaultOutlineColor = value;
        }
    }

    public Color DefaultFillColor {
        get {
            return defaultFillColor;
        }
        private set {
            defaultFillColor = value;
        }
    }

    public float Scale {
        get {
            return scale;
        }
    }

    public float ScaleControlPoints {
        get {
            return scaleControlPoints;
        }
    }

    public int VertexDensity {
        get {
            return vertexDensity;
        }
        set {
            vertexDensity = value;
        }
    }

    #endregion

    #region Methods

    protected void Awake() {
        this.rageSpline = gameObject.GetComponent<RageSpline>();
        // The object needs a parent that has an AbstractRageShape; without one, the next line
        // throws a NullReferenceException.
        this.parentShape = transform.parent.GetComponent<AbstractRageShape>();
        this.parentRageSpline = parentShape.GetComponent<RageSpline>();
        this.visualSettings = SingletonMonoBehaviour<VisualSettings>.Instance;

        if (!colorsSet) {
            DefaultOutlineColor = rageSpline.GetOutlineColor1();
            DefaultFillColor = rageSpline.GetFillColor1();
            colorsSet = true;
        }

        // Keeps the local x and y and moves the glow to local z = 1, one unit behind the parent
        // along its z axis.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 1);
    }

    protected virtual void OnDestroy() {
        if (materialCreated) {
            Destroy(renderer.material);
        }
    }

    /// <summary>
    /// The parent is looked up again here, so the handlers are attached to the current parent.
    /// Refresh runs before subscribing, so the glow matches the parent as soon as it is enabled.
    /// </summary>
    protected void OnEnable() {
        this.parentShape = transform.parent.GetComponent<AbstractRageShape>();
        this.parentRageSpline = parentShape.GetComponent<RageSpline>();
        Refresh(true);
        parentShape.EventRefreshed += OnParentShapeRefreshed;
        parentShape.EventRefreshedColor += OnParentShapeRefreshedColor;
        parentShape.EventRefreshedColorAlpha += OnParentShapeRefreshedColorAlpha;
    }

    protected void OnDisable() {
        this.parentShape = transform.parent.GetComponent<AbstractRageShape>();
        this.parentRageSpline = parentShape.GetComponent<RageSpline>();
        parentShape.EventRefreshed -= OnParentShapeRefreshed;
        parentShape.EventRefreshedColor -= OnParentShapeRefreshedColor;
        parentShape.EventRefreshedColorAlpha -= OnParentShapeRefreshedColorAlpha;
    }

    private void OnParentShapeRefreshed(bool pointsChanged) {
        Refresh(true);
    }

    /// <summary>
    /// Only the parent's glow color is used. It becomes the outline color here, and RefreshColors
    /// decides the fill from it.
    /// </summary>
    private void OnParentShapeRefreshedColor(Color? outlineColor, Color? fillColor, Color? outlineColorGlow) {
        RefreshColors(outlineColorGlow, null);
    }

    private void OnParentShapeRefreshedColorAlpha(float percent) {
        RefreshColors(percent);
    }

    /// <summary>
    /// When the parent has Glow off, the renderer and the spline are both disabled and nothing is
    /// rebuilt. Turning Glow back on needs another Refresh to show the glow again.
    /// </summary>
    public void Refresh(bool refreshPoints) {
        renderer.enabled = parentShape.Glow;
        rageSpline.enabled = parentShape.Glow;

        if (!parentShape.Glow) {
            return;
        }

        if (refreshPoints) {
            RefreshPoints();
        }

        RefreshMesh();
    }

    private void RefreshPoints() {
        // The parent's point count goes through RefreshPointCount, so a parent with fewer than 2
        // points makes this throw.
        int pointCount = parentRageSpline.GetPointCount();
        RefreshPointCount(pointCount);

        for (int i = 0; i < pointCount; i++) {
            rageSpline.SetPoint(i,
                parentRageSpline.GetPosition(i) * scale,
                parentRageSpline.GetInControlPositionPointSpace(i) * scaleControlPoints,
                parentRageSpline.GetOutControlPositionPointSpace(i) * scaleControlPoints,
                parentRageSpline.GetOutlineWidth(i),
                parentRageSpline.GetNatural(i));
        }
    }

    /// <summary>
    /// Removes points from the end or adds zero-position points at the end until the count matches;
    /// RefreshPoints then sets the real positions. For example, going from 5 to 3 removes index 4
    /// and then index 3.
    /// </summary>
    public void RefreshPointCount(int targetCount) {
        if (targetCount < 2) {
            throw new System.ArgumentException("You can't have a shape with less than 2 points.");
        }

        if (rageSpline.GetPointCount() == targetCount) {
            return;
        }

        while (rageSpline.GetPointCount() > targetCount) {
            rageSpline.RemovePoint(rageSpline.GetPointCount() - 1);
        }

        while (rageSpline.GetPointCount() < targetCount) {
            rageSpline.AddPoint(rageSpline.GetPointCount(), Vector3.zero);
        }
    }

    protected void RefreshMesh() {
        // The glow spline is given no physics. Widths and density use this component's values when
        // they are positive, and the shared or parent values otherwise.
        rageSpline.SetPhysics(RageSpline.Physics.None);
        rageSpline.SetOutlineWidth(outlineWidth > 0 ? outlineWidth : visualSettings.OutlineWidth);
        rageSpline.SetAntialiasingWidth(antiAliasWidth > 0 ? antiAliasWidth : visualSettings.AntiAliasWidth);
        rageSpline.VertexDensity = vertexDensity > 0 ? vertexDensity : parentRageSpline.VertexDensity;

        // Play mode and the editor rebuild the mesh through different RageSpline calls.
        if (Application.isPlaying) {
            rageSpline.RefreshMesh(true, true, true);
        } else {
            rageSpline.RefreshMeshInEditor(true, true, true);
        }
    }

    public void RefreshColors(Color? outlineColor, Color? fillColor) {
        // The fillColor argument is replaced: the fill takes the outline color unless the spline
        // has no fill, in which case it becomes null. For example, a null outline color gives a
        // null fill, so both colors revert to their recorded defaults.
        fillColor = rageSpline.GetFill() == RageSpline.Fill.None ? null : outlineColor;
        rageSpline.SetOutlineColor1(outlineColor.HasValue ? outlineColor.Value : DefaultOutlineColor);
        rageSpline.SetFillColor1(fillColor.HasValue ? fillColor.Value : DefaultFillColor);
        rageSpline.RefreshMesh(false, false, false);
    }

    public void RefreshColors(float percent) {
        // Sets only the material tint, white with alpha equal to percent. Color components are in
        // 0..1, so percent acts as an opacity fraction.
        renderer.material.color = new Color(1, 1, 1, percent);
        materialCreated = true;
    }

    #endregion
}
