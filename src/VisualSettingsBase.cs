/*
 * Generic singleton base holding shared fonts, outline and anti-alias widths (0.05 by default) and
 * button colors, all read through getters. RefreshAll calls Refresh on every AbstractRageShape
 * found. AddGlowToAll gives each shape that has Glow on and no RageGlowCopyParentShape a child
 * named Glow carrying that component. The new glow copies the shape's outline color and has no
 * fill.
 */
using UnityEngine;

/// <summary>
/// Base class for the shared visual settings of shapes, fonts and buttons.
/// </summary>
public class VisualSettingsBase<T> : SingletonMonoBehaviour<T> where T : VisualSettingsBase<T> {

    #region Fields

    //Editable in the inspector.

    [SerializeField]
    private Font fontTitle;
    [SerializeField]
    private Font fontDefault;
    [SerializeField]
    private bool fontTitleAllUpperCase;

    [SerializeField]
    private float outlineWidth = 0.05f;
    [SerializeField]
    private float antiAliasWidth = 0.05f;

    [SerializeField]
    private Color buttonColorNormal = Color.white;
    [SerializeField]
    private Color buttonColorHovered = new Color(0.2f, 0.2f, 1.0f);
    [SerializeField]
    private Color buttonColorDeactivated = new Color(0.4f, 0.4f, 0.4f);
    [SerializeField]
    private Color buttonColorMarked = Color.yellow;

    #endregion

    #region Properties

    public float OutlineWidth {
        get {
            return outlineWidth;
        }
    }

    public float AntiAliasWidth {
        get {
            return antiAliasWidth;
        }
    }

    public Font FontTitle {
        get {
            return fontTitle;
        }
    }

    public Font FontDefault {
        get {
            return fontDefault;
        }
    }

    public bool FontTitleAllUpperCase {
        get {
            return fontTitleAllUpperCase;
        }
    }

    #endregion

    #region Functions

    public Color ButtonColorNormal {
        get {
            return buttonColorNormal;
        }
    }

    public Color ButtonColorHovered {
        get {
            return buttonColorHovered;
        }
    }

    public Color ButtonColorDeactivated {
        get {
            return buttonColorDeactivated;
        }
    }

    public Color ButtonColorMarked {
        get {
            return buttonColorMarked;
        }
    }

    public void RefreshAll() {
        // Calls Refresh on every shape that UnityHelper.FindObjectsOfType returns.
        AbstractRageShape[] shapes = UnityHelper.FindObjectsOfType<AbstractRageShape>();
        foreach (var shape in shapes) {
            shape.Refresh();
        }
    }

    public void AddGlowToAll() {
        AbstractRageShape[] shapes = UnityHelper.FindObjectsOfType<AbstractRageShape>();
        foreach (var shape in shapes) {
            if (shape.Glow) {
                // GetComponentInChildren also checks the shape's own object, so any glow component
                // already on the shape or below it is enough to skip the shape.
                if (shape.GetComponentInChildren<RageGlowCopyParentShape>() != null) {
                    continue;
                }

                var glowGameObject = new GameObject("Glow");
                // The parent must be set before AddComponent, because RageGlowCopyParentShape's
                // Awake runs inside AddComponent and reads transform.parent.
                glowGameObject.transform.parent = shape.transform;
                glowGameObject.transform.localPosition = Vector3.zero;

                // RequireComponent adds the RageSpline as well, which is why the next line finds
                // it. Awake has already recorded that spline's starting colors as the defaults,
                // before the outline color is copied below.
                glowGameObject.AddComponent<RageGlowCopyParentShape>();
                var glowSpline = glowGameObject.GetComponent<RageSpline>();

                glowSpline.SetOutlineColor1(shape.GetComponent<RageSpline>().GetOutlineColor1());
                glowSpline.SetFill(RageSpline.Fill.None);
            }
        }
    }

    #endregion
}
