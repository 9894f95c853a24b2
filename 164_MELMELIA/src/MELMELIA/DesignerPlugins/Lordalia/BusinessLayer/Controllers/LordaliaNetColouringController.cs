/*
 * Colours schematic nets on the active Lordalia sheet by JTAG access class and restores them
 * afterwards. ShowInitialJtagAccess snapshots each LordaliaNet's state, turns colouring on, finds
 * the active sheet and, if one is found, applies all six access colours. While colouring is on,
 * the sheet-changing notification restores the saved states for the sheet being left, and the
 * sheet-changed notification finds the new sheet and colours it. Nets are coloured by selecting
 * them by object ID and then sending set color, set width and select none commands. m_activeSheet
 * ties each restore and each colouring pass to one sheet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.NetClasses;
using Lordalia.DB;
using Lordalia.DE;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer.Controllers
{
    [Lifetime(Lifetime.Scope, LifetimeScope.Project)]
    class LordaliaNetColouringController : INetColouringController, IDisposable
    {
        private readonly NetJtagAccessData m_netData;
        private readonly INetlistBuilder m_importer;
        private readonly JtagAccessSettings m_jtagAccessSettings;
        private readonly INotificationController m_notifications;
        private readonly IZDG_DEApplication m_zdgApp;
        private readonly Colours m_colours;

        /// <summary>
        /// Sheet ID used to filter nets for both colouring and restoring; empty when no usable
        /// sheet is active.
        /// </summary>
        private string m_activeSheet;
        /// <summary>
        /// True between ShowInitialJtagAccess and HideJtagAccess; the sheet-change handlers do
        /// nothing while it is false.
        /// </summary>
        private bool m_coloursOn;

        /// <summary>
        /// Net colours and widths captured before any colouring, looked up by sheet when restoring.
        /// </summary>
        private NetStateDatabase m_initialNetStates = new NetStateDatabase();
        
        private const int BoldLineWidth = 3;
        private const int NormalLineWidth = 1;

        public LordaliaNetColouringController(NetJtagAccessData netData, INetlistBuilder importer, JtagAccessSettings jtagAccessSettings,
                                    INotificationController notifications, IZDG_DEApplication zdgApp)
        {
            m_netData = netData;
            m_importer = importer;
            m_jtagAccessSettings = jtagAccessSettings;
            m_notifications = notifications;
            m_zdgApp = zdgApp;

            m_colours = new Colours();

            // These subscriptions stay active until Dispose removes them.
            m_notifications.SheetChanging += m_notifications_SheetChanging;
            m_notifications.SheetChanged += m_notifications_SheetChanged;
        }

        public void Dispose()
        {
            m_notifications.SheetChanging -= m_notifications_SheetChanging;
            m_notifications.SheetChanged -= m_notifications_SheetChanged;
        }

        /// <summary>
        /// States are recorded before any colour is applied, so a later restore puts back the
        /// original colours rather than access colours.
        /// </summary>
        public void ShowInitialJtagAccess()
        {
            RecordInitialNetStates();
            
            m_coloursOn = true;
            SetActiveSheet();
            
            if (!string.IsNullOrEmpty(m_activeSheet))
            {
                ShowAllAccess();
            }
        }

        /// <summary>
        /// Colouring is switched off first so that later sheet changes do nothing; only nets
        /// recorded for the sheet in m_activeSheet are restored.
        /// </summary>
        public void HideJtagAccess(bool save = true)
        {
            m_coloursOn = false;
            
            // Turn off the colours regardless of preference, as we can't restore them because other sheets may have been changed.
            HideAllAccess();
        }

        /// <summary>
        /// Each public Show method applies one colour, with the caller's bold choice, to the sheet
        /// in m_activeSheet, which only ShowInitialJtagAccess or a sheet change sets.
        /// </summary>
        public void ShowReadWriteAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.ReadWrite, "read-write", progress, bold);
        }

        public void ShowReadAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.ReadOnly, "read-only", progress, bold);
        }

        public void ShowWriteAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.WriteOnly, "write-only", progress, bold);
        }

        public void ShowTapAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.Tap, "TAP", progress, bold);
        }

        public void ShowPowerAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.PowerGround, "power/ground", progress, bold);
        }

        public void ShowNoAccess(IProgress<Progress> progress, bool bold, bool save)
        {
            ShowAccess(m_colours.NoAccess, "no-access", progress, bold);
        }

        public void PreSettingColours()
        { }

        public void PostSettingColours()
        { }

        /// <summary>
        /// Records every LordaliaNet underlying a PhysicalNet on the board, across all sheets.
        /// </summary>
        void RecordInitialNetStates()
        {
            m_initialNetStates.Clear();

            var physicalNets = m_importer.DesignerBoard.Nets.OfType<PhysicalNet>();

            foreach (var zNet in physicalNets.SelectMany(n => n.BaseNets).OfType<LordaliaNet>())
            {
                m_initialNetStates.AddNetState(zNet);
            }
        }

        void SetActiveSheet()
        {
            // Only a sheet editor whose object is an IZDG_SchSchemaSheet yields a sheet; any other
            // active window gives null.
            var sheet = m_zdgApp.Window.ActiveEditor is IZDG_DEShtEditor editor &&
                        editor.Object is IZDG_SchSchemaSheet node ? node : null;
            
            // Confusingly, if our sheet is empty, node is an IZDG_SchSchemaSheet.
            // If we try to call the "Schematic" property on a schema sheet, it doesn't exist,
            // so have to handle this separately.
            if (sheet == null || sheet.ComponentCount == 0)
            {
                m_activeSheet = "";

                return;
            }

            // The sheet ID of the component at index 1 stands for the whole sheet; if that item is
            // not an IZDG_SchComponent, the ID stays empty and colouring is skipped.
            var component = sheet.Components[1] as IZDG_SchComponent;
            m_activeSheet = component?.GetSheetId() ?? "";
        }


        /// <summary>
        /// Applies the six colours in a fixed order, each bold or normal by its setting; a net
        /// whose name appears under two colours ends with the later one.
        /// </summary>
        void ShowAllAccess()
        {
            ShowAccess(m_colours.ReadWrite, "read-write", null, m_jtagAccessSettings.ReadWriteChecked);
            ShowAccess(m_colours.ReadOnly,  "read-only",  null, m_jtagAccessSettings.ReadChecked);
            ShowAccess(m_colours.WriteOnly, "write-only", null, m_jtagAccessSettings.WriteChecked);
            ShowAccess(m_colours.Tap,       "TAP",        null, m_jtagAccessSettings.TapChecked);
            ShowAccess(m_colours.PowerGround, "power/ground", null, m_jtagAccessSettings.PowerChecked);
            ShowAccess(m_colours.NoAccess, "no-access", null, m_jtagAccessSettings.NoAccessChecked);
        }

        void HideAllAccess()
        {
            // Each saved entry carries net IDs, colour and width, which are sent back as they were
            // recorded.
            foreach (var netState in m_initialNetStates.GetNetStatesBySheet(m_activeSheet))
            {
                SetNetProperties(netState.Item1, netState.Item2, netState.Item3);
            }
        }

        /// <summary>
        /// The colour index is mapped through Converter to a Color, which keys the net-name lists;
        /// for example, ReadWrite 89 looks up the names stored under Color.FromArgb(148, 233, 129).
        /// </summary>
        void ShowAccess(int colour, string description, IProgress<Progress> progress, bool bold)
        {
            var netNamesToColour = m_netData.GetAllNetColours()[m_colours.Converter[colour]];

            // Get all schematic net IDs for the active sheet.
            // Get all nets in the netlist, select only those with names in the colour list,
            // and select all schematic nets from all physical nets with these names that are on the current sheet.
            // Select their IDs.
            var schematicNetIds = m_importer.DesignerBoard.Nets
                                                           .Where(n => netNamesToColour.Contains(n.Name))
                                                           .OfType<PhysicalNet>()
                                                           .SelectMany(n => n.BaseNets)
                                                           .OfType<LordaliaNet>()
                                                           .Where(n => n.SheetId == m_activeSheet)
                                                           .Select(n => n.Id);


            // The query is deferred, so it runs for Any and again inside SetNetProperties; no
            // command is sent when nothing on this sheet matches.
            if (schematicNetIds.Any())
            {
                SetNetProperties(schematicNetIds, colour, bold ? BoldLineWidth : NormalLineWidth);
            }
        }


        /// <summary>
        /// All commands run inside one DocumentUpdater scope; set color and set width act on the
        /// current selection, so they must come after the select commands and before select none.
        /// </summary>
        void SetNetProperties(IEnumerable<string> netIds, int colour, int lineWidth)
        {
            using (new DocumentUpdater(m_notifications))
            {
                foreach (var id in netIds)
                {
                    // One select command is sent per net, with the ID inserted unquoted.
                    var commandText = $"( select objectId:{id} )";
                    m_zdgApp.InterpretCmd(commandText);
                }
                
                // Various different ways this works in Lordalia. This method seems to be the most
                // straightforward to implement and also preserves previous line styles.
                var command = $"( set color:{colour} )";
                    
                m_zdgApp.InterpretCmd(command);

                var command1 = $"( set width:{lineWidth} )";
                    m_zdgApp.InterpretCmd(command1);

                var command2 = "( select none )";
                    m_zdgApp.InterpretCmd(command2);
            }
        }

        /// <summary>
        /// Restores the sheet being left while m_activeSheet still holds its ID; SheetChanged
        /// replaces that ID afterwards.
        /// </summary>
        void m_notifications_SheetChanging(object sender, System.EventArgs e)
        {
            if (m_coloursOn)
            {
                HideAllAccess();
            }
        }

        void m_notifications_SheetChanged(object sender, System.EventArgs e)
        {
            if (m_coloursOn)
            {
                SetActiveSheet();

                if (!string.IsNullOrEmpty(m_activeSheet))
                {
                    ShowAllAccess();
                }
            }
        }


        /// <summary>
        /// Lordalia colour indices for each access class, with Converter giving the RGB colour that
        /// keys each class in the net colour data.
        /// </summary>
        class Colours
        {
            public int ReadWrite => 89;
            public int ReadOnly => 4;
            public int WriteOnly => 31;
            public int Tap => 10;
            public int PowerGround => 2;
            public int NoAccess => 153;


            public readonly Dictionary<int, System.Drawing.Color> Converter;

            public Colours()
            {
                Converter = new Dictionary<int, System.Drawing.Color>
                {
                    { ReadWrite,   System.Drawing.Color.FromArgb(148, 233,  129) },
                    { ReadOnly,    System.Drawing.Color.FromArgb(21,  53,   255) },
                    { WriteOnly,   System.Drawing.Color.FromArgb(255, 252,  23) },
                    { Tap,         System.Drawing.Color.FromArgb(0,   0,    0) },
                    { PowerGround, System.Drawing.Color.FromArgb(246, 34,   23) },
                    { NoAccess,    System.Drawing.Color.FromArgb(199, 199,  197) }
                };
            }
        }
    }
}
