/*
 * Tests that the triangle component builds a fan mesh around its points' average and removes it
 * when disabled in the editor. It also tests that the joint base class delays its one InitJoint
 * call until its Start coroutine resumes after the first frame ends.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

public class TriangleJointTests : SceneTest {

    private class CountingJoint : FSJointComponent {
        /// <summary>
        /// Counts InitJoint calls, so the test can see exactly when the base class builds the
        /// joint.
        /// </summary>
        public int initCount;

        public override void InitJoint() {
            initCount++;
        }
    }

    [Fact]
    public void TriangleBuildsAFanAroundTheAverage() {
        var triangle = Add<Triangle>("{\"points\":[{\"x\":0,\"y\":0,\"z\":0},{\"x\":3,\"y\":0,\"z\":0},{\"x\":0,\"y\":3,\"z\":0}]}");
        var filter = triangle.GetComponent<MeshFilter>();
        Assert.NotNull(triangle.GetComponent<MeshRenderer>());
        // The collider is added before UpdateMesh, so the test can check that the collider gets
        // the same mesh object.
        var collider = triangle.gameObject.AddComponent<MeshCollider>();
        triangle.UpdateMesh();

        var mesh = filter.mesh;
        Assert.Same(mesh, collider.sharedMesh);
        // The average of the points, (1, 1, 0), comes first as the fan's centre. The three points
        // follow it.
        Assert.Equal(new[] { new Vector3(1, 1, 0), new Vector3(0, 0, 0), new Vector3(3, 0, 0), new Vector3(0, 3, 0) }, mesh.vertices);
        // Each triangle joins the centre to two neighbouring points, and the last triangle wraps
        // back to point 1.
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 0, 3, 1 }, mesh.triangles);
        Assert.All(mesh.colors, c => Assert.Equal(Color.white, c));
        Assert.All(mesh.normals, n => Assert.Equal(Vector3.back, n));

        Application.isEditor = true;
        try {
            triangle.enabled = false;
            Assert.Null(filter.mesh);
        } finally {
            // Restores the static editor flag so later tests run as if outside the editor.
            Application.isEditor = false;
        }
    }

    [Fact]
    public void JointIsBuiltOnceAfterTheFirstFrameEnds() {
        var joint = Add<CountingJoint>("{}");
        // The host's part: Start runs as a coroutine, resumed at the end of the frame.
        var start = (IEnumerator)typeof(FSJointComponent).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(joint, null);

        Assert.True(start.MoveNext());
        Assert.IsType<WaitForEndOfFrame>(start.Current);
        Assert.Equal(0, joint.initCount);

        // The second resume ends the coroutine after building the joint exactly once.
        Assert.False(start.MoveNext());
        Assert.Equal(1, joint.initCount);
    }
}
