using System;
using System.IO;

/// <summary>
/// Helpers shared by the plug-in's classes.
/// </summary>
public class Module1
{
    /// <summary>
    /// Shaped like the Windows CopyFile call: a nonzero failIfExists fails when newFileName exists,
    /// 0 overwrites it. Returns nonzero when the file was copied and 0 when the copy failed; it
    /// throws nothing.
    /// </summary>
    public static int CopyFile(string existingFileName, string newFileName, int failIfExists)
    {
        int s;

        s = 1;
        try
        {
            File.Copy(existingFileName, newFileName, failIfExists == 0);
        }
        catch (Exception)
        {
            s = 0;
        }
        return s;
    }
}
