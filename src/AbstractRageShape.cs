using System;
using UnityEngine;

/// <summary>
/// Base of the shapes drawn on a RageSpline. Subclasses set the points in Refresh.
/// </summary>
[RequireComponent(typeof(RageSpline))]
public abstract class AbstractRageShape : MonoBehaviour {

    #region Fields

    /// <summary>
    /// Multiplies the points and handles that the subclasses set.
    /// </summary>
    [SerializeField]
    protected float scale = 1f;
    [SerializeField]
    private bool glow;

    protected RageSpline rageSpline;

    /// <summary>
    /// Captured once, from the spline's first state, as in RageGlowCopyParentShape.
    /// </summary>
    [HideInInspector]
    [SerializeField]
    private Color defaultOutlineColor;
    [HideInInspector]
    [SerializeField]
    private Color defaultFillColor;
    [HideInInspector]
    [SerializeField]
    private bool colorsSet;

    #endregion

    #region Events

    public event Action<bool> EventRefreshed;
    public event Action<Color?, Color?, Color?> EventRefreshedColor;
    public event Action<float> EventRefreshedColorAlpha;

    #endregion

    #region Properties

    public bool Glow {
        get {
            return glow;
        }
    }

    #endregion

    #region Methods

    protected void Awake() {
        this.rageSpline = GetComponent<RageSpline>();

        if (!colorsSet) {
            defaultOutlineColor = rageSpline.GetOutlineColor1();
            defaultFillColor = rageSpline.GetFillColor1();
            colorsSet = true;
        }
    }

    /// <summary>
    /// Refresh the shape. Takes the spline here too, so it works in the editor before Awake.
    /// </summary>
    public virtual void Refresh() {
        this.rageSpline = GetComponent<RageSpline>();
    }

    /// <summary>
    /// Throws below 2. Points are removed from or added at the end.
    /// </summary>
    public void RefreshPointCount(int targetCount) {
        if (targetCount < 2) {
            throw new ArgumentException("You can't have a shape with less than 2 points.");
        }

        while (rageSpline.GetPointCount() > targetCount) {
            rageSpline.RemovePoint(rageSpline.GetPointCount() - 1);
        }

        while (rageSpline.GetPointCount() < targetCount) {
            rageSpline.AddPoint(rageSpline.GetPointCount(), Vector3.zero);
        }
    }

    /// <summary>
    /// The handle is the in-control; the out-control mirrors it.
    /// </summary>
    protected void SetNaturalPoint(int index, Vector3 position, Vector3 handle, float width) {
        rageSpline.SetPoint(index, position, handle, -handle, width, true);
    }

    /// <summary>
    /// Rebuilds the mesh, then tells the listeners (such as a glow) that the points changed.
    /// </summary>
    protected void RefreshMesh() {
        if (Application.isPlaying) {
            rageSpline.RefreshMesh(true, true, true);
        } else {
            rageSpline.RefreshMeshInEditor(true, true, true);
        }

        if (EventRefreshed != null) {
            EventRefreshed(true);
        }
    }

    /// <summary>
    /// A null colour restores the spline's default. outlineColorGlow is only passed on to the listeners.
    /// </summary>
    public void RefreshColors(Color? outlineColor, Color? fillColor, Color? outlineColorGlow) {
        rageSpline.SetOutlineColor1(outlineColor.HasValue ? outlineColor.Value : defaultOutlineColor);
        rageSpline.SetFillColor1(fillColor.HasValue ? fillColor.Value : defaultFillColor);
        rageSpline.RefreshMesh(false, false, false);

        if (EventRefreshedColor != null) {
            EventRefreshedColor(outlineColor, fillColor, outlineColorGlow);
        }
    }

    /// <summary>
    /// percent is used directly as alpha, so 1 is fully opaque and 0 invisible.
    /// </summary>
    public void RefreshColors(float percent) {
        renderer.material.color = new Color(1, 1, 1, percent);

        if (EventRefreshedColorAlpha != null) {
            EventRefreshedColorAlpha(percent);
        }
    }

    #endregion
}
