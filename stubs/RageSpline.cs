// Stand-in for the RageSpline asset, which can't be had here: a working replacement written from
// the scripts' calls. It really holds the spline's points and settings; RefreshMesh and
// RefreshMeshInEditor stand for its renderer and draw nothing.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
public class RageSpline : MonoBehaviour {

    public enum Fill { None, Solid }
    public enum Physics { None }

    private class Point {
        public Vector3 position, inControl, outControl;
        public float width = 1;
        public bool natural;
    }

    private readonly List<Point> points = new List<Point>();
    private Color outlineColor1 = new Color(0, 0, 0);
    private Color fillColor1 = Color.white;
    private Fill fill = Fill.Solid;
    private Physics physics;
    private float outlineWidth = 1, antialiasingWidth = 1;

    public int VertexDensity { get; set; }

    public int GetPointCount() { return points.Count; }
    public void AddPoint(int index, Vector3 position) { points.Insert(index, new Point { position = position }); }
    public void RemovePoint(int index) { points.RemoveAt(index); }

    public void SetPoint(int index, Vector3 position, Vector3 inControl, Vector3 outControl, float width, bool natural) {
        points[index] = new Point { position = position, inControl = inControl, outControl = outControl, width = width, natural = natural };
    }

    public Vector3 GetPosition(int index) { return points[index].position; }
    public Vector3 GetInControlPositionPointSpace(int index) { return points[index].inControl; }
    public Vector3 GetOutControlPositionPointSpace(int index) { return points[index].outControl; }
    public float GetOutlineWidth(int index) { return points[index].width; }
    public bool GetNatural(int index) { return points[index].natural; }

    public Color GetOutlineColor1() { return outlineColor1; }
    public void SetOutlineColor1(Color color) { outlineColor1 = color; }
    public Color GetFillColor1() { return fillColor1; }
    public void SetFillColor1(Color color) { fillColor1 = color; }
    public Fill GetFill() { return fill; }
    public void SetFill(Fill value) { fill = value; }
    public void SetPhysics(Physics value) { physics = value; }
    public float GetOutlineWidth() { return outlineWidth; }
    public void SetOutlineWidth(float width) { outlineWidth = width; }
    public float GetAntialiasingWidth() { return antialiasingWidth; }
    public void SetAntialiasingWidth(float width) { antialiasingWidth = width; }

    public void RefreshMesh(bool refreshFillTriangulation, bool refreshEdgeTriangulation, bool refreshPhysics) { }
    public void RefreshMeshInEditor(bool forceFillTriangulation, bool forceEdgeTriangulation, bool forcePhysics) { }
}
