using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// Every test works in the process's current folder, so none runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Makes a fresh temp folder the current folder for one test. Under Mono the code's
/// "C:\\Mach3\\..." paths are plain file names in it.
/// </summary>
public class TempFolder : IDisposable
{
    public TempFolder()
    {
        previous = Environment.CurrentDirectory;
        folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        Environment.CurrentDirectory = folder;
    }

    public void Dispose()
    {
        Environment.CurrentDirectory = previous;
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Closes every open form, a MessageBox among them, each time it ticks, while a modal call waits.
    /// </summary>
    public static Timer CloseForms()
    {
        Timer timer = new Timer();
        int i;

        timer.Interval = 200;
        timer.Tick += delegate
        {
            for (i = Application.OpenForms.Count - 1; i >= 0; i--)
                Application.OpenForms[i].Close();
        };
        timer.Start();
        return timer;
    }

    private string previous;
    private string folder;
}
