/*
 * Keeps one selection of devices, pins, nets or a linked net, and turns it into enabled states and
 * click actions for a set of View menu items. A caller passes the menu items to SetItems, which
 * hooks their Click events, and then sets a selection through SetDevices, SetPins, SetNets or
 * SetLinkedNet, each of which clears the other kinds first. SetButtonState narrows the selection
 * to items still in the circuit, takes a board name and an item count from it, and enables the
 * analyser, explorer, schematic and layout items from those values. Click handlers run only while
 * IsActivated is true, and they act on the first item or on the whole selection of whichever kind
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Controllers;
using MELMELIA.AppsCommon.CircuitView;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.ProjectClasses;
using MELMELIA.SchematicViewer.BusinessLayer;

namespace MELMELIA.AppsCommon.PresentationLayer
{
    [Lifetime(Lifetime.InstancePerDependency, MinimumLifetimeScope = LifetimeScope.Application)]
    class ViewItemsStateController : IViewItemsStateController
    {
        /// <summary>
        /// True whenever devices or pins are held, without checking the licence or the goto
        /// operations; enabled state comes separately from SetButtonState.
        /// </summary>
        public bool IsAnalyserAvailable => m_devices != null || m_pins != null;
        public bool IsActivated { get; set; } = true;

        private ToolStripMenuItem m_layoutSelect;
        private ToolStripMenuItem m_layoutAddToSelection;
        private ToolStripMenuItem m_layoutRemoveFromSelection;

        private ToolStripMenuItem m_explore;
        private ToolStripMenuItem m_schematic;
        private ToolStripMenuItem m_analyser;

        /// <summary>
        /// Each setter calls ClearAll first, so a caller sets only one of these four;
        /// SetButtonState may also fill m_nets from a linked net's member nets, and the if/else
        /// chains below test devices, pins, nets and then the linked net, in that order.
        /// </summary>
        private IEnumerable<DeviceDescriptor> m_devices;
        private IEnumerable<PinDescriptor> m_pins;
        private IEnumerable<NetDescriptor> m_nets;
        private LinkedNetDescriptor m_linkedNet;

        private readonly IQueryDeviceController m_queryDevice;
        private readonly IQueryPinController m_queryPin;
        private readonly IQueryNetController m_queryNet;
        private readonly IGotoAnalyserController m_gotoAnalyser;
        private readonly ILicenceCheck m_licenceCheck;
        private readonly IExplorerProvider m_explorerProvider;

        private readonly Func<ILayoutViewerCollectionController> m_layoutViewerFactory;
        private readonly Func<ISchematicDisplayController> m_schematicViewerFactory;
        private readonly bool m_analyserAvailable;
        /// <summary>
        /// False while the schematic item shows a per-net submenu, so a click on the parent item
        /// opens nothing and the submenu entries do the work.
        /// </summary>
        private bool m_schematicClickEnabled;

        public ViewItemsStateController(IQueryDeviceController queryDevice,
                                        IQueryPinController queryPin,
                                        IQueryNetController queryNet,
                                        IGotoAnalyserController gotoAnalyser,
                                        ILicenceCheck licenceCheck,
                                        IExplorerProvider explorerProvider,
                                        Func<ILayoutViewerCollectionController> layoutViewerFactory,
                                        Func<ISchematicDisplayController> schematicViewerFactory)
        {
            m_queryDevice = queryDevice;
            m_queryPin = queryPin;
            m_queryNet = queryNet;
            m_gotoAnalyser = gotoAnalyser;
            m_licenceCheck = licenceCheck;
            m_explorerProvider = explorerProvider;
            m_layoutViewerFactory = layoutViewerFactory;
            m_schematicViewerFactory = schematicViewerFactory;

            // Computed once here: the analyser item can be enabled only when both goto operations
            // are available and the licence check passes for ProjectFlowCtrl.
            m_analyserAvailable = m_gotoAnalyser.GotoComponentAvailable && m_gotoAnalyser.GotoPinAvailable && m_licenceCheck.IsAvailable(AuthModule.ProjectFlowCtrl);
        }


        public void SetItems(ToolStripMenuItem explore,
                             ToolStripMenuItem analyser,
                             ToolStripMenuItem schematic,
                             ToolStripMenuItem layoutSelect,
                             ToolStripMenuItem layoutAddToSelection,
                             ToolStripMenuItem layoutRemoveFromSelection)
        {
            m_explore = explore;
            m_analyser = analyser;
            m_schematic = schematic;

            m_layoutSelect = layoutSelect;
            m_layoutAddToSelection = layoutAddToSelection;
            m_layoutRemoveFromSelection = layoutRemoveFromSelection;

            // UnsubscribeItems detaches the handlers from the stored items, so it must run before
            // another SetItems call replaces them.
            SetEventHandlers(SubscribeClickHandler);
        }

        public void UnsubscribeItems()
        {
            SetEventHandlers(UnsubscribeClickHandler);
        }

        /// <summary>
        /// The subscribe or unsubscribe action is passed in, so attaching and detaching always pair
        /// the same six items with the same handlers; both actions skip null items.
        /// </summary>
        private void SetEventHandlers(Action<ToolStripItem, EventHandler> action)
        {
            action(m_analyser, m_analyser_Click);
            action(m_explore, m_explore_Click);
            action(m_schematic, m_schematic_Click);
            action(m_layoutSelect, m_select_Click);
            action(m_layoutAddToSelection, m_addToSelection_Click);
            action(m_layoutRemoveFromSelection, m_removeFromSelection_Click);
        }

        /// <summary>
        /// Recomputes all enabled states from the current selection, so items removed from the
        /// circuit since the selection was set stop counting.
        /// </summary>
        public void SetButtonState()
        {
            string boardName = null;
            int count = 0;

            if (m_devices != null)
            {
                // The filter is stored back, so later clicks act only on devices still in the
                // circuit; Where is lazy, so DeviceExistsInCircuit runs again on each Count, First
                // or All.
                m_devices = m_devices.Where(m_queryDevice.DeviceExistsInCircuit);

                count = m_devices.Count();
                if (count > 0)
                {
                    boardName = m_devices.First().BoardName;
                }
                // The short-circuit on count > 0 means First() is never reached for an empty list;
                // only the first device decides the JTAG check.
                SetEnabledState(m_analyser, m_analyserAvailable && count > 0 && m_queryDevice.IsJTAGComponent(m_devices.First()));
            }
            else if (m_pins != null)
            {
                m_pins = m_pins.Where(m_queryPin.PinExistsInCircuit);

                count = m_pins.Count();
                if (count > 0)
                {
                    boardName = m_pins.First().BoardName;
                }
                SetEnabledState(m_analyser, m_analyserAvailable && count > 0 && m_queryPin.IsJtagPin(m_pins.First()));
            }
            else if (m_nets != null)
            {
                m_nets = m_nets.Where(m_queryNet.NetExistsInCircuit);

                count = m_nets.Count();
                if (count > 0)
                {
                    boardName = m_nets.First().BoardName;
                }
                // A net selection never enables the analyser.
                SetEnabledState(m_analyser, false);
            }
            else if (m_linkedNet != null)
            {
                // The member nets that still exist are stored in m_nets, so the click handlers and
                // the schematic submenu then treat a linked net like a net selection.
                m_nets = m_linkedNet.MemberNets.Where(m_queryNet.NetExistsInCircuit);

                // A linked net counts as one item even when none of its members remain; boardName
                // then stays null and the else branch below disables everything. The board name
                // comes from the first member overall, which need not be a member that still
                // exists.
                count = 1;
                if (m_nets.Any())
                {
                    boardName = m_linkedNet.MemberNets.First().BoardName;
                }
                SetEnabledState(m_analyser, false);
            }

            bool selectEnabled = false;
            bool addEnabled = false;
            bool schematicEnabled = false;
            bool exploreEnabled = false;

            // Without a board name nothing can be checked against a viewer, so every item stays
            // disabled. For example, with three devices selected, two still in the circuit, both
            // viewable, and a layout viewer available for their board, count is 2: Select is
            // enabled, but schematic and explore need count == 1 and stay disabled.
            if (count > 0 && boardName != null)
            {
                // The schematic check accepts manual devices as well as viewable ones, while the
                // layout check accepts viewable devices only; neither check looks at nets.
                bool allViewable = AllItemsViewable(desc => m_queryDevice.IsViewable(desc) || m_queryDevice.IsManual(desc));
                bool allLayoutViewable = AllItemsViewable(m_queryDevice.IsViewable);

                var schematic = m_schematicViewerFactory();
                var layoutViewer = m_layoutViewerFactory();
                // Select needs a layout viewer that is available for the board, while add and
                // remove share one flag that needs a viewer that already exists.
                selectEnabled = allLayoutViewable && layoutViewer.LayoutViewerAvailable(boardName);
                addEnabled = allLayoutViewable && layoutViewer.LayoutViewerExists(boardName);
                schematicEnabled = (count == 1) && allViewable && schematic.SchematicViewerAvailable(boardName);
                exploreEnabled = (count == 1) && m_explorerProvider.Available;
            }
            else
            {
                SetEnabledState(m_analyser, false);
            }

            SetEnabledState(m_explore, exploreEnabled);
            SetEnabledState(m_layoutSelect, selectEnabled);
            SetEnabledState(m_layoutAddToSelection, addEnabled);
            SetEnabledState(m_layoutRemoveFromSelection, addEnabled);
            ConfigureSchematicViewerItem(schematicEnabled);
        }

        /// <summary>
        /// A null list counts as all viewable, so for net or linked-net selections this returns
        /// true.
        /// </summary>
        private bool AllItemsViewable(Func<DeviceDescriptor, bool> isDeviceViewable)
        {
            bool deviceResult = m_devices is null || m_devices.All(d => isDeviceViewable(d));
            bool pinResult = m_pins is null || m_pins.All(m_queryPin.IsViewable);
            return deviceResult && pinResult;
        }


        /// <summary>
        /// ToList copies the caller's sequence, so later changes to it leave the held selection
        /// alone; a null argument leaves the selection cleared.
        /// </summary>
        public void SetDevices(IEnumerable<DeviceDescriptor> devices)
        {
            ClearAll();
            m_devices = devices?.ToList();
        }

        public void SetPins(IEnumerable<PinDescriptor> pins)
        {
            ClearAll();
            m_pins = pins?.ToList();
        }

        public void SetNets(IEnumerable<NetDescriptor> nets)
        {
            ClearAll();
            m_nets = nets?.ToList();
        }

        public void SetLinkedNet(LinkedNetDescriptor linkedNet)
        {
            ClearAll();
            m_linkedNet = linkedNet;
        }

        public void ClearAll()
        {
            m_devices = null;
            m_pins = null;
            m_nets = null;
            m_linkedNet = null;
        }

        /// <summary>
        /// The submenu is cleared and rebuilt on every call, so entries from an earlier opening
        /// never linger.
        /// </summary>
        private void ConfigureSchematicViewerItem(bool enabled)
        {
            if (m_schematic == null)
            {
                return;
            }

            m_schematic.DropDownItems.Clear();

            // The lifted comparison gives false when m_nets is null. With two or more nets, the
            // item becomes a submenu of net names sorted by name, with one entry per net whose
            // board has a schematic viewer.
            bool multipleNets = m_nets?.Count() > 1;

            if (multipleNets)
            {
                var schematic = m_schematicViewerFactory();
                foreach (var net in m_nets.OrderBy(n => n.NetName))
                {
                    if (schematic.SchematicViewerAvailable(net.BoardName))
                    {
                        // foreach gives each pass its own net variable, so every entry displays
                        // its own net.
                        var item = new ToolStripMenuItem(net.NetName).OnClick(
                            () => schematic.DisplayInSchematicViewer(net));
                        m_schematic.DropDownItems.Add(item);
                    }
                }

                // When no net's board has a viewer the submenu is empty, so the item is disabled
                // even if SetButtonState enabled it.
                if (m_schematic.DropDownItems.Count == 0)
                {
                    enabled = false;
                }

                m_schematicClickEnabled = false;
            }
            else
            {
                m_schematicClickEnabled = true;
            }

            SetEnabledState(m_schematic, enabled);
        }

        private static void SetEnabledState(ToolStripItem item, bool enabled)
        {
            if (item != null)
            {
                item.Enabled = enabled;
            }
        }

        private static void SubscribeClickHandler(ToolStripItem item, EventHandler handler)
        {
            if (item != null)
            {
                item.Click += handler;
            }
        }

        private static void UnsubscribeClickHandler(ToolStripItem item, EventHandler handler)
        {
            if (item != null)
            {
                item.Click -= handler;
            }
        }

        /// <summary>
        /// Every handler goes through RunIfActivated, so clearing IsActivated silences all six
        /// items without unsubscribing them.
        /// </summary>
        private void m_analyser_Click(object sender, EventArgs e)
        {
            RunIfActivated(() => OpenAnalyser());
        }

        private void m_explore_Click(object sender, EventArgs e)
        {
            RunIfActivated(() => OpenExplorer());
        }

        private void m_schematic_Click(object sender, EventArgs e)
        {
            RunIfActivated(() => OpenSchematic());
        }

        private void m_select_Click(object sender, EventArgs e)
        {
            RunIfActivated(() => Select());
        }

        private void m_addToSelection_Click(object sender, EventArgs e)
        {
            RunIfActivated(() => AddToSelection());
        }

        private void m_removeFromSelection_Click(object sender, EventArgs e)
        {
            RunIfActivated(() => RemoveFromSelection());
        }

        private void RunIfActivated(Action eventHandler)
        {
            if (IsActivated)
            {
                eventHandler();
            }
        }

        /// <summary>
        /// Only the first device or pin is used, and a net selection does nothing here.
        /// </summary>
        private void OpenAnalyser()
        {
            if (m_devices != null)
            {
                m_gotoAnalyser.GotoComponent(m_devices.First());
            }
            else if (m_pins != null)
            {
                m_gotoAnalyser.GotoPin(m_pins.First());
            }
        }

        /// <summary>
        /// FirstOrDefault hands Show a null value when the held list is empty.
        /// </summary>
        private void OpenExplorer()
        {
            if (m_devices != null)
            {
                m_explorerProvider.Show(m_devices.FirstOrDefault());
            }
            else if (m_pins != null)
            {
                m_explorerProvider.Show(m_pins.FirstOrDefault());
            }
            else if (m_nets != null)
            {
                m_explorerProvider.Show(m_nets.FirstOrDefault());
            }
        }

        private void OpenSchematic()
        {
            // With several nets the parent click is ignored, and the submenu entries do the work.
            if (!m_schematicClickEnabled)
            {
                return;
            }

            var schematic = m_schematicViewerFactory();
            if (m_devices != null)
            {
                schematic.DisplayInSchematicViewer(m_devices.First());
            }
            else if (m_pins != null)
            {
                schematic.DisplayInSchematicViewer(m_pins.First());
            }
            else if (m_nets != null)
            {
                schematic.DisplayInSchematicViewer(m_nets.First());
            }
        }

        /// <summary>
        /// Every held item is added, not just the first; a linked net acts through the member nets
        /// that SetButtonState stored in m_nets.
        /// </summary>
        private void AddToSelection()
        {
            var layoutViewer = m_layoutViewerFactory();
            if (m_devices != null)
            {
                layoutViewer.AddToSelection(m_devices.Select(d => d.ToDeviceRef()));
            }
            else if (m_pins != null)
            {
                layoutViewer.AddToSelection(m_pins.Select(p => p.ToPinRef()));
            }
            else if (m_nets != null)
            {
                // Nets are passed with displayComponents false for select and add, but deselect uses the
                // default.
                layoutViewer.AddToSelection(m_nets.Select(m_queryNet.ToNetRef), displayComponents: false);
            }
        }

        /// <summary>
        /// Uses the same dispatch as AddToSelection, and nets are again passed with
        /// displayComponents false.
        /// </summary>
        private void Select()
        {
            var layoutViewer = m_layoutViewerFactory();

            if (m_devices != null)
            {
                layoutViewer.Select(m_devices.Select(d => d.ToDeviceRef()));
            }
            else if (m_pins != null)
            {
                layoutViewer.Select(m_pins.Select(p => p.ToPinRef()));
            }
            else if (m_nets != null)
            {
                layoutViewer.Select(m_nets.Select(m_queryNet.ToNetRef), displayComponents: false);
            }
        }

        private void RemoveFromSelection()
        {
            var layoutViewer = m_layoutViewerFactory();

            if (m_devices != null)
            {
                layoutViewer.Deselect(m_devices.Select(d => d.ToDeviceRef()));
            }
            else if (m_pins != null)
            {
                layoutViewer.Deselect(m_pins.Select(p => p.ToPinRef()));
            }
            else if (m_nets != null)
            {
                layoutViewer.Deselect(m_nets.Select(m_queryNet.ToNetRef));
            }
        }
    }
}
