using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BlyncCommandServer;
using Xunit;

/// <summary>
/// One Configure for the whole run, started as Program.Main starts it, on a UI thread of its own;
/// the light's state is read from the lines that the stand-in prints.
/// </summary>
public class ServerFixture
{
    public Configure Form;
    public Dictionary<string, string> StartState;
    public bool StartVisible;
    readonly StringWriter output = new StringWriter();
    string devices = "4";

    public ServerFixture()
    {
        Environment.SetEnvironmentVariable("BLYNCLIGHT_DEVICES", devices);
        Console.SetOut(TextWriter.Synchronized(output));
        ManualResetEvent loaded = new ManualResetEvent(false);
        Thread ui = new Thread(() =>
        {
            Form = new Configure();
            Form.Load += (s, e) => loaded.Set();
            Application.Run(Form);
        });
        ui.SetApartmentState(ApartmentState.STA);
        ui.IsBackground = true;
        ui.Start();
        Assert.True(loaded.WaitOne(30000));
        StartState = State();
        StartVisible = Ui(() => Form.Visible);
    }

    public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }

    public bool Call(Func<BlyncCommandPipeInterface, bool> command)
    {
        return Ui(() => command(new BlyncCommandPipeInterface()));
    }

    public string[] Lines()
    {
        return output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.StartsWith("light ")).ToArray();
    }

    /// <summary>The last printed state of light 0: its type and each field.</summary>
    public Dictionary<string, string> State()
    {
        string line = Lines().Last(l => l.StartsWith("light 0 "));
        Dictionary<string, string> state = line.Split(' ').Where(p => p.Contains("=")).ToDictionary(p => p.Split('=')[0], p => p.Split('=')[1].Trim());
        state["type"] = line.Split(' ')[3].TrimEnd(':');
        return state;
    }

    public void DeviceChange(int change)
    {
        MethodInfo wndProc = typeof(BlyncHotPlug).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
        Ui(() => wndProc.Invoke(Configure.formBlyncHotPlug, new object[] { Message.Create(Configure.formBlyncHotPlug.Handle, 0x0219, (IntPtr)change, IntPtr.Zero) }));
    }

    /// <summary>Unplugs every light, then plugs in the ones listed, through the hot plug window.</summary>
    public void Plug(string list)
    {
        if (list == devices)
            return;
        Environment.SetEnvironmentVariable("BLYNCLIGHT_DEVICES", "");
        DeviceChange(0x8004);
        Environment.SetEnvironmentVariable("BLYNCLIGHT_DEVICES", devices = list);
        DeviceChange(0x8000);
    }
}

[CollectionDefinition("server")]
public class ServerCollection : ICollectionFixture<ServerFixture> { }
