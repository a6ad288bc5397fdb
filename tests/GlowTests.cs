using System.Linq;
using UnityEngine;
using Xunit;

public class GlowTests : SceneTest {

    private static RageGlowCopyParentShape[] GlowsOf(Component shape) {
        return UnityHelper.FindObjectsOfType<RageGlowCopyParentShape>().Where(g => g.transform.parent == shape.transform).ToArray();
    }

    private RageGlowCopyParentShape GlowingCircle() {
        var circle = Add<RageShapeCircle>("{\"glow\":true,\"scale\":2}");
        circle.Refresh();
        VisualSettings.Instance.AddGlowToAll();
        return GlowsOf(circle).Single();
    }

    [Fact]
    public void VisualSettingsAddGlowOnceToGlowingShapesAndRefreshAll() {
        var settings = VisualSettings.Instance;
        var plain = Add<RageShapeCircle>("{}");
        plain.Refresh();
        var glow = GlowingCircle();
        var circle = glow.transform.parent;
        settings.AddGlowToAll();

        Assert.Single(GlowsOf(circle));
        Assert.Empty(GlowsOf(plain));
        Assert.Equal("Glow", glow.gameObject.name);
        Assert.Equal(Points(circle), Points(glow));
        var glowSpline = glow.GetComponent<RageSpline>();
        Assert.Equal(settings.OutlineWidth, glowSpline.GetOutlineWidth());

        float width = settings.OutlineWidth + 0.1f;
        JsonUtility.FromJsonOverwrite("{\"outlineWidth\":" + width + "}", settings);
        settings.RefreshAll();
        Assert.Equal(width, glowSpline.GetOutlineWidth());
    }

    [Fact]
    public void GlowCopyFollowsParentPointsColorsAndAlpha() {
        var glow = GlowingCircle();
        var circle = glow.transform.parent.GetComponent<RageShapeCircle>();
        var glowSpline = glow.GetComponent<RageSpline>();

        JsonUtility.FromJsonOverwrite("{\"scale\":1.5}", glow);
        JsonUtility.FromJsonOverwrite("{\"pointResolution\":2}", circle);
        circle.Refresh();
        Assert.Equal(Points(circle).Select(p => p * 1.5f), Points(glow));

        circle.RefreshColors(null, null, Color.yellow);
        Assert.Equal(Color.yellow, glowSpline.GetOutlineColor1());
        circle.RefreshColors(null, null, null);
        Assert.Equal(glow.DefaultOutlineColor, glowSpline.GetOutlineColor1());
        Assert.NotEqual(Color.yellow, glow.DefaultOutlineColor);

        circle.RefreshColors(0.5f);
        Assert.Equal(0.5f, glow.renderer.material.color.a);

        Assert.Throws<System.ArgumentException>(() => circle.RefreshPointCount(1));
        Assert.Throws<System.ArgumentException>(() => glow.RefreshPointCount(1));

        JsonUtility.FromJsonOverwrite("{\"glow\":false}", circle);
        circle.Refresh();
        Assert.False(glow.renderer.enabled);
    }

    [Fact]
    public void SimpleGlowTakesParentGlowColorAndAlpha() {
        var parent = Add<RageShapeCircle>("{}");
        var child = Add<RageShapeCircle>("{}", parent.transform);
        child.gameObject.AddComponent<RageGlowSimple>();
        var childSpline = child.GetComponent<RageSpline>();
        var defaultFill = childSpline.GetFillColor1();
        var glowColor = new Color(0, 1, 0);

        parent.RefreshColors(new Color(1, 0, 0), new Color(0, 0, 1), glowColor);
        Assert.Equal(glowColor, childSpline.GetOutlineColor1());
        Assert.Equal(glowColor, childSpline.GetFillColor1());

        childSpline.SetFill(RageSpline.Fill.None);
        parent.RefreshColors(null, null, Color.yellow);
        Assert.Equal(Color.yellow, childSpline.GetOutlineColor1());
        Assert.Equal(defaultFill, childSpline.GetFillColor1());

        parent.RefreshColors(0.3f);
        Assert.Equal(0.3f, child.renderer.material.color.a);
    }
}
