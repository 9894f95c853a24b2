/*
 * Builds the plugin's board model from a compiled project. SetProject must be called first,
 * because both GenerateDesignerBoard and Build read m_project. GenerateDesignerBoard gathers every
 * part and net from the project's physical documents. Parts are merged into components keyed by
 * physical designator, and nets into physical nets keyed by physical net name. The result is
 * wrapped in a MelnotroBoard. While the two enumerations run, a timer reports progress every 100
 * ms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melnotro.SDK;
using Melnotro.SDK.Interfaces;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer
{
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.Plugin)]
    class MelnotroNetlistBuilder : NetlistBuilderBase, IMelnotroNetlistBuilder
    {
        public override string FormatDescription => "MelnotroAPI";

        private EDP.IProject m_project;

        public MelnotroNetlistBuilder(INetlistWriter netlistWriter)
            : base(netlistWriter)
        {

        }

        public void SetProject(EDP.IProject project)
        {
            // Set before any build; nothing here checks for a null project.
            m_project = project;
        }

        public override void GenerateDesignerBoard(IProgress<Progress> progress)
        {
            // The progress sink is stored before the enumerations start reporting through
            // ReportProgress.
            m_progress = progress;
            string filename = Path.GetFileNameWithoutExtension(m_project.DM_ProjectFileName());
            // C# evaluates arguments left to right, so components are enumerated before nets.
            DesignerBoard = new MelnotroBoard(filename, EnumerateComponents(), EnumerateNets());
        }

        public override string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool flag)
        {
            // A project that has not been compiled has no physical documents. The check stops the
            // build with a message that says so.
            if (m_project.DM_PhysicalDocumentCount() == 0)
            {
                throw new DesignerPluginException("No physical documents found. Please ensure the whole project is compiled before generating a netlist.");
            }

            // Passes true as the last argument to BuildCore whatever value the caller gave.
            return BuildCore(ioContext, progress, updateBoard, true);
        }

        private List<PhysicalNet> EnumerateNets()
        {
            string description = "Enumerating nets...";
            int numberComplete = 0;
            // Phase one covers the first half of the progress range, one step per document. For
            // example, three documents report 0 to 3 of 6.
            int totalNumber = 2 * m_project.DM_PhysicalDocumentCount();

            // The timer callback runs on a thread-pool thread. It reads the captured counters as
            // they change, and it stops when the using block disposes the timer.
            using (var timer = new Timer((__) => ReportProgress(description, numberComplete, totalNumber), null, 100, 100))
            {
                var allNets = new List<EDP.INet>();
                for (int j = 0, c = m_project.DM_PhysicalDocumentCount(); j < c; j++)
                {
                    EDP.IDocument doc = m_project.DM_PhysicalDocuments(j);
                    for (int i = 0; i < doc.DM_NetCount(); i++)
                    {
                        allNets.Add(doc.DM_Nets(i));
                    }
                    numberComplete++;
                }

                var physicalNets = new Dictionary<string, PhysicalNet>();
                // Phase two rescales to the item count and starts at the halfway mark. For
                // example, 40 nets report from 40 of 80 upward.
                totalNumber = 2 * allNets.Count;
                numberComplete = allNets.Count;
                foreach (EDP.INet baseNet in allNets)
                {
                    var melnotroNet = new MelnotroNet(baseNet);
                    // Nets that no pin or item links to a physical net are dropped and do not
                    // advance the counter. The bar may therefore not reach the total before the
                    // final 1 of 1.
                    if (melnotroNet.PhysicalNet != null)
                    {
                        // Logical nets that share a physical net name are merged into one
                        // PhysicalNet, and the first one seen creates the entry.
                        if (!physicalNets.TryGetValue(melnotroNet.PhysicalNet, out var physicalNet))
                        {
                            physicalNet = new PhysicalNet(melnotroNet.PhysicalNet);
                            physicalNets.Add(physicalNet.Name, physicalNet);
                        }
                        physicalNet.AddBaseNet(melnotroNet);

                        numberComplete++;
                    }
                }

                ReportProgress(description, 1, 1);
                // Physical nets with no pins are left out, and the rest are sorted by name.
                return physicalNets.Values.Where(n => n.Pins.Any()).OrderBy(n => n.Name).ToList();
            }
        }

        private List<MelnotroComponent> EnumerateComponents()
        {
            string description = "Enumerating components...";
            int numberComplete = 0;
            // Progress runs the same way as in EnumerateNets: documents fill the first half, and
            // parts fill the second half starting from the midpoint.
            int totalNumber = 2 * m_project.DM_PhysicalDocumentCount();

            using (var timer = new Timer((__) => ReportProgress(description, numberComplete, totalNumber), null, 100, 100))
            {
                var allParts = new List<EDP.IPart>();
                for (int j = 0, c = m_project.DM_PhysicalDocumentCount(); j < c; j++)
                {
                    EDP.IDocument doc = m_project.DM_PhysicalDocuments(j);
                    for (int i = 0; i < doc.DM_PartCount(); i++)
                    {
                        allParts.Add(doc.DM_Parts(i));
                    }
                    numberComplete++;
                }

                var components = new Dictionary<string, MelnotroComponent>();
                totalNumber = 2 * allParts.Count;
                numberComplete = allParts.Count;
                foreach (EDP.IPart part in allParts)
                {
                    // Parts of a multi-part device share a physical designator. The first part
                    // builds the component and later parts are appended to it.
                    if (!components.TryGetValue(part.DM_PhysicalDesignator(), out var component))
                    {
                        components.Add(part.DM_PhysicalDesignator(), new MelnotroComponent(part));
                    }
                    else
                    {
                        component.AddPart(part);
                    }

                    numberComplete++;
                }

                ReportProgress(description, 1, 1);
                // Components are returned sorted by physical reference.
                return components.Values.OrderBy(c => c.Reference).ToList();
            }
        }
    }
}
