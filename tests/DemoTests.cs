/*
 * Checks the DynamicLoad scene, where repeated clicks add one image marker with one cube and
 * remove both, and the Shape scene, where a captured shape target colours an Image green while
 * tracked and red otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DemoTests
{
    static readonly string image = Application.streamingAssetsPath + "/1yuan.jpg";

    [Fact]
    public void DynamicMarkerIsAddedOnceAndRemoved()
    {
        // Two clicks on addMarker must still give one target and one clone.
        Scene scene = new Scene("DynamicLoad").Run("click addMarker", "click addMarker");
        Assert.True(VoidAR.GetInstance().isMarkerExist(image));
        Assert.Single(Engine.objects, o => o.name == "cubeTest(Clone)");
        scene.Run("click delMarker", "click delMarker");
        Assert.False(VoidAR.GetInstance().isMarkerExist(image));
        Assert.Null(Scene.Find("cubeTest(Clone)"));
        // The second delMarker click, with nothing left to delete, must log no error.
        Assert.DoesNotContain("Error", scene.Log);
    }

    [Fact]
    public void ShapeTargetIsAddedColouredByStatusAndCleared()
    {
        Scene scene = new Scene("Shape").Run("see box", "click add");
        // The double space is part of the expected log text.
        Assert.Contains("success  :1name : box", scene.Log);
        Color Colour() { return Scene.Get<Image>("Image").color; }
        Assert.Equal(new Color(0, 1, 0, 1), Colour());
        scene.Run("lose box");
        Assert.Equal(new Color(1, 0, 0, 1), Colour());
        scene.Run("see box", "click clear");
        // After clear the box is still in view, yet the colour stays red.
        Assert.Equal(new Color(1, 0, 0, 1), Colour());
    }
}
