/*
 * Checks the Configure form through the shared ServerFixture: the light state just after start,
 * clearing and restoring the light by removal and arrival messages, reopening About, and hiding
 * rather than disposing on close. One form and one output serve every test, so checks read the
 * latest printed light line or compare line counts taken before a command.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BlyncCommandServer;
using Xunit;

/// <summary>
/// Same collection as the pipe tests, so xUnit runs them one after another against the one form.
/// </summary>
[Collection("server")]
public class ConfigureTests
{
    readonly ServerFixture server;
    public ConfigureTests(ServerFixture server) { this.server = server; }

    [Fact]
    public void StartLeavesTheLightReset()
    {
        // Startup leaves the form hidden and the light printed reset: off, not flashing, not
        // dimmed, silent, muted.
        Assert.False(server.StartVisible);
        var state = server.StartState;
        Assert.Equal("4", state["type"]);
        Assert.Equal("off", state["color"]);
        Assert.Equal("False", state["flash"]);
        Assert.Equal("False", state["dim"]);
        Assert.Equal("False", state["playing"]);
        Assert.Equal("True", state["mute"]);
        Assert.Equal("False", state["repeat"]);
    }

    [Fact]
    public void HotPlugClearsAndSelectsTheLight()
    {
        server.Plug("4");
        System.Environment.SetEnvironmentVariable("BLYNCLIGHT_DEVICES", "");
        // With the list emptied, removal leaves no light, so a colour command prints nothing and
        // the count stays equal.
        server.DeviceChange(0x8004);
        int before = server.Lines().Length;
        server.Call(p => p.SetLightColor("green"));
        Assert.Equal(before, server.Lines().Length);

        System.Environment.SetEnvironmentVariable("BLYNCLIGHT_DEVICES", "4");
        // Arrival with type 4 listed again must make light 0 usable for the next colour.
        server.DeviceChange(0x8000);
        Assert.True(server.Call(p => p.SetLightColor("cyan")));
        Assert.Equal("cyan", server.State()["color"]);
    }

    [Fact]
    public void AboutOpensAgainAfterItWasClosed()
    {
        // The menu item is private, so it is read by reflection and clicked on the form's thread.
        var about = (ToolStripMenuItem)typeof(Configure).GetField("aboutToolStripMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server.Form);
        About first = server.Ui(() => { about.PerformClick(); return Application.OpenForms.OfType<About>().Single(); });
        Assert.True(first.Visible);
        Assert.Equal("About", first.Text);

        // Closing a modeless form disposes it, so the second click must build a new About.
        About second = server.Ui(() => { first.Close(); about.PerformClick(); return Application.OpenForms.OfType<About>().Single(); });
        Assert.True(first.IsDisposed);
        Assert.NotSame(first, second);
        Assert.True(second.Visible);
        server.Ui(() => { second.Close(); return 0; });
    }

    [Fact]
    public void UserCloseOnlyHidesTheForm()
    {
        // Close must only hide the form, leaving it undisposed and ready to show again.
        server.Ui(() => { server.Form.Show(); server.Form.Close(); return 0; });
        Assert.False(server.Form.IsDisposed);
        Assert.False(server.Ui(() => server.Form.Visible));
    }
}
