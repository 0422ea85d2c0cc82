using System.Windows.Forms;
namespace mach_plugin
{
    /// <summary>
    /// The plug-in's dialog, which PlugInControl.Config opens. No line calls a member of it, so it
    /// adds none to Form.
    /// </summary>
    public class PlugInControlDialog : Form
    {
    }
}
