using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example's scenes with prefs and ad server files in a folder of the test's own, and
/// keeps what they print.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "prefs.txt"));
        Environment.SetEnvironmentVariable("WWW_FOLDER", folder);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    /// <summary>Loads level 0 (menu), 1 (gamePlay) or 2 (achievements), then runs the commands.</summary>
    protected void play(int level, params string[] commands)
    {
        Program.load(level);
        run(commands);
    }

    protected void run(params string[] commands)
    {
        foreach (string command in commands)
            Program.run(command);
    }

    /// <summary>The first thing the last frame drew with that text or style.</summary>
    protected Drawn drawn(string textOrStyle)
    {
        return Host.drawn.Find(d => d.text == textOrStyle || d.style != null && d.style.name == textOrStyle);
    }

    protected void click(Drawn d)
    {
        run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", d.rect.x + d.rect.width - 5, d.rect.y + d.rect.height - 5), "wait 0.05");
    }
}
