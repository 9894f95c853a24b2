/*
 * Turns the open schematic design into a netlist board. ImportProject runs a ProjectExtractor over
 * the design and keeps it as DesignerBoard. BuildNCCircuit then copies its components and
 * pin-to-net links into the base class's board. The design file's last write time is recorded
 * after each import or save, so the project controller can detect later edits by comparing
 * timestamps.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    using OrcadCapture.BusinessLayer.NetClasses;
    using Common.BusinessLayer;
    using Common.PresentationLayer;
    using Common.Properties;
    using IO;
    using Autofac;
    using NetList;

    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class OrcadCaptureImporter : NetlistBuilderBase, IOrcadCaptureImporter
    {
        /// <summary>
        /// Set by ImportProject and read by GetDesignFileDateTime, so the timestamp methods need an
        /// import first.
        /// </summary>
        string m_captureDesignFileFullPath;

		public OrcadCaptureImporter(INetlistWriter netlistWriter) : base(netlistWriter)
        {
        }

        #region INetlistBuilder members

        public override string FormatDescription => "OrcadCaptureAPI";

        public DateTime ExpectedDesignModifiedTime { get; private set; }

        /// <summary>
        /// Returns true whenever the extraction does not throw; extractor errors propagate to the
        /// caller.
        /// </summary>
        public bool ImportProject(string fullProjectPath, IProgress<Progress> progress, bool combineComponentsAndNets)
        {
            m_captureDesignFileFullPath = fullProjectPath;
            // The extractor is named by the design file name without folder or extension, e.g.
            // "C:\d\board.dsn" gives "board".
            var extractor = new ProjectExtractor(Path.GetFileNameWithoutExtension(m_captureDesignFileFullPath), combineComponentsAndNets);
            extractor.ExtractProject(progress);
            DesignerBoard = extractor;

            // The timestamp is recorded after extraction, so a save made during extraction counts
            // as the expected state.
            UpdateProjectDateTime();
            return true;
        }

        public override string Build(IIoContext ioContext, IProgress<Progress> progress, bool updateDesigner, bool generateNetlist)
        {
            // updateDesigner is ignored, and false is always passed on to BuildCore.
            return BuildCore(ioContext, progress, false, generateNetlist);
        }

        protected override void BuildNCCircuit()
        {
            int progressCount = 0;
            var totalProgress = DesignerBoard.Components.Count();

            // The first pass creates every component, so that the second pass can fetch each one
            // back with Board.GetComponent.
            foreach (Component component in DesignerBoard.Components)
            {
                ReportProgress("Building netlist components...", progressCount++, totalProgress);
            
                GetComponent(component.Reference, component.Description, component.Value);
            }
        
            // BOM data is applied after the components exist and before pins are linked.
            if (BomData.Any())
            {
                Board.SetBomData(BomData.GetBomDetailsWithRef());
            }
        
            foreach (Component component in DesignerBoard.Components)
            {
                ReportProgress("Building netlist component pins...", progressCount++, totalProgress);
                foreach (Pin pin in component.Pins)
                {
                    // Pins with no net are left out of the netlist entirely.
                    if (pin.Net != null)
                    {
                        var net = GetNet(pin.Net.Name);
                        var component2 = Board.GetComponent(component.Reference);
                        CreatePin(net, component2, pin.Number);
                    }
                }
            }

            ReportProgress("Building netlist...", 1, 1);
        }

        #endregion

        public void SaveProject()
        {
            // Refreshing the timestamp after this save keeps the plugin's own save from being
            // reported as an outside change.
            OrcadCaptureMain.SaveProject();
            UpdateProjectDateTime();
        }

        public void UpdateProjectDateTime()
        {
            ExpectedDesignModifiedTime = GetDesignFileDateTime();
        }
        
        public override void GenerateDesignerBoard(IProgress<Progress> progress)
        {
            // This importer builds its board only through ImportProject, so this entry point
            // always throws.
            throw new NotSupportedException(nameof(GenerateDesignerBoard) + " not supported in " + nameof(OrcadCaptureImporter));
        }
        
        private DateTime GetDesignFileDateTime()
        {
            try
            {
                return File.GetLastWriteTime(m_captureDesignFileFullPath);
            }
            catch
            {
                // Any failure to read the timestamp, including a null path before import, becomes
                // a ProjectNotReadyException.
                throw new ProjectNotReadyException("Unable to check when design was last modified.");
            }
        }
    }
}
