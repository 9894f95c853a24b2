using System;
using System.Collections.Generic;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.OrcadCapture.Tcl;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer.NetClasses
{
    /// <summary>
    /// The active Capture design as the Tcl side reports it. Nets and placed parts each come as a Tcl list with one
    /// element per net or part, that element a Tcl list of label/value lines (see Net.Parse and Component.Parse).
    /// Nets are read first, so that pins find theirs by name.
    /// </summary>
    public class ProjectExtractor : DesignerBoardBase
    {
        readonly bool m_combineComponentsAndNets;

        /// <summary>
        /// When combining, placed parts with one reference (the sections of a package) become one component and nets
        /// with one name one net; otherwise the first of a reference or name is kept and later ones are dropped.
        /// </summary>
        public ProjectExtractor(string projectName, bool combineComponentsAndNets) : base(projectName)
        {
            m_combineComponentsAndNets = combineComponentsAndNets;
        }

        public void ExtractProject(IProgress<Progress> progress)
        {
            Read(OrcadCaptureMain.GetNets(), "Extracting nets...", progress, m_netDictionary,
                 lines => { var net = new Net(); net.Parse(lines); return net; }, net => net.Name,
                 (existing, net) => ((Net)existing).Combine((Net)net));
            Read(OrcadCaptureMain.GetComponents(), "Extracting components...", progress, m_componentDictionary,
                 lines => { var component = new Component(this); component.Parse(lines); return component; }, component => component.Reference,
                 (existing, component) => ((Component)existing).Combine((Component)component));

            // The nets take their pins once the parts are combined, so a pin dropped by Combine is on no net.
            foreach (var component in m_componentDictionary.Values)
            {
                foreach (Pin pin in component.Pins)
                {
                    ((Net)pin.Net)?.AddPin(pin);
                }
            }

            Progress.ReportProgress(progress, "Extracting components...", 1, 1);
        }

        /// <summary>
        /// Each element of a Tcl list answer, parsed from its own list of lines, under its name; one whose name is read
        /// already is combined into the first, or dropped.
        /// </summary>
        private void Read<T>(string answer, string description, IProgress<Progress> progress, Dictionary<string, T> read,
                             Func<List<string>, T> parse, Func<T, string> name, Action<T, T> combine)
        {
            var items = TclParserHelper.SplitTclList(answer);
            for (int i = 0; i < items.Count; i++)
            {
                Progress.ReportProgress(progress, description, i, items.Count);

                var item = parse(TclParserHelper.SplitTclList(items[i]));
                if (!read.TryGetValue(name(item), out var existing))
                {
                    read.Add(name(item), item);
                }
                else if (m_combineComponentsAndNets)
                {
                    combine(existing, item);
                }
            }
        }

        /// <summary>
        /// The net a pin names; a name that is not among the design's nets is an error.
        /// </summary>
        internal Net GetNet(string netName)
        {
            var net = GetNetByName(netName) as Net;
            if (net == null)
            {
                throw new ProjectExtractorException("Pin connected to an unknown net", netName);
            }
            return net;
        }
    }
}
