/*
 * Checks the Video scene's marker-driven video: finding the marker shows the play button, playing
 * hides it behind a black border, and losing the marker or finding another pauses playback. The
 * theory calls the private updateShaderProperties by reflection with a 32 by 18 video and reads
 * what the Video material receives.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class VideoTests
{
    /// <summary>
    /// The play button counts as shown only when its sprite is enabled and dirvideosize is active.
    /// </summary>
    static bool PlayButtonShows() { return Scene.Get<UISprite>("PlayButton").enabled && Scene.Active("dirvideosize"); }

    [Fact]
    public void FoundVideoLoadsPlaysRewindsAndPausesWhenLost()
    {
        Scene scene = new Scene("Video").Run("see video.jpg", "wait 1");
        Assert.True(PlayButtonShows());
        // 0.5625 is 18/32, the same Y scale the FIT row expects for a square plane.
        Assert.Equal(0.5625f, Scene.Get<Renderer>("Video").material.GetFloat("_ScaleY"));
        scene.Run("click PlayButton");
        Assert.True(Scene.Get<Renderer>("Video").enabled);
        Assert.False(PlayButtonShows());
        Assert.True(Scene.Active("BlackBorder"));
        scene.Run("wait 3");
        Assert.False(Scene.Active("BlackBorder"));
        Assert.True(PlayButtonShows());
        scene.Run("click PlayButton", "lose video.jpg");
        Assert.Contains("NativeVideoPlayer: paused", scene.Log);
    }

    /// <summary>
    /// Width and height become the plane's X and Z scale. For FIT on a 4 by 1 plane, the video
    /// ratio 32/18 ≈ 1.778 over the plane's 4 gives X ≈ 0.444 with Y at 1, while a square plane
    /// keeps X at 1 and gets Y = 0.5625.
    /// </summary>
    [Theory]
    [InlineData(VideoBehaviour.ScaleMode.FILL, 1, 1, 0, 0, 0)]
    [InlineData(VideoBehaviour.ScaleMode.FIT, 1, 1, 1, 1, 0.5625f)]
    [InlineData(VideoBehaviour.ScaleMode.FIT, 4, 1, 1, 0.444f, 1)]
    [InlineData(VideoBehaviour.ScaleMode.FIT_WIDTH, 1, 1, 2, 1, 0.5625f)]
    [InlineData(VideoBehaviour.ScaleMode.FIT_HEIGHT, 1, 1, 3, 1.778f, 1)]
    [InlineData(VideoBehaviour.ScaleMode.ROTATE_90, 1, 1, 4, 1.778f, 1.778f)]
    [InlineData(VideoBehaviour.ScaleMode.ROTATE_F90, 1, 1, 5, 1.778f, 1.778f)]
    public void ScaleModeSetsShaderValuesFromTheVideoSize(VideoBehaviour.ScaleMode mode, float width, float height, int fill, float x, float y)
    {
        new Scene("Video");
        VideoBehaviour video = Scene.Get<VideoBehaviour>("Video");
        video.scaleMode = mode;
        video.transform.localScale = new Vector3(width, 0.1f, height);
        typeof(VideoBehaviour).GetMethod("updateShaderProperties", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(video, new object[] { 32, 18 });
        Material material = Scene.Get<Renderer>("Video").material;
        Assert.Equal(fill, material.GetInt("_FillMode"));
        Assert.Equal(x, material.GetFloat("_ScaleX"), 3);
        Assert.Equal(y, material.GetFloat("_ScaleY"), 3);
    }

    [Fact]
    public void FoundVideoStopsTheOtherOne()
    {
        Scene scene = new Scene("Video");
        // Copying the marker gives a second marker with its own Video child, which is then pointed
        // at other.jpg.
        GameObject copy = (GameObject)Object.Instantiate(Scene.Find("Marker_video.jpg"));
        Marker other = copy.GetComponent<Marker>();
        other.imageFilePath = "other.jpg";
        other.model = copy.transform.FindChild("Video").gameObject;
        scene.Run("see video.jpg", "wait 1", "click PlayButton", "see other.jpg");
        Assert.False(Scene.Active("Video"));
        Assert.True(other.model.activeSelf);
        Assert.Contains("NativeVideoPlayer: paused", scene.Log);
    }
}
