/*
 * Builds a filled polygon mesh as a fan: one centre vertex at the average of the points, and one
 * triangle from the centre to each pair of neighbouring points, with the last point joined back to
 * the first. The mesh is rebuilt on enable and on Reset and handed to the MeshFilter and to any
 * MeshCollider. In the editor it is destroyed on disable.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Adds the following components, if they don't exist already: MeshFilter, MeshRenderer.
/// </summary>
[RequireComponent(typeof(MeshFilter), typeof(MeshRenderer))]
[ExecuteInEditMode]
public class Triangle : MonoBehaviour {

    private Mesh mesh;

    [SerializeField]
    private Vector3 normal = Vector3.back;

    /// <summary>
    /// Three zero vectors by default, so a new component produces a degenerate triangle until the
    /// points are edited.
    /// </summary>
    [SerializeField]
    private Vector3[] points = new Vector3[3];

    private Vector3[] vertices;

    private int[] triangles;

    private Color[] colors;

    private Vector3[] normals;

    private void OnEnable() {
        UpdateMesh();
    }

    private void OnDisable() {
        // In the editor the filter's reference is cleared before the mesh is destroyed.
        if (Application.isEditor)
        {
            GetComponent<MeshFilter>().mesh = null;
            DestroyImmediate(mesh);
        }
    }

    private void Reset() {
        UpdateMesh();
    }

    public void UpdateMesh() {
        // The previous mesh is HideAndDontSave too, so it is destroyed before it is replaced.
        if (mesh != null) {
            DestroyImmediate(mesh);
        }

        mesh = new Mesh();
        mesh.name = "Generated Triangle Mesh";
        mesh.hideFlags = HideFlags.HideAndDontSave;


        // Needs one extra vertex at index 0 for the centre, and one triangle (three indices) for
        // each point.
        vertices = new Vector3[points.Length + 1]; 
        colors = new Color[vertices.Length];
        normals = new Vector3[vertices.Length];
        triangles = new int[points.Length * 3];

        for (int i = 0; i < vertices.Length; i++) {
            colors[i] = Color.white;
            normals[i] = normal;
        }

        Vector3 middlePoint = points.Aggregate(Vector3.zero, (current, point) => current + point);
        middlePoint /= points.Length;

        vertices[0] = middlePoint;

        int n = 1;
        for (int i = 1; i < vertices.Length; i++) {
            vertices[i] = points[i - 1];

            triangles[n] = i;
            triangles[n + 1] = i + 1;

            n += 3;
        }

        triangles[triangles.Length - 1] = 1;
        
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        // All UVs are zero, so a texture would show only one texel.
        mesh.uv = new Vector2[vertices.Length];
        mesh.colors = colors;
        mesh.normals = normals;

        var filter = GetComponent<MeshFilter>();

        if (filter != null) {
            filter.mesh = mesh;
        }

        // A MeshCollider is optional; when one is present it uses the same mesh.
        var collider = GetComponent<MeshCollider>();

        if (collider != null) {
            collider.sharedMesh = mesh;
        }
    }
}
