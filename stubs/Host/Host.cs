// Stands in for the host program, the Windows CNC control program that loads this plug-in: it
// starts the plug-in on the profile file named by its first argument and opens its dialog.
using mach_plugin;

class Host
{
    static void Main(string[] args)
    {
        PlugInControl.InitControl(args[0]);
        PlugInControl.Config();
    }
}
