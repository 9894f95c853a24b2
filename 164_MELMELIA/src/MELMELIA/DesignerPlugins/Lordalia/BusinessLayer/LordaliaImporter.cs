using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Autofac;
using Lordalia.DE;
using Lordalia.DB;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    [Lifetime(Lifetime.InstancePerScope, LifetimeScope.Plugin)]
    internal class LordaliaImporter : NetlistBuilderBase
    {
        private readonly IZDG_DEApplication m_zdgApp;
        public override string FormatDescription => "LordaliaDesignGatewayAPI";

        private readonly Dictionary<string, PhysicalNet> m_physicalNets = new Dictionary<string, PhysicalNet>();
        private readonly Dictionary<string, string> m_blockNetRenames = new Dictionary<string, string>();


        public LordaliaImporter(IZDG_DEApplication zdgApp, INetlistWriter netlistWriter)
            : base(netlistWriter)
        {
            m_zdgApp = zdgApp;
        }


        /// <summary>
        /// Rebuilds the board from the open design. Both dictionaries are cleared first so a second
        /// run on this instance starts with no nets or renames from an earlier run.
        /// </summary>
        public override void GenerateDesignerBoard(IProgress<Progress> progress)
        {
            m_progress = progress;

            m_physicalNets.Clear();
            m_blockNetRenames.Clear();

            // Captured before enumeration, because opening instance sheets changes the active
            // editor.
            var initialActiveEditor = m_zdgApp.Window.ActiveEditor;
            var designName = m_zdgApp.Design.Name;

            // Block nodes are gathered once and shared by both passes, so components and nets
            // visit the same instance sheets in the same order.
            var circuitBlocks = EnumerateCircuitBlocks();
            DesignerBoard = new LordaliaBoard(designName, EnumerateComponents(circuitBlocks), EnumerateNets(circuitBlocks));

            initialActiveEditor?.Activate(); // Bring the window that was active when this method was called back to the front.
        }


        public override string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool inputCurrentProject)
        {
            return BuildCore(ioContext, progress, updateBoard, true);
        }


        /// <summary>
        /// Collects every block node with an instance under every sheet of the top circuit, at any
        /// nesting depth, parents before children.
        /// </summary>
        private List<IZDG_SchBlockNode> EnumerateCircuitBlocks()
        {
            // The top circuit is looked up by name in the folder of the active top circuit path.
            var path = Path.Combine(Path.GetDirectoryName(m_zdgApp.Design.ActiveTopCircuitPath), m_zdgApp.Design.TopCirName);
            if (!(m_zdgApp.Design.get_Circuit(path, 1) is IZDG_SchCircuit circuit))
                throw new DesignerPluginException($"Cannot access the top level circuit ({path}) of the active design.");

            var result = new List<IZDG_SchBlockNode>();
            foreach (IZDG_SchSheetNode sheetNode in circuit.SheetNodes)
            {
                var blocks = GetBlockNodesRecursive(sheetNode.BlockNodes).Where(b => b.HasInstance); // Only consider block nodes that have an instance.
                result.AddRange(blocks);
            }
            return result;
        }

        /// <summary>
        /// Yields each block node, then, depth first, the blocks on each of its child sheets.
        /// </summary>
        private IEnumerable<IZDG_SchBlockNode> GetBlockNodesRecursive(IZDG_SchEnumObjects parentNodes)
        {
            foreach (IZDG_SchBlockNode parentNode in parentNodes)
            {
                yield return parentNode;
                foreach (IZDG_SchSheetNode childSheetNode in parentNode.SheetNodes)
                {
                    foreach (var childNode in GetBlockNodesRecursive(childSheetNode.BlockNodes))
                        yield return childNode;
                }
            }
        }

        /// <summary>
        /// Reads the top circuit sheets first, then each sheet of every block instance. The result
        /// is ordered by reference.
        /// </summary>
        private IEnumerable<LordaliaComponent> EnumerateComponents(IEnumerable<IZDG_SchBlockNode> circuitBlocks)
        {
            var circuitPath = m_zdgApp.Design.ActiveTopCircuitPath;
            var editors = m_zdgApp.Window[circuitPath]; // The editors of the sheets within the circuit at circuitPath.
            var result = new List<LordaliaComponent>();

            var circuitName = Path.GetFileNameWithoutExtension(circuitPath);
            var sheetCount = editors.Count;
            var sheetNumber = 0;
            var cmpCount = 1;
            var cmpNumber = 0;
            // The timer reports progress every 100 ms from a pool thread, reading the counters as
            // they change. Disposing it at the end of the block stops further reports.
            using (new Timer(_ => ReportProgress($"Enumerating {circuitName} components (sheet {sheetNumber} of {sheetCount})...", cmpNumber, cmpCount), null, 100, 100))
            {
                // For the top level circuit components, the objects are contained directly in the sheet editors,
                // which must be open in order to retrieve them.
                foreach (IZDG_DEShtEditor editor in editors)
                {
                    sheetNumber++;
                    // A closed or read-only editor is reopened so that its sheet objects can be
                    // read.
                    if (!editor.IsOpen || editor.ReadOnly)
                        editor.Open(1);
                    result.AddRange(EnumerateSheetComponents(editor, ref cmpCount, ref cmpNumber));
                }

                // For the child circuit components, the sheets of each block instance are opened
                // by hierarchical (instance) id and parent circuit path.
                foreach (var circuitBlock in circuitBlocks)
                {
                    circuitName = circuitBlock.Reference;
                    sheetCount = circuitBlock.SheetNodeCount;

                    // Instance sheet ids are numbered from 1, e.g. "sht1" to "sht3" for a block
                    // with three sheets.
                    for (sheetNumber = 1; sheetNumber <= sheetCount; sheetNumber++)
                    {
                        var sheetId = $"{circuitBlock.HierarchyIdString}/sht{sheetNumber}"; // Full id, including the 'sht' (sheet) prefix.
                        var cmd = $"( openinstance circuitpath:\"{circuitPath}\" objectid:\"{sheetId}\" )";
                        // Which sheet is read depends on this command making the opened instance
                        // sheet the active editor.
                        m_zdgApp.InterpretCmd(cmd);
                        result.AddRange(EnumerateSheetComponents(m_zdgApp.Window.ActiveEditor, ref cmpCount, ref cmpNumber)); // The opened instance sheet becomes the active editor.
                    }
                }

            }
            // Sorting by reference not strictly necessary but make it easier to validate and help with making the import code
            // more deterministic.
            return result.OrderBy(c => c.Reference);
        }

        /// <summary>
        /// Returns the sheet's components that have a reference and are not block instances. An
        /// editor that does not hold a schematic sheet yields nothing and leaves the counters
        /// unchanged.
        /// </summary>
        private IEnumerable<LordaliaComponent> EnumerateSheetComponents(IZDG_Editor editor, ref int cmpCount, ref int cmpNumber)
        {
            if (!(editor.Object is IZDG_SchSchemaSheet sheet))
                return Enumerable.Empty<LordaliaComponent>();

            var components = sheet.Components;
            // The counters are per sheet, so the progress shows the position within the current
            // sheet only.
            cmpCount = components.Count;
            cmpNumber = 0;

            var comps = new List<LordaliaComponent>();
            foreach (IZDG_SchComponent lordaliaCmp in components)
            {
                var isNotRefDesignated = string.IsNullOrEmpty(lordaliaCmp["reference"]);
                var isBlockInstance = lordaliaCmp.BlockType != 0; // Block instances are also "components" and are skipped.
                if (!isNotRefDesignated && !isBlockInstance)
                    comps.Add(new LordaliaComponent(lordaliaCmp));
                cmpNumber++;
            }
            return comps;
        }

        /// <summary>
        /// Merges the nets of every sheet into physical nets keyed by name. Top sheets come first
        /// so that their sheet symbol names are recorded before the block sheets are read.
        /// </summary>
        private IEnumerable<PhysicalNet> EnumerateNets(IEnumerable<IZDG_SchBlockNode> circuitBlocks)
        {
            var circuitPath = m_zdgApp.Design.ActiveTopCircuitPath;
            var editors = m_zdgApp.Window[circuitPath]; // The editors of the sheets within the circuit at circuitPath.

            var circuitName = Path.GetFileNameWithoutExtension(circuitPath);
            var sheetCount = editors.Count;
            var sheetNumber = 0;
            var netCount = 1;
            var netNumber = 0;
            using (new Timer(_ => ReportProgress($"Enumerating {circuitName} nets (sheet {sheetNumber} of {sheetCount})...", netNumber, netCount), null, 100, 100))
            {
                // For the top level circuit nets, the objects are contained directly in the sheet editors,
                // which must be open in order to retrieve them.
                foreach (IZDG_DEShtEditor editor in editors)
                {
                    sheetNumber++;
                    if (!editor.IsOpen || editor.ReadOnly)
                        editor.Open(1);
                    // Top level nets get no block prefix, so their names stay unqualified.
                    AddSheetNetsToDictionary(editor, "", ref netCount, ref netNumber);
                }

                // For the child circuit nets, the sheets of each block instance are opened
                // by hierarchical (instance) id and parent circuit path.
                foreach (var circuitBlock in circuitBlocks)
                {
                    circuitName = circuitBlock.Reference;
                    sheetCount = circuitBlock.SheetNodeCount;

                    for (sheetNumber = 1; sheetNumber <= sheetCount; sheetNumber++)
                    {
                        var sheetId = $"{circuitBlock.HierarchyIdString}/sht{sheetNumber}"; // Full id, including the 'sht' (sheet) prefix.
                        var cmd = $"( openinstance circuitpath:\"{circuitPath}\" objectid:\"{sheetId}\" )";
                        m_zdgApp.InterpretCmd(cmd);
                        // The block reference prefixes local net names, e.g. block "U5" and net
                        // "CLK" give "U5_CLK".
                        AddSheetNetsToDictionary(m_zdgApp.Window.ActiveEditor, circuitName, ref netCount, ref netNumber); // The opened instance sheet becomes the active editor.
                    }
                }
            }
            // Drop nets without pins and sort by name.
            return m_physicalNets.Values.Where(n => n.Pins.Any()).OrderBy(n => n.Name);
        }

        /// <summary>
        /// Unlabelled nets are skipped. Nets sharing a final name become base nets of one physical
        /// net.
        /// </summary>
        private void AddSheetNetsToDictionary(IZDG_Editor sheetEditor, string blockRef, ref int netCount, ref int netNumber)
        {
            if (!(sheetEditor.Object is IZDG_SchSchemaSheet sheet))
                return;

            var nets = sheet.Nets;
            netNumber = 0;
            netCount = nets.Count;
            foreach (IZDG_SchNet lordaliaNet in nets)
            {
                if (lordaliaNet == null || string.IsNullOrEmpty(lordaliaNet.NetLabel))
                    continue;

                var net = new LordaliaNet(lordaliaNet, blockRef);

                // Nets connected to sheet symbols take the name recorded for them from the block instance's pin,
                // and their own sheet symbol names are recorded for nets loaded later.
                net = CheckForBlockNetRenames(net);
                StoreBlockNetRenames(net);

                if (!m_physicalNets.TryGetValue(net.Name, out var pn))
                {
                    pn = new PhysicalNet(net.Name);
                    m_physicalNets.Add(pn.Name, pn);
                }
                pn.AddBaseNet(net);

                netNumber++;
            }
        }

        /// <summary>
        /// Renames the net if its name matches a sheet symbol net recorded from an earlier sheet.
        /// </summary>
        private LordaliaNet CheckForBlockNetRenames(LordaliaNet lordaliaNet)
        {
            if (m_blockNetRenames.TryGetValue(lordaliaNet.Name, out var rename))
                lordaliaNet.Rename(rename);
            return lordaliaNet;
        }

        /// <summary>
        /// Dictionary.Add throws if the same sheet symbol net name is recorded twice.
        /// </summary>
        private void StoreBlockNetRenames(LordaliaNet lordaliaNet)
        {
            // Store the net name for each connected sheet symbol net, for reference by subsequently loaded nets.
            foreach (var n in lordaliaNet.ConnectedSheetSymbolNets)
                m_blockNetRenames.Add(n, lordaliaNet.Name);
        }
    }
}
