/*
 * Runs the Cloud scene's report and code flows against the app server that Scene's static
 * constructor put on the WWW proxy port. Each test starts the server from temp files, drives the
 * scene by commands, then checks UI state, the camera's cloud key and the reports file.
 */
using System.IO;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class ServerTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own fresh codes and reports
    /// files.
    /// </summary>
    readonly string codes = Path.GetTempFileName(), reports = Path.GetTempFileName();

    WebApplication Server()
    {
        // One code entry: code 1234 maps to key thekey and secret thesecret, which the code test
        // later reads back from the camera.
        File.WriteAllText(codes, "1234|thekey|thesecret\n");
        return AppServer.Start(codes, reports, Scene.serverPort);
    }

    static VoidARMain Camera() { return Scene.Get<VoidARMain>("MainCamera"); }

    [Fact]
    public void ReportIsSentWithThePhoneAndPictureOrCancelled()
    {
        using (WebApplication server = Server())
        {
            Scene scene = new Scene("Cloud").Run("see monster.jpg", "click ReportButton");
            Assert.Equal((true, false), (Scene.Active("ReportDialog"), Scene.Active("CodeButton")));
            scene.Run("click Send");
            // Send appends one line holding the platform and the picture seen,
            // android|monster.jpg.
            Assert.Equal("android|monster.jpg\n", File.ReadAllText(reports));
            Assert.Equal((false, true), (Scene.Active("ReportDialog"), Scene.Active("CodeButton")));
            scene.Run("click ReportButton", "click Cancel");
            Assert.Equal((false, true), (Scene.Active("ReportDialog"), Scene.Active("CodeButton")));
            Assert.Single(File.ReadAllLines(reports));
        }
    }

    [Fact]
    public void KnownCodeTurnsTheCodeOnAndUnknownOrEmptyOff()
    {
        using (WebApplication server = Server())
        {
            Scene scene = new Scene("Cloud").Run("click CodeOff", "type CodeInput 1234", "click Submit");
            Assert.Equal((true, false, false), (Scene.Active("CodeOn"), Scene.Active("CodeOff"), Scene.Active("CodeWindow")));
            Assert.Equal(("thekey", "thesecret", true), (Camera().cloudKey, Camera().cloudSecret, CloudUI.ismastate));
            scene.Run("click CodeOn", "type CodeInput 9999", "click Submit");
            Assert.Equal((false, true, true), (Scene.Active("CodeOn"), Scene.Active("CodeOff"), Scene.Active("CodeWindow")));
            Assert.Equal((null, false), (Camera().cloudKey, CloudUI.ismastate));
            // Turns the code back on with 1234, then submits an empty input, which must turn it
            // off again.
            scene.Run("type CodeInput 1234", "click Submit", "click CodeOn", "type CodeInput", "click Submit");
            Assert.Equal((false, true), (Scene.Active("CodeOn"), Scene.Active("CodeOff")));
            Assert.Equal((null, false), (Camera().cloudKey, CloudUI.ismastate));
        }
    }

    [Fact]
    public void UnreachableServerChangesNothing()
    {
        // No server is started here, so nothing listens on the proxy port and the request fails.
        Scene scene = new Scene("Cloud").Run("click CodeOff", "type CodeInput 1234", "click Submit");
        Assert.Contains("fail to request...", scene.Log);
        Assert.Equal((false, true, true), (Scene.Active("CodeOn"), Scene.Active("CodeOff"), Scene.Active("CodeWindow")));
        Assert.Null(Camera().cloudKey);
    }
}
