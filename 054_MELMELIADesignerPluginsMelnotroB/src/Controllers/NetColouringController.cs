/*
 * Colours schematic wires by JTAG access class and later restores them. ShowInitialJtagAccess
 * records each wire's original colour and width, keyed by handle. It then looks up each access
 * colour's nets and recolours the wires whose handles match the designer net's line IDs.
 * HideJtagAccess writes the recorded states back and saves every document. Every batch of edits is
 * wrapped in PreProcess on each document before and GraphicallyInvalidate plus PostProcess after.
 * m_schDocs and m_schWires carry state between these calls, so individual Show calls only change
 * wires recorded by an earlier ShowInitialJtagAccess.
 */
using Autofac.Features.AttributeFilters;
using System;
using System.Collections.Generic;
using System.Drawing;
using MELMELIA.Collections;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.DesignerPlugins.Common.PresentationLayer.Windows;

namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Project)]
    class NetColouringController : INetColouringController
    {
        readonly NetJtagAccessData m_netData;
        readonly INetlistBuilder m_netlistBuilder;
        readonly SchematicHelper m_schHelper;
        readonly INetAccessColours m_colours;
        readonly JtagAccessSettings m_jtagAccessSettings;
        readonly IDesignerMessages m_messages;
        /// <summary>
        /// Refilled from the current project by ShowInitialJtagAccess, PreSettingColours and
        /// PostSettingColours; null tells HideJtagAccess there is nothing to restore.
        /// </summary>
        IEnumerable<SCH.ISch_Document> m_schDocs;

        /// <summary>
        /// Recorded wires keyed by handle, matched against designer net LineIds in ShowAccess;
        /// cleared on each recording and after hiding.
        /// </summary>
        readonly StringKeyCollection<SchWireState> m_schWires = new StringKeyCollection<SchWireState>();

        public NetColouringController(NetJtagAccessData netData, INetlistBuilder netlistBuilder,
            INetAccessColours colours, JtagAccessSettings jtagAccessSettings, IDesignerMessages messages)
        {
            m_netData = netData;
            m_netlistBuilder = netlistBuilder;
            m_colours = colours;
            m_jtagAccessSettings = jtagAccessSettings;
            m_messages = messages;
            m_schHelper = new SchematicHelper();
        }

        public void ShowInitialJtagAccess()
        {
            if (!AccessMelnotroAPI(out EDP.IProject proj, out DXP.IProcessControl processCon))
            {
                return;
            }

            m_schDocs = m_schHelper.EnumerateSchematicDocuments(proj);
            foreach (var schDoc in m_schDocs)
            {
                processCon.PreProcess(schDoc, "");
            }

            // Recording must happen before any colour is applied, so the saved colours are the
            // schematic's own.
            RecordSchWireStates(proj);

            // save is false because this method already brackets the edits itself. If a net is
            // listed under several colours, the later call wins, because each call sets the colour
            // again.
            ShowAccess(m_colours.ReadWrite, m_jtagAccessSettings.ReadWriteChecked, false);
            ShowAccess(m_colours.ReadOnly, m_jtagAccessSettings.ReadChecked, false);
            ShowAccess(m_colours.WriteOnly, m_jtagAccessSettings.WriteChecked, false);
            ShowAccess(m_colours.Tap, m_jtagAccessSettings.TapChecked, false);
            ShowAccess(m_colours.PowerGround, m_jtagAccessSettings.PowerChecked, false);
            ShowAccess(m_colours.NoAccess, m_jtagAccessSettings.NoAccessChecked, false);

            foreach (var schDoc in m_schDocs)
            {
                schDoc.GraphicallyInvalidate();
                processCon.PostProcess(schDoc, "");
            }
        }

        /// <summary>
        /// Does nothing unless ShowInitialJtagAccess has run first, since m_schDocs is only filled
        /// there or in PreSettingColours and is set to null at the end here. The save parameter is
        /// not read; the files are always saved.
        /// </summary>
        public void HideJtagAccess(bool save = true)
        {
            if (m_schDocs == null)
            {
                return;
            }

            if (!AccessMelnotroAPI(out EDP.IProject proj, out DXP.IProcessControl processCon))
            {
                return;
            }

            foreach (var schDoc in m_schDocs)
            {
                processCon.PreProcess(schDoc, "");
            }

            // restore all wires to their original color 
            foreach (var schWire in m_schWires)
            {
                schWire.ISch_Wire.SetState_Color(schWire.OrigColor);
                schWire.ISch_Wire.SetState_LineWidth(schWire.OrigLineWidth);
            }

            // save files
            foreach (var schDoc in m_schDocs)
            {
                schDoc.GraphicallyInvalidate();
                processCon.PostProcess(schDoc, "");

                // Reopens each document through the client by name and saves it in the format it
                // was loaded with.
                var doc = DXP.IClientHelper.OpenDocument(DXP.GlobalVars.Client, "SCH", schDoc.GetState_DocumentName());
                doc.DoFileSave(schDoc.GetState_LoadFormat());
            }

            // Clearing both makes a second hide a no-op until the access is shown again.
            m_schDocs = null;
            m_schWires.Clear();
        }

        /// <summary>
        /// The progress argument is not read; with save true, ShowAccess wraps its own edits in
        /// PreSettingColours and PostSettingColours.
        /// </summary>
        public void ShowReadWriteAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.ReadWrite, bold, save);
        }

        public void ShowReadAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.ReadOnly, bold, save);
        }

        public void ShowWriteAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.WriteOnly, bold, save);
        }

        public void ShowTapAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.Tap, bold, save);
        }

        public void ShowPowerAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.PowerGround, bold, save);
        }

        public void ShowNoAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.NoAccess, bold, save);
        }

        public void PreSettingColours()
        {
            if (!AccessMelnotroAPI(out EDP.IProject proj, out DXP.IProcessControl processCon))
            {
                return;
            }

            // Replaces m_schDocs with a fresh enumeration of the focused project's schematics.
            m_schDocs = m_schHelper.EnumerateSchematicDocuments(proj);
            foreach (var schDoc in m_schDocs)
            {
                processCon.PreProcess(schDoc, "");
            }
        }

        public void PostSettingColours()
        {
            if (!AccessMelnotroAPI(out EDP.IProject proj, out DXP.IProcessControl processCon))
            {
                return;
            }

            // Enumerates the documents again instead of reusing the list from PreSettingColours.
            m_schDocs = m_schHelper.EnumerateSchematicDocuments(proj);
            foreach (var schDoc in m_schDocs)
            {
                schDoc.GraphicallyInvalidate();
                processCon.PostProcess(schDoc, "");
            }
        }

        void ShowAccess(Color color, bool bold, bool save)
        {
            if (save)
            {
                PreSettingColours();
            }

            // Net names for this colour that are not on the designer board are skipped, as are
            // line IDs with no recorded wire.
            var allColouredNets = m_netData.GetAllNetColours();
            var nets = allColouredNets[color];
            foreach (var schNet in nets)
            {
                var designerNet = m_netlistBuilder.DesignerBoard.GetNetByName(schNet);
                if (designerNet != null)
                {
                    foreach (var line in designerNet.LineIds)
                    {
                        if (m_schWires.TryGetValue(line, out SchWireState schWire))
                        {
                            schWire.ISch_Wire.SetState_Color(ToBgr(color));
                            if (bold)
                            {
                                // Bold uses eMedium width and normal uses eSmall, rather than the
                                // wire's recorded original width.
                                schWire.ISch_Wire.SetState_LineWidth(SCH.TSize.eMedium);
                            }
                            else
                            {
                                schWire.ISch_Wire.SetState_LineWidth(SCH.TSize.eSmall);
                            }
                        }
                    }
                }
            }

            if (save)
            {
                PostSettingColours();
            }
        }

        /// <summary>
        /// Snapshot of a wire's original appearance taken at construction, so HideJtagAccess can
        /// restore it later.
        /// </summary>
        struct SchWireState : IHasKey
        {
            public readonly SCH.ISch_Wire ISch_Wire;
            public readonly string Handle;
            public readonly int OrigColor;
            public readonly SCH.TSize OrigLineWidth;

            public SchWireState(SCH.ISch_Wire wire)
            {
                ISch_Wire = wire;
                Handle = wire.GetState_Handle();
                OrigColor = wire.GetState_Color();
                OrigLineWidth = wire.GetState_LineWidth();
            }

            public string Key => Handle;
        }

        void RecordSchWireStates(EDP.IProject proj)
        {
            m_schWires.Clear();
            foreach (var schWire in m_schHelper.EnumerateSchematicWires(proj))
            {
                // Wires without a handle are left out because the collection is keyed by handle.
                if (schWire.GetState_Handle() != null)
                {
                    m_schWires.Add(new SchWireState(schWire));
                }
            }
        }

        int ToBgr(Color color)
        {
            // Packs blue into the high byte and red into the low byte: R=0x12, G=0x34, B=0x56
            // gives 0x563412.
            return (color.B << 16) + (color.G << 8) + color.R;
        }

        bool AccessMelnotroAPI(out EDP.IProject project, out DXP.IProcessControl processControl)
        {
            var workspace = DXP.GlobalVars.DXPWorkSpace;
            // Both out values are always assigned; project is null if there is no workspace or the
            // focused project is not an EDP.IProject.
            project = workspace?.DM_FocusedProject() as EDP.IProject;
            processControl = (SCH.GlobalVars.SchServer as DXP.IServerModule)?.GetProcessControl();
            // Only one error is shown, and a missing project takes precedence over a missing
            // schematic process control.
            if (project == null)
            {
                m_messages.DisplayErrorInDesigner("Unable to find the current project.", "Net Colouring Error");
            }
            else if (processControl == null)
            {
                m_messages.DisplayErrorInDesigner("Unable to access Schematic API.", "Net Colouring Error");
            }

            return project != null && processControl != null;
        }
    }
}
