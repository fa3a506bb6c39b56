using System;
using System.IO;
using GameHost;

// Each test: its own save folder, the printed lines kept, a clean engine and game.
public abstract class GameTestBase : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "genum-test-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter m_out = new StringWriter();

    protected GameTestBase()
    {
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("GENUM_SAVE_DIR", SaveDir);
        Host.Out = m_out;
        // Drops the save data cached by the last test, so a save written before Boot goes to this folder.
        Host.Reset();
    }

    // The main menu (or the quick-start scene); returns what it printed.
    protected string Boot(bool test = false)
    {
        int start = m_out.GetStringBuilder().Length;
        Host.Boot(test);
        return m_out.ToString().Substring(start);
    }

    protected string Run(params string[] commands)
    {
        int start = m_out.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Run(command);
        return m_out.ToString().Substring(start);
    }

    public void Dispose()
    {
        Host.Reset();
        Host.Out = Console.Out;
        Directory.Delete(SaveDir, true);
    }
}
