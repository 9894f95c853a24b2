using System;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    /// <summary>
    /// Reads the active Capture design (through the Tcl side) into the designer board the netlist is built
    /// from, and keeps the design file's time of that read.
    /// </summary>
    public interface IOrcadCaptureImporter : INetlistBuilder
    {
        DateTime ExpectedDesignModifiedTime { get; }

        bool ImportProject(string fullProjectPath, IProgress<Progress> progress, bool combineComponentsAndNets);
    }
}
