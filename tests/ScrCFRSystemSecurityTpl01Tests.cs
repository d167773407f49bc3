/*
 * These tests drive the screen class through the viewer's script API, checking five things:
 * binding to the document, the current-user label text, screen tag lookup, adding and removing
 * handlers, and launching the service client on startup. Call reaches the screen's non-public
 * members by reflection. Each test gets a new screen instance, but the tag store in
 * ViewerTagManager is static and shared by every test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Graphics;
using Graphics.Objects.ScriptObjects;
using Kernel.AppClient;
using Kernel.Logic;
using Kernel.Tag;
using SmartView.CustomLogic;
using Xunit;

public class ScrCFRSystemSecurityTpl01Tests
{
    private readonly ScrCFRSystemSecurityTpl01 screen = new ScrCFRSystemSecurityTpl01();

    /// <summary>
    /// Tries a property with the given name first and returns its value, ignoring the arguments;
    /// only when no such property exists does it invoke a method of that name with the arguments.
    /// </summary>
    private object Call(string member, params object[] arguments)
    {
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        var property = typeof(ScrCFRSystemSecurityTpl01).GetProperty(member, flags);
        return property != null ? property.GetValue(screen) : typeof(ScrCFRSystemSecurityTpl01).GetMethod(member, flags).Invoke(screen, arguments);
    }

    [Fact]
    public void OpeningTheScreenBindsTheWindowAndNamedObjects()
    {
        var window = new GWindow();
        var objects = new Dictionary<string, object> { ["Label4"] = new Label(), ["Image1"] = new Bitmap() };
        for (int i = 1; i <= 6; i++)
        {
            objects["Button" + i] = new Button();
        }

        screen.Document = new GDocumentWrapper(window, objects);

        // Each dictionary key must match the name of a screen property, and that property must
        // return the very instance stored under the key.
        Assert.Same(window, Call("Window"));
        foreach (var named in objects)
        {
            Assert.Same(named.Value, Call(named.Key));
        }
    }

    [Fact]
    public void LabelShowsTheCurrentUser()
    {
        // The string becomes a ScriptVar through its implicit conversion; the label text is built
        // from this tag.
        ViewerTagManager.GetTagProperty("CURRENTUSER;0", true).ValueScript = "alice";

        var text = screen.Func____9af3048b_74df_4193_bfa2_5a69b8b0c96b(screen.GetTags9af3048b_74df_4193_bfa2_5a69b8b0c96b());

        Assert.Equal("Current user: alice", text.ToString());
    }

    [Fact]
    public void ScreenTagValueIsNullAsTheScreenHoldsNoScreenTags()
    {
        Assert.Null(screen.getScreenTagValue("#Tag.Value"));
    }

    [Fact]
    public void ScreenTagHandlersAreAddedOnceAndRemoved()
    {
        int changing = 0, changed = 0;
        ScreenTagChangingHandler onChanging = tag => changing++;
        ScreenTagChangedHandler onChanged = tag => changed++;
        // Each handler is registered twice and each event is fired once. A count of 1 shows that a
        // repeated registration adds nothing.
        screen.RegisterOnScreenTagChanging(onChanging);
        screen.RegisterOnScreenTagChanging(onChanging);
        screen.RegisterOnScreenTagChanged(onChanged);
        screen.RegisterOnScreenTagChanged(onChanged);

        Call("OnScreenTagChanging", "Tag");
        Call("OnScreenTagChanged", "Tag");
        Assert.Equal((1, 1), (changing, changed));

        // After unregistering, the counts stay at 1, so no copy of either handler remains.
        screen.UnregisterOnScreenTagChanging(onChanging);
        screen.UnregisterOnScreenTagChanged(onChanged);
        Call("OnScreenTagChanging", "Tag");
        Call("OnScreenTagChanged", "Tag");
        Assert.Equal((1, 1), (changing, changed));
    }

    [Fact]
    public void StartupStartsTheServiceClient()
    {
        // Puts a shell script named ServiceClient first on PATH so that Process.Start finds it.
        // The script writes its first argument, plus echo's newline, to a file named command next
        // to itself.
        var folder = Directory.CreateTempSubdirectory().FullName;
        var script = Path.Combine(folder, "ServiceClient");
        File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \"$(dirname \"$0\")/command\"\n");
        File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        var path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", folder + Path.PathSeparator + path);
        try
        {
            ((IDocumentLogic)screen).Startup(null);
        }
        finally
        {
            // PATH is restored even if Startup throws, so later tests see the original search
            // path.
            Environment.SetEnvironmentVariable("PATH", path);
        }

        var command = Path.Combine(folder, "command");
        var clock = Stopwatch.StartNew();
        // Process.Start does not wait, so this polls every 50 ms for up to 10 s. It checks the
        // content and not just that the file exists, because the file can exist before echo has
        // finished writing.
        while (!(File.Exists(command) && File.ReadAllText(command) == "Startup\n") && clock.Elapsed < TimeSpan.FromSeconds(10))
        {
            System.Threading.Thread.Sleep(50);
        }
        Assert.Equal("Startup\n", File.ReadAllText(command));
        Directory.Delete(folder, true);
    }
}
