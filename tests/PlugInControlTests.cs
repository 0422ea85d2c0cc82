/*
 * Checks what unloading the plug-in's domain does: a readable profile gets backed up, a malformed
 * one keeps its text and gets no backup, and handlers added through ModuleUninitializer run newest
 * first.
 */
using System;
using System.IO;
using System.Windows.Forms;
using mach_plugin;
using ModuleSupport;
using Xunit;

/// <summary>
/// Each test runs the plug-in in a child domain, as the host loads it, and unloads that domain.
/// </summary>
public class PlugInControlTests : TempFolder
{
    [Fact]
    public void StartOpensTheDialogAndUnloadBacksUpTheProfile()
    {
        File.WriteAllText("profile.xml", "<profile/>");
        RunAndUnload(Start);
        Assert.Equal("<profile/>", File.ReadAllText("C:\\Mach3\\i4s\\1.bkp"));
        Assert.True(Directory.Exists("C:\\Mach3\\Plugins\\Gcode\\DATA"));
    }

    [Fact]
    public void MalformedProfileIsNeitherBackedUpNorWrittenOver()
    {
        File.WriteAllText("profile.xml", "<profile>");
        RunAndUnload(Start);
        // Load failed, so InitControl added no stop handler, and the unload neither backed up nor
        // rewrote the file.
        Assert.Equal("<profile>", File.ReadAllText("profile.xml"));
        Assert.False(File.Exists("C:\\Mach3\\i4s\\1.bkp"));
    }

    [Fact]
    public void HandlersRunLastAddedFirstWhenTheDomainUnloads()
    {
        RunAndUnload(AddHandlers);
        // The first handler added writes "1" and the second writes "2", so "21" means the newest
        // ran first.
        Assert.Equal("21", File.ReadAllText("order.txt"));
    }

    private static void RunAndUnload(CrossAppDomainDelegate callback)
    {
        // Environment.CurrentDirectory is shared by the whole process, so the child domain's
        // relative paths also land in the test's temp folder.
        AppDomain domain = AppDomain.CreateDomain("plug-in", null, AppDomain.CurrentDomain.SetupInformation);
        domain.DoCallBack(callback);
        AppDomain.Unload(domain);
    }

    private static void Start()
    {
        // Started before InitControl so that it also closes any warning box a failed Load shows,
        // and then the dialog that Config holds open.
        Timer timer = CloseForms();

        PlugInControl.InitControl("profile.xml");
        PlugInControl.Config();
        timer.Stop();
        Assert.NotNull(MG.Config);
        Assert.NotNull(MG.Config1);
        Assert.NotNull(MG.pluginControlDialog);
    }

    private static void AddHandlers()
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(delegate { File.AppendAllText("order.txt", "1"); });
        ModuleUninitializer._ModuleUninitializer.AddHandler(delegate { File.AppendAllText("order.txt", "2"); });
    }
}
