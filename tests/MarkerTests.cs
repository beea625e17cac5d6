/*
 * Checks Marker in the Image scene: a seen image shows its cube at the given pose, and losing it
 * hides the cube. Found and lost are reported only on a change of state. Also checks the split of
 * a pose matrix into scale, position and rotation, and the look-at matrix from MyUtils.
 */
using UnityEngine;
using Xunit;

public class MarkerTests
{
    /// <summary>
    /// Counts the calls the marker makes to each FinderInterface method on the cube's object.
    /// </summary>
    class Counter : MonoBehaviour, FinderInterface
    {
        public int found, lost;
        public void OnFind() { found++; }
        public void OnLost() { lost++; }
    }

    [Fact]
    public void SeenMarkerShowsItsModelAtThePoseAndExitLoadsTheMenu()
    {
        Scene scene = new Scene("Image");
        Assert.False(Scene.Active("MarkerQuad"));
        Assert.False(Scene.Active("Cube"));
        // Puts the image in view at (1, 2, 3), which becomes the cube's world position.
        scene.Run("see 1yuan.jpg 1 2 3");
        Assert.True(Scene.Active("Cube"));
        Assert.Equal("(1, 2, 3)", Scene.Find("Cube").transform.position.ToString());
        scene.Run("lose 1yuan.jpg");
        Assert.False(Scene.Active("Cube"));
        scene.Run("click Exit");
        Assert.Equal("AllDemo", Application.loadedLevelName);
    }

    [Fact]
    public void MarkerActsOnlyOnAChangeOfState()
    {
        new Scene("Image");
        Counter counter = Scene.Find("Cube").AddComponent<Counter>();
        Marker marker = Scene.Get<Marker>("Marker_1yuan.jpg");
        // With false, true, true, false, false, the first false changes nothing, so the marker
        // starts out lost. Only the two changes count, giving one find and one loss.
        marker.UpdateState(false);
        marker.UpdateState(true);
        marker.UpdateState(true);
        marker.UpdateState(false);
        marker.UpdateState(false);
        Assert.Equal((1, 1), (counter.found, counter.lost));
    }

    [Fact]
    public void PoseIsSplitIntoScaleRotationAndPosition()
    {
        // Turned 90 degrees about y, scaled 2 along x, at (1, 2, 3).
        Matrix4x4 pose = new Matrix4x4 { m20 = -2, m11 = 1, m02 = 1, m33 = 1, m03 = 1, m13 = 2, m23 = 3 };
        // Scale is each column's length: column 0 is (0, 0, -2), length 2, and columns 1 and 2 are
        // unit vectors, giving (2, 1, 1).
        Assert.Equal("(2, 1, 1)", pose.GetScale().ToString());
        Assert.Equal("(1, 2, 3)", pose.GetPosition().ToString());
        // A 90-degree turn about y is (0, sin 45, 0, cos 45), that is 0.707 for both.
        Assert.Equal("(0, 0.707, 0, 0.707)", pose.GetRotation().ToString());
    }

    [Fact]
    public void LookAtMatrixHasTheBasisAsColumnsAndMinusThePositionProjected()
    {
        Matrix4x4 m = MyUtils.getLookAtMatrix(new Vector3(0, 0, -5), Vector3.zero, new Vector3(0, 1, 0));
        // From (0, 0, -5) looking at the origin with y up, the basis is the identity and the
        // translation is minus the eye, (0, 0, 5).
        Assert.Equal(new[] { 1f, 1, 1, 0, 0, 5 }, new[] { m.m00, m.m11, m.m22, m.m03, m.m13, m.m23 });
    }
}
