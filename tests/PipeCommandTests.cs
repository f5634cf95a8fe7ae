/*
 * Drives each pipe command and reads back the printed state of light 0, covering colour, flash,
 * brightness, tone, repeat and volume on light types 1, 3 and 4. Each test first plugs the type it
 * needs, since the form and output are shared between tests. Where a command should change
 * nothing, the test compares the count of printed light lines before and after.
 */
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>
/// The pipe's commands, called on the form's thread as WCF's dispatcher calls them through the
/// synchronization context that the host was opened in.
/// </summary>
[Collection("server")]
public class PipeCommandTests
{
    readonly ServerFixture server;
    public PipeCommandTests(ServerFixture server) { this.server = server; }

    [Fact]
    public void ColorSetsTheLightAndIgnoresUnknownNames()
    {
        server.Plug("4");
        Assert.True(server.Call(p => p.SetLightColor("red")));
        Assert.Equal("red", server.State()["color"]);
        Assert.True(server.Call(p => p.SetLightColor("blue")));
        Assert.Equal("blue", server.State()["color"]);
        int before = server.Lines().Length;
        // An unknown name still returns true but prints no light line, so the count stays the
        // same.
        Assert.True(server.Call(p => p.SetLightColor("pink")));
        Assert.Equal(before, server.Lines().Length);
    }

    [Fact]
    public void FlashUsesTheLightsOwnFlashOnType4()
    {
        server.Plug("4");
        server.Call(p => p.SetLightColor("yellow"));
        // On type 4 "high" turns on the light's own flash at speed 3; "off" clears it and keeps
        // the colour.
        Assert.True(server.Call(p => p.SetFlashSpeed("high")));
        Assert.Equal("True", server.State()["flash"]);
        Assert.Equal("3", server.State()["speed"]);
        Assert.True(server.Call(p => p.SetFlashSpeed("off")));
        Assert.Equal("False", server.State()["flash"]);
        Assert.Equal("yellow", server.State()["color"]);
    }

    [Fact]
    public void FlashBlinksInSoftwareOnType1()
    {
        // Type 1 has no flash of its own, so its flash flag stays False while the colour
        // alternates with off.
        server.Plug("1");
        server.Call(p => p.SetLightColor("green"));
        int before = server.Lines().Length;
        Assert.True(server.Call(p => p.SetFlashSpeed("medium")));
        // Waits for several blinks; field 4 of each printed line, split on spaces, is its "color="
        // part.
        Thread.Sleep(2500);
        var colors = server.Lines().Skip(before).Select(l => l.Split(' ')[4]).ToArray();
        Assert.Contains("color=off", colors);
        Assert.Contains("color=green", colors);
        Assert.Equal("False", server.State()["flash"]);

        Assert.True(server.Call(p => p.SetFlashSpeed("off")));
        // After "off" the blinking must have stopped with the colour restored, not left off.
        Thread.Sleep(1200);
        Assert.Equal("green", server.State()["color"]);
    }

    [Fact]
    public void BrightnessDimsType4Only()
    {
        server.Plug("4");
        Assert.True(server.Call(p => p.SetLightBrightness("dim")));
        Assert.Equal("True", server.State()["dim"]);
        Assert.True(server.Call(p => p.SetLightBrightness("full")));
        Assert.Equal("False", server.State()["dim"]);
        server.Plug("1");
        // Type 1 has no dim, so the command returns false.
        Assert.False(server.Call(p => p.SetLightBrightness("dim")));
    }

    [Fact]
    public void TonePlaysOnType4AndOffMutes()
    {
        server.Plug("4");
        // Starts from a muted, stopped tone; volume 50 is then expected as level 5.
        server.Call(p => p.SetTone("off"));
        server.Call(p => p.SetVolumeLevel("50"));
        // "crystal" must select tune 4, start play and unmute; "off" then stops play and mutes.
        Assert.True(server.Call(p => p.SetTone("crystal")));
        var state = server.State();
        Assert.Equal("4", state["tune"]);
        Assert.Equal("True", state["playing"]);
        Assert.Equal("5", state["volume"]);
        Assert.Equal("False", state["mute"]);
        Assert.True(server.Call(p => p.SetTone("off")));
        Assert.Equal("False", server.State()["playing"]);
        Assert.Equal("True", server.State()["mute"]);
        server.Plug("3");
        // Type 3 has flash but no music, so the tone command returns false.
        Assert.False(server.Call(p => p.SetTone("crystal")));
    }

    [Fact]
    public void RepeatIsSetOnlyByTrue()
    {
        server.Plug("4");
        Assert.True(server.Call(p => p.SetToneRepeat("true")));
        Assert.Equal("True", server.State()["repeat"]);
        // Only the text "true" sets repeat; another value, here "yes", clears it.
        Assert.True(server.Call(p => p.SetToneRepeat("yes")));
        Assert.Equal("False", server.State()["repeat"]);
    }

    [Fact]
    public void VolumeMapsPercentToLevel()
    {
        server.Plug("4");
        // The expected levels are 7 for 75 percent and 2 for 60 percent.
        Assert.True(server.Call(p => p.SetVolumeLevel("75")));
        Assert.Equal("7", server.State()["volume"]);
        Assert.True(server.Call(p => p.SetVolumeLevel("60")));
        Assert.Equal("2", server.State()["volume"]);
    }
}
