/*
 * Produces the designer board and a netlist. ProjectControllerBase calls GenerateDesignerBoard to
 * refresh DesignerBoard, and calls Build to get the netlist path it loads into a new board.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer {
    public interface INetlistBuilder {
        IDesignerBoard DesignerBoard { get; }

        void GenerateDesignerBoard(System.IProgress<Progress> progress);
        string Build(IIoContext ioContext, System.IProgress<Progress> progress, bool updateBoard, bool generateNetlist);
    }
}
