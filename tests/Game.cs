using System;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game through the start program, on a fresh save folder unless one is given.</summary>
static class Game
{
    public const string Menu = "key Space\nkey Space\nwait 2\n";                                   // both splashes skipped, the loader brings up the menu
    public const string Map = Menu + "click GUI_Profiler.Create\nclick GUI_MainMenu.Play\nwait 2\n"; // the default name taken, then the map
    /// <summary>From a Griddle level to the map through its pause menu.</summary>
    public const string ToMap = "click Griddle_Button_Menu.ShowMenu True\nclick Griddle_Button_Menu.ShowToMapWindow True\nclick Griddle_Button_Menu.ToMap\n";

    public static string Src => Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../src"));

    public static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "nonogram-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>A data folder whose ../Resources copy names the platform, with Cheats.txt beside it when asked.</summary>
    public static string Data(string platform = "windows_solrozo_premium", bool cheats = false)
    {
        string root = NewFolder();
        foreach (string file in Directory.GetFiles(Path.Combine(Src, "Resources"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(root, "Resources", Path.GetRelativePath(Path.Combine(Src, "Resources"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to);
        }
        File.WriteAllText(Path.Combine(root, "Resources", "Game.xml"), "<Game platform=\"" + platform + "\" language=\"en\" />");
        if (cheats) File.WriteAllText(Path.Combine(root, "Cheats.txt"), "");
        Directory.CreateDirectory(Path.Combine(root, "Data"));
        return Path.Combine(root, "Data");
    }

    /// <summary>Starts the game and runs the commands; returns what it printed.</summary>
    public static string Play(string script, string save = null, string data = null, string board = "griddle")
    {
        // The earlier game ends as a quitting one does: Engine.Start only drops its objects, and their static gates would live on.
        foreach (GameObject g in Engine.Live) if (g.transform.parent == null) UnityEngine.Object.DestroyImmediate(g);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", save ?? NewFolder());
        Program.Boot(data, board);
        return More(script);
    }

    /// <summary>Runs more commands in the game already started; returns what it printed.</summary>
    public static string More(string script)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in script.Split('\n'))
            {
                if (Engine.HasQuit) break;
                Program.Command(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The save folder the game writes to.</summary>
    public static string SaveFolder =>
        (string)typeof(ProfilerData).GetProperty("path", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
}
