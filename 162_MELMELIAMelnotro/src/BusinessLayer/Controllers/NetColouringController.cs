/*
 * Colours the schematic wires of the focused project by JTAG access and can later undo that
 * colouring. ShowJtagAccess pre-processes every schematic document and records each wire's
 * original colour and width, keyed by wire handle. It then takes the colour-to-net-names groups
 * from NetJtagAccessData, finds each named net on the netlist builder's board, and recolours the
 * wires whose handles match that net's line ids. HideJtagAccess restores the recorded colours and
 * widths and saves each document. It only works after ShowJtagAccess on the same instance, because
 * it relies on the documents and wire states that call stored.
 */
using Autofac;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MELMELIA.Melnotro.BusinessLayer.NetClasses;
using MELMELIA.Common;
using MELMELIA.Common.Container;

namespace MELMELIA.Melnotro.BusinessLayer.Controllers
{
    using MELMELIA.Collections;
    using DXP = RT_ClientServerInterface;
    using SCH = Rt_Schematic;
    using EDP = RT_Workspace;
    /// <summary>
    /// This short lifetime scoped instance looks after just the colouring of wires in the current project's schematic.
    /// It should be kept alive for just long enough to colour all the wire required and then should be let go.
    /// This will kick off a process that re-saves any altered schematic sheet.
    /// It is not reusable. If you need to colour the wires again you should just instantiate a fresh instance.
    /// </summary>
    [Lifetime(Lifetime.Instance, LifetimeScope.ShortLived)]
    internal class NetColouringController
    {
        private readonly NetJtagAccessData m_netData;
        private readonly INetlistBuilder m_netlistBuilder;
        private readonly SchematicHelper m_schHelper;
        /// <summary>
        /// Set by ShowJtagAccess and cleared by HideJtagAccess; HideJtagAccess does nothing while
        /// this is null.
        /// </summary>
        private IEnumerable<SCH.ISch_Document> m_schDocs;
        /// <summary>
        /// Each wire's original appearance, keyed by its schematic handle, so that net line ids can
        /// look wires up and HideJtagAccess can restore them.
        /// </summary>
        private StringKeyCollection<SchWireState> m_schWires = new StringKeyCollection<SchWireState>();

        public NetColouringController(NetJtagAccessData netData, INetlistBuilder netlistBuilder)
        {
            m_netData = netData;
            m_netlistBuilder = netlistBuilder;
            m_schHelper = new SchematicHelper();
        }

        /// <summary>
        /// Display JTAG access colouring on the nets
        /// </summary>
        public void ShowJtagAccess()
        {
            // If there is no schematic server, workspace or focused project, the method returns
            // without changing anything.
            var server = global::SCH.GlobalVars.SchServer as DXP.IServerModule;
            var workspace = global::DXP.GlobalVars.DXPWorkSpace;
            if (server == null || workspace == null)
                return;
            var project = workspace.DM_FocusedProject() as EDP.IProject;
            if (project == null)
                return;

            var processControl = server.GetProcessControl();

            // Each document is pre-processed here and post-processed in the loop at the end, so
            // every recolouring happens between the two calls.
            m_schDocs = m_schHelper.EnumerateSchematicDocuments(project);
            foreach (var doc in m_schDocs)
                processControl.PreProcess(doc, "");

            // Original colours must be captured before any wire is recoloured, or HideJtagAccess
            // would restore the JTAG colours.
            RecordSchWireStates(project);

            foreach (var net in m_netData.GetAllNetColours())
            {
                foreach (var netName in net.Value)
                {
                    // Matches by exact name and takes the first board net only; names with no
                    // board net are skipped.
                    var jtagNet = m_netlistBuilder.MelnotroBoard.Nets.FirstOrDefault(n => n.Name == netName);
                    if (jtagNet != null)
                    {
                        foreach (var id in jtagNet.LineIds)
                        {
                            SchWireState state;
                            // Line ids with no recorded wire, such as wires whose handle was null,
                            // are ignored.
                            if (m_schWires.TryGetValue(id, out state))
                            {
                                // The colour is passed as a BGR integer; for example Color.Blue (R
                                // 0, G 0, B 255) becomes 255 << 16 = 16711680.
                                state.ISch_Wire.SetState_Color((uint)ToBgr(net.Key));
                                state.ISch_Wire.SetState_LineWidth(SCH.TSize.eMedium);
                            }
                        }
                    }
                }
            }
            foreach (var doc in m_schDocs)
            {
                doc.GraphicallyInvalidate();
                processControl.PostProcess(doc, "");
            }
        }

        /// <summary>
        /// Revert changes to the net display
        /// </summary>
        public void HideJtagAccess()
        {
            var server = global::SCH.GlobalVars.SchServer as DXP.IServerModule;
            if (server == null || m_schDocs == null)
                return;

            var processControl = server.GetProcessControl();

            foreach (var doc in m_schDocs)
                processControl.PreProcess(doc, "");

            // Every recorded wire is reset, not only the ones ShowJtagAccess recoloured, which
            // leaves the others as they were.
            foreach (var state in m_schWires)
            {
                state.ISch_Wire.SetState_Color(state.OrigColor);
                state.ISch_Wire.SetState_LineWidth(state.OrigLineWidth);
            }

            foreach (var doc in m_schDocs)
            {
                doc.GraphicallyInvalidate();
                processControl.PostProcess(doc, "");

                // The document is reopened through the client by name and saved in the format it
                // was loaded from, so the restored state is written back to disk.
                var serverDoc = global::DXP.IClientHelper.OpenDocument(global::DXP.GlobalVars.Client, "SCH", doc.GetState_DocumentName());
                serverDoc.DoFileSave(doc.GetState_LoadFormat());
            }

            // Allow garbage collection of the schematic documents.
            m_schDocs = null;
            m_schWires.Clear();
        }

        private void RecordSchWireStates(EDP.IProject proj)
        {
            // Clears earlier records so a repeated call does not try to add the same handles
            // again.
            m_schWires.Clear();
            var wires = m_schHelper.EnumerateSchematicWires(proj);
            foreach (var wire in wires)
            {
                // A wire without a handle cannot be keyed, so it is left out and is never
                // recoloured or restored.
                if (wire.GetState_Handle() != null)
                    m_schWires.Add(new SchWireState(wire));
            }
        }

        /// <summary>
        /// Snapshot of one wire: the live wire object plus the colour and line width it had when
        /// recorded.
        /// </summary>
        private struct SchWireState : IHasKey
        {
            public readonly SCH.ISch_Wire ISch_Wire;
            public readonly string Handle;
            public readonly uint OrigColor;
            public readonly SCH.TSize OrigLineWidth;

            public SchWireState(SCH.ISch_Wire wire)
            {
                ISch_Wire = wire;
                Handle = wire.GetState_Handle();
                OrigColor = wire.GetState_Color();
                OrigLineWidth = wire.GetState_LineWidth();
            }

            public string Key { get { return Handle; } }
        }

        private int ToBgr(Color color)
        {
            // Packs blue into the high byte and red into the low byte; for example RGB (255, 240,
            // 0) gives 0 + (240 << 8) + 255 = 61695.
            var hex = (color.B << 16) + (color.G << 8) + color.R;
            return hex;
        }
    }
}
