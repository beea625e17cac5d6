using UnityEngine;
using Xunit;

public class ImageTests
{
    [Fact]
    public void ExitLoadsTheMenu()
    {
        new Scene("Image").Run("click Exit");
        Assert.Equal("AllDemo", Application.loadedLevelName);
    }
}
