using System;
using ModuleSupport;
namespace mach_plugin
{
    /// <summary>
    /// The controller that the host calls. InitControl fills MG's slots and reads the profile; when
    /// the host exits or the plug-in's domain unloads, a profile that was read is backed up and
    /// written back.
    /// </summary>
    public class PlugInControl
    {
        private static XMLNetProfile profile;

        /// <summary>
        /// Only a profile that Load read registers the stop handler, so one that could not be read
        /// is never written over.
        /// </summary>
        public static void InitControl(string profileFileSpec)
        {
            MG.Config = new Step2MachConfig();
            MG.Config1 = new Step2MachConfig();
            profile = new XMLNetProfile(profileFileSpec, "mach_plugin", true);
            profile.CreateGcodeFolder();
            if (profile.Load())
            {
                ModuleUninitializer._ModuleUninitializer.AddHandler(new EventHandler(StopPlugin));
            }
        }

        public static void Config()
        {
            MG.pluginControlDialog = new PlugInControlDialog();
            MG.pluginControlDialog.ShowDialog();
        }

        private static void StopPlugin(object source, EventArgs arguments)
        {
            profile.Backup();
        }
    }
}
