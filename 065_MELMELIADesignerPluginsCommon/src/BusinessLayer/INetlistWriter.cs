/*
 * Writes an NCBoard as a netlist file at a path within an IO context.
 */
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface INetlistWriter {
        void WriteNetlist(IIoContext ioContext, string netlistPath, NCBoard ncBoard);
    }
}
