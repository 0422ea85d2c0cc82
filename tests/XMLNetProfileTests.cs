/*
 * Exercises XMLNetProfile on its own in a temp folder: entries round-trip through Save and Load,
 * Load fails in two ways, backups fill numbered slots, and the Gcode folders get made.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class XMLNetProfileTests : TempFolder
{
    [Fact]
    public void EntriesReadBackAfterSaveAndLoad()
    {
        XMLNetProfile profile = new XMLNetProfile("profile.xml", "mach_plugin", true);
        // A second instance, so the reads below come from the saved file rather than from the
        // writer's memory.
        XMLNetProfile read = new XMLNetProfile("profile.xml", "mach_plugin", true);

        profile.WriteBool("Axis/Home", true);
        profile.WriteInt("Axis/X", -42);
        profile.WriteDouble("Axis/Y", 1.25);
        profile.WriteString("File", "part.tap");
        profile.WriteString("Lower", "true");
        Assert.True(profile.Save());

        Assert.True(read.Load());
        Assert.True(read.ReadBool("Axis/Home"));
        Assert.Equal(-42, read.ReadInt("Axis/X"));
        Assert.Equal(1.25, read.ReadDouble("Axis/Y"));
        Assert.Equal("part.tap", read.ReadString("File"));
        Assert.False(read.ReadBool("Lower", true));
        // Neither entry exists in the file, so each read returns the default it was given.
        Assert.Equal(7, read.ReadInt("Axis/Z", 7));
        Assert.Equal("none", read.ReadString("Missing/Entry", "none"));
    }

    [Fact]
    public void LoadWarnsOnMalformedFileAndThrowsOnMissingFile()
    {
        XMLNetProfile profile;
        Timer timer;

        // The elements are never closed, so the file can't be parsed; Load returns false and shows
        // a box, which the timer closes.
        File.WriteAllText("profile.xml", "<profile><mach_plugin>");
        profile = new XMLNetProfile("profile.xml", "mach_plugin", true);
        timer = CloseForms();
        Assert.False(profile.Load());
        timer.Stop();

        profile = new XMLNetProfile("missing.xml", "mach_plugin", true);
        // A missing file is not reported as a false result; the test expects the exception to
        // escape Load.
        Assert.Throws<FileNotFoundException>(() => profile.Load());
    }

    [Fact]
    public void BackupCopiesTheProfileIntoTheNextSlotAndMovesOldBackups()
    {
        XMLNetProfile profile;
        int i;

        Directory.CreateDirectory("C:\\Mach3\\i4s");
        // Slots 1 through 12 are taken, so the backup is expected in slot 13.
        for (i = 1; i <= 12; i++)
            File.WriteAllText(Path.Combine("C:\\Mach3\\i4s", i + ".bkp"), "");
        Directory.CreateDirectory("C:\\Mach3\\xmlbackups");
        File.WriteAllText("profile.xml", "<profile><mach_plugin><X>1</X></mach_plugin></profile>");
        profile = new XMLNetProfile("profile.xml", "mach_plugin", true);
        profile.Load();
        profile.WriteInt("X", 2);

        Assert.True(profile.Backup());
        // The slot holds the file as it was on disk, while the profile file afterwards has the
        // changed entry, so Backup copies first and then saves.
        Assert.Contains("<X>1</X>", File.ReadAllText("C:\\Mach3\\i4s\\13.bkp"));
        Assert.Contains("<X>2</X>", File.ReadAllText("profile.xml"));
        Assert.True(Directory.Exists("C:\\Mach3\\xmlbackups_NA"));
        Assert.False(Directory.Exists("C:\\Mach3\\xmlbackups"));

        Directory.CreateDirectory("C:\\Mach3\\xmlbackups");
        // Run again with both folders present, the end state must be the same.
        profile.Backup();
        Assert.True(Directory.Exists("C:\\Mach3\\xmlbackups_NA"));
        Assert.False(Directory.Exists("C:\\Mach3\\xmlbackups"));
    }

    [Fact]
    public void BackupFromFortyEntriesOverwritesTheOldest()
    {
        string oldest;
        int i;

        Directory.CreateDirectory("C:\\Mach3\\i4s");
        // With 40 slots filled, no new number is used; the backup replaces the entry with the
        // earliest write time.
        for (i = 1; i <= 40; i++)
            File.WriteAllText(Path.Combine("C:\\Mach3\\i4s", i + ".bkp"), "");
        // The search starts from the first listed entry, so the oldest is one listed after it.
        oldest = new DirectoryInfo("C:\\Mach3\\i4s").GetFileSystemInfos()[39].Name;
        File.WriteAllText("C:\\Mach3\\i4s\\" + oldest, "older backup");
        File.SetLastWriteTime(Path.Combine("C:\\Mach3\\i4s", oldest), new DateTime(2000, 1, 1));
        File.WriteAllText("profile.xml", "<profile />");

        new XMLNetProfile("profile.xml", "mach_plugin", true).Backup();
        Assert.Equal("<profile />", File.ReadAllText("C:\\Mach3\\i4s\\" + oldest));
    }

    [Fact]
    public void CreateGcodeFolderMakesTheGcodeAndDataFolders()
    {
        // No profile file exists here, since making the folders needs no Load.
        new XMLNetProfile("profile.xml", "mach_plugin", true).CreateGcodeFolder();
        Assert.True(Directory.Exists("C:\\Mach3\\Plugins\\Gcode"));
        Assert.True(Directory.Exists("C:\\Mach3\\Plugins\\Gcode\\DATA"));
    }
}
