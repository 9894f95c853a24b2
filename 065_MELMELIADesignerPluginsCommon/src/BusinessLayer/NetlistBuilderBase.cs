using System;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using System.Linq;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// Builds the netlist from the designer board and can also write it to disk.
    /// </summary>
    public abstract class NetlistBuilderBase : NetListParserBase, INetlistBuilder
    {
        private readonly INetlistWriter m_netlistWriter;
        /// <summary>
        /// Progress interval; the dialog is expected to update now and then while building.
        /// </summary>
        protected const int UpdateRate = 100; // Design Explorer developers want dialog to periodically update with info
        protected IProgress<Progress> m_progress;

        public abstract string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool generateNetlist);
        public abstract void GenerateDesignerBoard(IProgress<Progress> progress);

        public override bool IsBomCapable { get => true; }

        public IDesignerBoard DesignerBoard { get; protected set; }

        protected NetlistBuilderBase(INetlistWriter netlistWriter)
        {
            m_netlistWriter = netlistWriter;
        }

        /// <summary>
        /// Order matters: the designer board must exist before Parse, because BuildNCCircuit reads
        /// it. When updateBoard is false, DesignerBoard must already be set.
        /// </summary>
        protected string BuildCore(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool generateNetlist)
        {
            m_progress = progress;

            if (updateBoard)
                GenerateDesignerBoard(m_progress);

            // The temporary circuit's board is parsed into, and the result is checked against the
            // designer board before anything is written.
            var circuit = new NCCircuit();
            var newBoard = circuit.AddNewBoard("temp");

            // No file is read, so the path is null; the board comes from DesignerBoard.
            Parse(ioContext, null, newBoard);
            if (!DesignerBoard.CheckNetlistConsistency(Board, m_progress, out var errors))
                throw new ParseException("Failed to build netlist correctly:\n" + errors.StringJoin("\n"));

            if (generateNetlist)
                return WriteNetlist(ioContext);

            // An empty string means no netlist file was written.
            return "";
        }

        public override void Parse(IIoContext ioContext, string path, NCBoard board)
        {
            base.Parse(ioContext, path, board);
            BuildNCCircuit();
        }

        protected virtual void BuildNCCircuit()
        {
            int i = 0;
            int iMax = DesignerBoard.Components.Count();

            // Build Components
            // Must build Components before Nets because Nets will search the Board for Components rather than
            // search the Circuit for Pins (building all Pins before building Components would be an expensive
            // search, so instead we use this 2-step solution).
            foreach (var component in DesignerBoard.Components)
            {
                ReportProgress("Building components...", i++, iMax);
                // GetComponent is called for its side effect of adding the component to Board;
                // null description and value become empty strings.
                var netListComponent = GetComponent(component.Reference, component.Description ?? "", component.Value ?? "");
            }

            ReportProgress("Building components...", 1, 1); // Apparently this can take a while, and if a board has no Components, it would never reach 100% otherwise

            if (BomData.Any())
                Board.SetBomData(BomData.GetBomDetailsWithRef());

            int j = 0;
            int jMax = DesignerBoard.Nets.Count();

            // Build Nets
            foreach (var designerNet in DesignerBoard.Nets)
            {
                ReportProgress("Building netlist...", j++, jMax);
                var netListNet = GetNet(designerNet.Name);

                foreach (var pin in designerNet.Pins)
                {
                    // Pins whose component reference is not on the board are skipped silently.
                    var netListComponent = Board.GetComponent(pin.ComponentReference);
                    if (netListComponent != null)
                        CreatePin(netListNet, netListComponent, pin.Number);
                }
            }

            ReportProgress("Building netlist...", 1, 1); // Apparently this can take a while, and if a board has no Nets, it would never reach 100% otherwise
        }

        private string WriteNetlist(IIoContext ioContext)
        {
            // Example: a board named "Main" is written to "Main.net", resolved against the IO
            // context.
            var netlistName = DesignerBoard.Name + ".net";
            var netlistPath = ioContext.GetFullPath(netlistName);

            m_netlistWriter.WriteNetlist(ioContext, netlistPath, Board);
            return netlistPath;
        }

        protected void ReportProgress(string processDescription, int numberComplete, int totalNumber)
        {
            Progress.ReportProgress(m_progress, processDescription, numberComplete, totalNumber);
        }
    }
}
