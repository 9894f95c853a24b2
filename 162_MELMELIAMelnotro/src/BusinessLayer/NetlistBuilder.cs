using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EDP;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.NetClasses;
using MELMELIA.NetList;
using MELMELIA.NetList.Importers;

namespace MELMELIA.Melnotro.BusinessLayer
{
    using GenerateNetlistProgress = MELMELIA.DesignerPlugins.Common.BusinessLayer.Progress;
    using RT_Workspace;
    using MELMELIA.IO;
    /// <summary>
    /// One instance per application lifetime scope, so MelnotroBoard and the stored progress sink
    /// carry over from one call to the next.
    /// </summary>
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.Application)]
    internal class NetlistBuilder : NetListParserBase, INetlistBuilder
    {
        /// <summary>
        /// Milliseconds between timer-driven progress reports while components and nets are
        /// enumerated.
        /// </summary>
        private const int m_updateRate = 100;

        private IProject m_project;
        private IProgress<GenerateNetlistProgress> m_progress;

        /// <summary>
        /// Set only by GenerateMelnotroBoard. Build and Parse read it, so it must already exist when
        /// Build is called with updateBoard false.
        /// </summary>
        public MelnotroBoard MelnotroBoard { get; private set; }

        public override string FormatDescription
        {
            get { return "MelnotroAPI"; }
        }

        public override bool IsBomCapable
        {
            get { return true; }
        }

        /// <summary>
        /// Stores the project and progress sink for the enumerators. Components are enumerated
        /// before nets, so their progress reports arrive first.
        /// </summary>
        public void GenerateMelnotroBoard(IProject project, IProgress<GenerateNetlistProgress> progress)
        {
            m_project = project;
            m_progress = progress;

            var projName = Path.GetFileNameWithoutExtension(m_project.DM_ProjectFileName());
            MelnotroBoard = new MelnotroBoard(projName, EnumerateComponents(), EnumerateNets());
        }

        /// <summary>
        /// Returns the full path of the written XML netlist. Throws when the project has no
        /// physical documents, or when the built board fails the check against MelnotroBoard.
        /// </summary>
        public string Build(IProject project, IIoContext ioContext, bool updateBoard, IProgress<GenerateNetlistProgress> progress)
        {
            m_progress = progress;

            if (project.DM_PhysicalDocumentCount() == 0)
            {
                throw new MelnotroException("No physical documents found. Please ensure the whole project is compiled before generating a netlist.");
            }

            if (updateBoard)
            {
                GenerateMelnotroBoard(project, m_progress);
            }

            var circuit = new NCCircuit();
            // This board name is internal only; the output file is named from MelnotroBoard.Name.
            var board = circuit.AddNewBoard("temp");

            // Build MELMELIA netlist data that is compatible with Melnotro netlist data
            Parse(ioContext, null, board);

            // Checked before any file is opened, so a mismatched board never creates or overwrites
            // the output file.
            if (!MelnotroBoard.CheckNetlistConsistency(board))
            {
                throw new ParseException("Failed to build Melnotro netlist correctly.");
            }

            var safeBoardName = MelnotroBoard.Name + ".net";
            var filenamePath = ioContext.GetFullPath(safeBoardName);

            // FileMode.Create replaces any existing file with the same name.
            using (Stream stream = ioContext.OpenStream(filenamePath, FileMode.Create, FileAccess.Write, true))
            using (var sw = new StreamWriter(stream))
            {
                var writer = new XmlNetListWriter();
                writer.Write(board, sw);
            }
            ReportProgress("Building netlist...", 1, 1);
            return filenamePath;
        }

        /// <summary>
        /// Components are registered first, with a null description or name becoming an empty
        /// string. Nets then attach each pin to a component looked up by its designator.
        /// </summary>
        public override void Parse(IIoContext ioContext, string ignore, NCBoard board)
        {
            base.Parse(ioContext, ignore, board);

            int i = 0;
            foreach (MelnotroComponent comp in MelnotroBoard.Components)
            {
                // Reports the fraction done before this item, so 4 components report 0, 0.25, 0.5
                // and 0.75, and the call after the loop reports 1.
                ReportProgress("Building components...", i++, MelnotroBoard.Components.Count());
                // The value takes priority, and the footprint is used only when there is no value.
                string name = comp.Value ?? comp.Footprint;
                GetComponent(comp.Reference, comp.Description ?? "", name ?? "");
            }
            ReportProgress("Building components...", 1, 1);

            int j = 0;
            foreach (PhysicalNet net in MelnotroBoard.Nets)
            {
                ReportProgress("Building netlist...", j++, MelnotroBoard.Nets.Count());
                NCNet ncNet = GetNet(net.Name);
                foreach (MelnotroPin pin in net.Pins)
                {
                    NCComponent ncComponent = GetComponent(pin.Component);
                    CreatePin(ncNet, ncComponent, pin.Number);
                }
            }
            ReportProgress("Building netlist...", 1, 1);
        }

        /// <summary>
        /// Progress runs in two halves. With 3 documents the total is 6, so collection ends at 3/6
        /// = 0.5. With 10 nets the total then becomes 20 and the count restarts at 10, so grouping
        /// continues from 0.5 towards 1.
        /// </summary>
        private List<PhysicalNet> EnumerateNets()
        {
            string description = "Enumerating nets...";
            int numberComplete = 0;
            int totalNumber = 2 * m_project.DM_PhysicalDocumentCount();

            // Fires every 100 ms on a thread-pool thread and reads the captured counters. It is
            // disposed in finally, so reports stop even when enumeration throws.
            var timer = new System.Threading.Timer(a => ReportProgress(description, numberComplete, totalNumber), null, m_updateRate, m_updateRate);

            try
            {
                // Get all nets for all documents
                var nets = new List<INet>();

                for (int docIndex = 0, docCount = m_project.DM_PhysicalDocumentCount(); docIndex < docCount; docIndex++)
                {
                    var doc = IProjectHelper.DM_PhysicalDocuments(m_project, docIndex);

                    for (int netIndex = 0; netIndex < doc.DM_NetCount(); netIndex++)
                    {
                        nets.Add(IDocumentHelper.DM_Nets(doc, netIndex));
                    }

                    numberComplete++;
                }

                // Group all Melnotro Nets by physical net name
                var physNets = new Dictionary<string, PhysicalNet>();
                totalNumber = 2 * nets.Count;
                numberComplete = nets.Count;

                foreach (var net in nets)
                {
                    var melnotroNet = new MelnotroNet(net);
                    // Nets with no physical net name are dropped.
                    if (melnotroNet.PhysicalNet == null)
                        continue;

                    PhysicalNet currentNet;
                    // Melnotro nets that share a physical net name merge into one PhysicalNet, which
                    // is keyed by that name.
                    if (!physNets.TryGetValue(melnotroNet.PhysicalNet, out currentNet))
                    {
                        currentNet = new PhysicalNet(melnotroNet.PhysicalNet);
                        physNets.Add(currentNet.Name, currentNet);
                    }
                    currentNet.AddMelnotroNet(melnotroNet);
                    numberComplete++;
                }

                ReportProgress(description, 1, 1);
                // Sorted with the default string comparer.
                return physNets.Values
                    .Where(n => n.Pins.Any())// Write nets that have at least one pin
                    .OrderBy(n => n.Name)
                    .ToList();
            }
            finally
            {
                timer.Dispose();
            }
        }

        /// <summary>
        /// Uses the same two-half progress scheme as EnumerateNets: documents first, then grouping.
        /// </summary>
        private List<MelnotroComponent> EnumerateComponents()
        {
            string description = "Enumerating components...";
            int numberComplete = 0;
            int totalNumber = 2 * m_project.DM_PhysicalDocumentCount();

            var timer = new System.Threading.Timer(a => ReportProgress(description, numberComplete, totalNumber), null, m_updateRate, m_updateRate);

            try
            {
                // Get all parts for all documents
                var parts = new List<IPart>();

                for (int docIndex = 0, docCount = m_project.DM_PhysicalDocumentCount(); docIndex < docCount; docIndex++)
                {
                    var doc = IProjectHelper.DM_PhysicalDocuments(m_project, docIndex);

                    for (int partIndex = 0; partIndex < doc.DM_PartCount(); partIndex++)
                    {
                        parts.Add(IDocumentHelper.DM_Parts(doc, partIndex));
                    }

                    numberComplete++;
                }

                // Group all Melnotro parts by reference id
                var components = new Dictionary<string, MelnotroComponent>();
                totalNumber = 2 * parts.Count;
                numberComplete = parts.Count;

                foreach (var part in parts)
                {
                    MelnotroComponent currentComponent;
                    // Parts with the same physical designator merge into one MelnotroComponent. The
                    // first part creates it, and later parts are added to it.
                    if (!components.TryGetValue(part.DM_PhysicalDesignator(), out currentComponent))
                    {
                        components.Add(part.DM_PhysicalDesignator(), new MelnotroComponent(part));
                    }
                    else
                    {
                        currentComponent.AddPart(part);
                    }
                    numberComplete++;
                }

                ReportProgress(description, 1, 1);
                return components.Values
                    .OrderBy(c => c.Reference)
                    .ToList();
            }
            finally
            {
                timer.Dispose();
            }
        }

        private void ReportProgress(string processDescription, int numberComplete, int totalNumber)
        {
            // No progress object to report to, or there are no items being processed
            // so exit quickly
            if (m_progress == null || totalNumber == 0)
                return;

            // The decimal cast avoids integer division. The result is a fraction from 0 to 1, not
            // a percentage: 3 of 4 gives 0.75. The zero check above also prevents dividing by
            // zero.
            decimal percent = (decimal)numberComplete / totalNumber;
            m_progress.Report(new GenerateNetlistProgress(processDescription, percent));
        }
    }
}
