/*
 * Declares a plain settings record of public fields and a static holder through which the plugin
 * shares one dialog reference and two settings instances.
 */
using System;
namespace mach_plugin
{
    public class Step2MachConfig
    {
        /// <summary>
        /// The constructor assigns nothing, so the arrays stay null and the other fields keep their
        /// default values until they are set.
        /// </summary>
        public Step2MachConfig() { }
        public string dev_ip_address;
        public bool debug_mode;
        public bool ResetMcCoord;
        public bool AutoSaveDro;

        public bool MpgAlwaysOn;
        public bool AlwaysSave;
        public bool SpinIsFreq;
        public bool THCmode;
        public bool TRNmode;
        public UInt16 VelDiv;
        public UInt16  SavePeriod;
        public UInt32 THCval;
        public bool [] Home_PhaseZ;
        public bool [] Home_PhaseZ_Dir;
        public double[] Retro;
        public int XDro;
        public int YDro;
        public int ZDro;
        public int ADro;
        public int BDro;
        public int CDro;
        
        public bool firstLoaded;
        public uint LineNumber;
        public int bufferSize;
        public string GcodeFile;
        public bool RemoteEnable;
        public bool KeyMonitor;
        public double Pul_Rev;
        public double AT_dst;
        public double AT_Hi;
        public double AT_F1;
        public double AT_F2;
        public bool TubeEnable;
        public double[] ToolOffset;
        public bool DualZ_EN;
    }

    public class MG
    {
        /// <summary>
        /// These static fields are shared across the process and stay null until some code assigns
        /// them.
        /// </summary>
        public static PlugInControlDialog pluginControlDialog;
        public static Step2MachConfig Config;
        public static Step2MachConfig Config1;
    }
}
