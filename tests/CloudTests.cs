/*
 * Drives the Cloud scene through scripted steps (waits, seeing and losing an image, drags, taps
 * and clicks) and checks what each step leaves in the scene. The first test follows the loading
 * spinner, the monster's turn, scale and animations. The second checks the photo file, log line,
 * sound and button visibility. The third checks the platform UI and the help, reload and quit
 * buttons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CloudTests
{
    [Fact]
    public void LoadingSpinsUntilTheMonsterIsFoundAndTheMonsterTurnsScalesAndAnimates()
    {
        Scene scene = new Scene("Cloud");
        float fill = Scene.Get<UISprite>("Loading").fillAmount;
        // The spinner's fill first falls below its starting value.
        scene.Run("wait 0.5");
        Assert.True(Scene.Get<UISprite>("Loading").fillAmount < fill);
        // After 0.2 s more the fill stands above half again, so it refills rather than only
        // draining.
        scene.Run("wait 0.2");
        Assert.True(Scene.Get<UISprite>("Loading").fillAmount > 0.5f);
        scene.Run("see monster.jpg");
        Assert.True(Scene.Active("Monster"));
        Assert.False(Scene.Active("Loading"));
        Transform monster = Scene.Find("Monster").transform;
        scene.Run("drag 30 0");
        // A 30-unit sideways drag turns the monster by -30 degrees about y. The strings are
        // compared because ToString rounds to three decimals, so float noise cannot fail the test.
        Assert.Equal(Quaternion.Euler(new Vector3(0, -30, 0)).ToString(), monster.rotation.ToString());
        scene.Run("drag 0 50", "drag 0 -150");
        // The drags are 50 up and then 150 down, and they leave a uniform scale of 1.5. Vector3
        // has no tolerant ==, so this compares every field exactly.
        Assert.Equal(Vector3.one * 1.5f, monster.localScale);
        Animation animation = monster.GetComponent<Animation>();
        scene.Run("tap 2");
        Assert.Equal("bite1", animation.clip);
        scene.Run("tap 3");
        Assert.Equal("die", animation.clip);
        // After the die clip, two seconds without input bring the animation back to idle.
        scene.Run("wait 2");
        Assert.Equal("idle", animation.clip);
        scene.Run("lose monster.jpg");
        Assert.True(Scene.Active("Loading"));
    }

    [Fact]
    public void PhotoIsSavedWithASoundWhileTheButtonsHide()
    {
        // HOME points at a fresh temp folder, so the Pictures folder under it holds only this
        // run's photo and Assert.Single can find it.
        string home = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("HOME", home);
        Scene scene = new Scene("Cloud").Run("see monster.jpg", "click PhotoButton");
        string photo = Assert.Single(Directory.GetFiles(Path.Combine(home, "Pictures")));
        Assert.Contains("Success : " + photo, scene.Log);
        Assert.True(Scene.Get<AudioSource>("PhotoButton").isPlaying);
        // While the photo is taken, the photo sprite is off, the code and report buttons are
        // hidden and share shows; a second later all four flip back.
        Assert.Equal((false, false, false, true), (Scene.Get<UISprite>("PhotoButton").enabled, Scene.Active("CodeButton"), Scene.Active("ReportButton"), Scene.Active("ShareButton")));
        scene.Run("wait 1");
        Assert.Equal((true, true, true, false), (Scene.Get<UISprite>("PhotoButton").enabled, Scene.Active("CodeButton"), Scene.Active("ReportButton"), Scene.Active("ShareButton")));
    }

    [Fact]
    public void HelpReloadAndQuitButtons()
    {
        Scene scene = new Scene("Cloud");
        // On this platform the Android UI is shown and the iOS one hidden.
        Assert.Equal((false, true), (Scene.Active("IosUI"), Scene.Active("AndroidUI")));
        scene.Run("click HelpButton");
        Assert.True(Scene.Active("HelpWindow"));
        scene.Run("click HelpWindow");
        Assert.False(Scene.Active("HelpWindow"));
        GameObject before = Scene.Find("MainCamera");
        scene.Run("click ReloadButton");
        Assert.Equal("Cloud", Application.loadedLevelName);
        // A reload builds the scene again, so MainCamera is a different instance afterwards.
        Assert.NotSame(before, Scene.Find("MainCamera"));
        scene.Run("click QuitButton");
        Assert.True(Engine.quit);
    }
}
