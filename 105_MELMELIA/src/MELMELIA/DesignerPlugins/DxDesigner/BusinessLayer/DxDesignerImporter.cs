/*
 * Reads the open design through the ViewDraw COM interface and turns it into a board of components
 * and merged nets for the shared netlist builder. GenerateDesignerBoard takes the first design,
 * finds its root block and enumerates the components and nets under it. A timer in each
 * enumeration reports progress while its loop runs. Build then hands the rest of the work to
 * BuildCore in the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ViewDraw;
using Autofac;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses;

using IVdApp = ViewDraw.IVdApp;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
    [Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
    public class DxDesignerImporter : NetlistBuilderBase
	{
        /// <summary>
        /// Host application interface injected by the container. The enumerations call it through
        /// dynamic late binding.
        /// </summary>
        private readonly IVdApp m_viewDrawApp;

		public override string FormatDescription
		{
			get { return "DxDesignerProject"; }
		}

        public DxDesignerImporter(IVdApp viewDrawApp, INetlistWriter netlistWriter)
            : base(netlistWriter)
        {
            m_viewDrawApp = viewDrawApp;
        }

        #region DesignerPluginBase

        /// <summary>
        /// Must run before anything reads DesignerBoard. m_progress is set first because both
        /// enumerations call ReportProgress from their timers.
        /// </summary>
        public override void GenerateDesignerBoard(IProgress<Progress> progress)
        {
            m_progress = progress;
            IProjectData projectData = m_viewDrawApp.GetProjectData();

            // ViewDraw collections are 1-based, so GetItem(1) is the first design. When there are
            // several designs, only this one is imported.
            string schematicName = projectData.GetiCDBDesigns().GetItem(1);
            string parentBlock = projectData.GetiCDBDesignRootBlock(schematicName);
            DesignerBoard = new DxDesignerBoard(schematicName, EnumerateComponents(parentBlock), EnumerateNets(parentBlock));
        }


        /// <summary>
        /// Delegates to BuildCore in the base class with the caller's IO context, progress reporter
        /// and update flag.
        /// </summary>
        public override string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateBoard, bool combineNetsThatAreConnectedByZeroOhmResistor)
        {
            return BuildCore(ioContext, progress, updateBoard, true);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Returns the components under the given block that have a non-blank reference designator,
        /// sorted by Reference. Null items and blank designators are skipped because the
        /// DxDesignerComponent constructor throws on a blank Refdes.
        /// </summary>
        private IEnumerable<DxDesignerComponent> EnumerateComponents(string schematicName)
        {
            dynamic app = m_viewDrawApp;
            IVdObjs components = app.DesignComponents("", schematicName);
            int cmpCount = components.Count;
            int numberComplete = 0;

            // The timer first fires after 100 ms and then every 100 ms on a thread-pool thread,
            // reading the captured counters. It is disposed when the method leaves the using
            // block.
            using (System.Threading.Timer timer = new System.Threading.Timer(_ => ReportProgress("Enumerating components...", numberComplete, cmpCount), null, 100, 100))
            {

                List<DxDesignerComponent> list = new List<DxDesignerComponent>();
                for (int i = 1; i <= cmpCount; i++)
                {
                    IVdComp component = components.Item(i) as IVdComp;
                    if (component != null && !string.IsNullOrWhiteSpace(component.Refdes))
                    {
                        list.Add(new DxDesignerComponent(component));
                    }
                    // Incremented for skipped items too, so the count reaches cmpCount when the
                    // loop ends.
                    numberComplete++;
                }
                // OrderBy is deferred, but the list is already complete, so the later sort does
                // not touch the COM collection.
                return list.OrderBy(c => c.Reference);
            }
        }

        /// <summary>
        /// Merges every net with the same name into one PhysicalNet: two nets both named GND become
        /// one physical net holding two base nets. Nets without a name are dropped.
        /// </summary>
        private IEnumerable<PhysicalNet> EnumerateNets(string schematicName)
        {
            dynamic app = m_viewDrawApp;

            IVdObjs nets = app.DesignNets("", schematicName);
            int netsComplete = 0;
            int netCount = nets.Count;

            using (System.Threading.Timer timer = new System.Threading.Timer(_ => ReportProgress("Enumerating nets...", netsComplete, netCount), null, 100, 100))
            {
                Dictionary<string, PhysicalNet> myDictionary = new Dictionary<string, PhysicalNet>();
                for (int i = 1; i <= netCount; i++)
                {
                    IVdNet net = nets.Item(i) as IVdNet;
                    if (net != null)
                    {
                        DxDesignerNet designerNet = new DxDesignerNet(net);
                        if (designerNet.Name != null)
                        {
                            PhysicalNet physicalNet;
                            if (!myDictionary.TryGetValue(designerNet.Name, out physicalNet))
                            {
                                physicalNet = new PhysicalNet(designerNet.Name);
                                myDictionary.Add(physicalNet.Name, physicalNet);
                            }
                            physicalNet.AddBaseNet(designerNet);
                        }
                    }
                    netsComplete++;
                }
                // Where and OrderBy run only when the caller enumerates the result. Nets whose
                // merged pin list is empty are left out at that point.
                return myDictionary.Values.Where(n => n.Pins.Any()).OrderBy(n => n.Name);
            }
        }

        #endregion
    }
}
