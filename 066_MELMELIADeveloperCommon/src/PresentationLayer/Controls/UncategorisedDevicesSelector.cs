/*
 * Shows, in a categorised tree list, the devices that still have no category, and lets the user
 * drag them in or out or assign them through a context menu whose choices are re-raised as this
 * control's own events. After injection, PostAutowire builds the list of optional columns: BOM
 * fields, then pin count. CreateCategoriesAndPopulate and GetElementSubItems both derive each
 * row's columns from that list, so the header and cell layouts agree. Tree column 0 is the
 * category or device name, so optional column i sits at tree column i + 1. After devices are
 * categorised or uncategorised elsewhere, the Devices* methods refilter the tree and scroll back
 * to roughly the same place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.AppsCommon.PresentationLayer.Selectors;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.Settings;
using MELMELIA.Controls.TreeList;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.Properties;
using MELMELIA.DI;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
    public class UncategorisedDevicesSelector : DeviceTreeListComboSelector, IProjectSetting, IHasKey
    {
        private readonly AssignAsMenuStrip m_assignAsMenuStrip = new AssignAsMenuStrip();
        private readonly ToolStripSeparator m_toolStripSeparator = new ToolStripSeparator();

        /// <summary>
        /// Optional columns in display order, each with its visibility flag. BOM entries carry a
        /// "BOM " prefix that GetColumnEntries strips off. The Reason column is never stored here,
        /// so it can never be hidden.
        /// </summary>
        private readonly List<(string displayName, bool visible)> m_deviceColumnVisibility = new List<(string, bool)>();

        [Autowire]
        private readonly AppsCommon.IProjectSettings m_projSettings;

        [Autowire]
        private readonly AppsCommon.QueryProject.IQueryDeviceController m_queryDeviceController;

        [Autowire]
        private readonly AppsCommon.QueryProject.IUnfittedDeviceSuggester m_queryUnfittedDevice;

        [Autowire]
        private readonly AppsCommon.IBomController m_bomController;

        [Autowire]
        private readonly AppsCommon.QueryProject.IQueryDeviceController m_queryDevice;

        /// <summary>
        /// Set once the assign menu has been merged into the context menu. This keeps the separator
        /// and menu items from being added again and the handlers from being hooked twice.
        /// </summary>
        private bool m_haveMergedAssignMenu;

        /// <summary>
        /// Set by CreateCategoriesAndPopulate. When true, OnContextMenuOpening cancels every
        /// context menu.
        /// </summary>
        private bool m_inMelnotro;

        /// <summary>
        /// Holds the tree layout from the last LoadSettings or SaveSettings call. SerialiseSettings
        /// writes this snapshot, not the tree's live state.
        /// </summary>
        private TreeListComboSortableSettings m_treeListSettings;
        private const string SettingsKey = "UncategorisedDevicesSelector";

        private const string DisplayName = "Display Name";
        private const string PinCount = "Pin Count";
        private const string Reason = "Reason";

        public UncategorisedDevicesSelector() : base("Uncategorised Devices")
        {
            HeaderStyle = HeaderStripStyle.Custom;
            m_assignAsMenuStrip.SetMenuText(false);
        }

        /// <summary>
        /// Runs after the Autowire fields are injected, because it needs the BOM controller. It
        /// must run before CreateCategoriesAndPopulate, or only the name column would be built.
        /// </summary>
        [PostAutowire]
        private void PostAutowire()
        {
            // BOM fields are sorted in descending DataType order, and that order becomes the
            // column order. Pin Count is always last among the optional columns.
            var bomFields = m_bomController.GetAvailableBomFields().OrderByDescending(bf => bf.DataType);

            foreach (var bomField in bomFields)
            {
                m_deviceColumnVisibility.Add(("BOM " + bomField.Name, true));
            }

            m_deviceColumnVisibility.Add((PinCount, true));
        }

        public string Key => SettingsKey;

        public event EventHandler OnAssignAsTest;

        public event EventHandler OnAssignAsLogic;

        public event EventHandler OnAssignAsPassive;

        public event EventHandler OnAssignAsIgnore;

        public event EventHandler OnAssignAsExcluded;

        public event EventHandler OnAssignAsUnfitted;

        /// <summary>
        /// Builds each category's header names, including hidden ones, so that column indices stay
        /// fixed. It then hides the columns whose flag is false, after the base call has created
        /// them.
        /// </summary>
        public void CreateCategoriesAndPopulate(IEnumerable<Category<DeviceDescriptor>> categories,
            IEnumerable<string> boardNames, bool inMelnotro = false)
        {
            m_inMelnotro = inMelnotro;

            var categoryColumns = new Dictionary<Category<DeviceDescriptor>, string[]>();

            var selectedColumnNames = m_deviceColumnVisibility
                .Select(x => x.displayName);

            foreach (var category in categories)
            {
                // The category name comes first, then every optional column, hidden or not. This
                // layout must match the order GetElementSubItems and GetColumnEntries produce for
                // each row.
                var columns = new List<string>
                {
                    category.DisplayName
                }.Concat(selectedColumnNames).ToList();

                // Only the three suggestion categories get an extra Reason column, so their rows
                // carry one more cell than other categories.
                if (RequiresReasonColumn(category.DisplayName))
                {
                    columns.Add(Reason);
                }

                categoryColumns.Add(category, columns.ToArray());
            }

            base.CreateCategoriesAndPopulate(categoryColumns, boardNames, true);

            // The + 1 skips tree column 0, the name column. For example, visibility entry 0, the
            // first BOM field, is tree column 1.
            for (var i = 0; i < m_deviceColumnVisibility.Count; i++)
            {
                if (!m_deviceColumnVisibility[i].visible)
                {
                    m_treeSelector.HideColumn(i + 1);
                }
            }
        }

        /// <summary>
        /// Wraps each selected item in an UncategorisedDeviceDescriptor. These wrappers are also
        /// what a drag carries.
        /// </summary>
        public IEnumerable<DeviceSettingsDescriptor> SelectedDevices =>
            SelectedItems.Select(d => new UncategorisedDeviceDescriptor(d));

        /// <summary>
        /// Copies the tree's current sort and column state into m_treeListSettings. Call this
        /// before SerialiseSettings to persist the user's latest layout.
        /// </summary>
        public void SaveSettings()
        {
            m_treeListSettings = TreeListComboSortableSettings.Read(m_treeSelector);
        }

        /// <summary>
        /// Nests the settings element inside an element named after Key. LoadSettings looks for
        /// that element by SettingsKey.
        /// </summary>
        public XElement SerialiseSettings()
        {
            return new XElement(Key, new XElement(Serialization.Serialize.ToXElement(m_treeListSettings)));
        }

        public void CanUpdateSettings(bool canUpdate)
        {
        }

        /// <summary>
        /// A device passes the filter when the query controller calls it uncategorised. The second
        /// argument is the negation of showAll.
        /// </summary>
        protected override bool FilterElementCore(DeviceDescriptor element, bool showAll)
        {
            return m_queryDevice.IsDeviceUncategorised(element, !showAll);
        }

        /// <summary>
        /// Allows a move only when at least one device was dropped and every one of them can be
        /// unassigned. A single device that can't be unassigned refuses the whole drop.
        /// </summary>
        protected override void OnDragEnterSelector(DragEventArgs e)
        {
            var devices = DeviceHelper.ExtractDroppedDevices(e);

            if (devices != null && devices.Any())
            {
                if (devices.All(d => m_queryDevice.CanBeUnassigned(d)))
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        protected override void OnItemDragSelector(ItemDragEventArgs e)
        {
            base.OnItemDragSelector(e);
            // Drags the wrapped selected devices as an array with a Move effect.
            DoDragDrop(SelectedDevices.Select(d => d).ToArray(), DragDropEffects.Move);
        }

        /// <summary>
        /// Rebuilds the same column list as CreateCategoriesAndPopulate, minus the category name,
        /// which GetColumnEntries supplies from the base. Hidden columns are still filled, so
        /// showing one later needs no repopulation.
        /// </summary>
        protected override string[] GetElementSubItems(DeviceDescriptor element, Category<DeviceDescriptor> category,
            bool includeBoardName)
        {
            var columns = m_deviceColumnVisibility
                .Select(x => x.displayName)
                .ToList();

            if (RequiresReasonColumn(category.DisplayName))
            {
                columns.Add(Reason);
            }

            return GetColumnEntries(columns, element, category, includeBoardName).ToArray();
        }

        protected override void OnContextMenuOpening(CancelEventArgs e, ITreeNode tn)
        {
            // When running inside Melnotro, no context menu is shown at all.
            if (m_inMelnotro)
                e.Cancel = true;
            else
                base.OnContextMenuOpening(e, tn);
        }

        /// <summary>
        /// Adjusts the assign menu each time the explorer menu is prepared. It is hidden when
        /// nothing is selected or the clicked header has no devices. On a header that has devices,
        /// it reads "Assign All As".
        /// </summary>
        protected override void SetExplorerMenuItem(IViewToolStripItems view)
        {
            base.SetExplorerMenuItem(view);

            var item = GetClickedItem();

            if (item == null || item.IsHeaderItem && !item.SubNodes.Any())
            {
                SetAssignAsMenuVisible(false);
            }
            else
            {
                SetAssignAsMenuVisible(true);

                if (item.IsHeaderItem)
                    m_assignAsMenuStrip.Text = "Assign All As";
                else
                    m_assignAsMenuStrip.Text = "Assign As";

                // Merging happens lazily, on the first menu that needs it, and the flag makes it
                // one-time.
                if (!m_haveMergedAssignMenu)
                {
                    m_contextMenuStrip.Items.Add(m_toolStripSeparator);
                    ToolStripManager.Merge(m_assignAsMenuStrip, m_contextMenuStrip);
                    m_assignAsMenuStrip.OnAssignAsTest += AssignAsTest;
                    m_assignAsMenuStrip.OnAssignAsLogic += AssignAsLogic;
                    m_assignAsMenuStrip.OnAssignAsPassive += AssignAsPassive;
                    m_assignAsMenuStrip.OnAssignAsIgnore += AssignAsIgnore;
                    m_assignAsMenuStrip.OnAssignAsExcluded += AssignAsExcluded;
                    m_assignAsMenuStrip.OnAssignAsUnfitted += AssignAsUnfitted;
                    m_assignAsMenuStrip.SetMenuItemStates(false, false);

                    m_haveMergedAssignMenu = true;
                }
            }
        }

        /// <summary>
        /// Returns the first selected item, or null when nothing is selected.
        /// </summary>
        private TreeListItem GetClickedItem()
        {
            foreach (TreeListItem item in m_treeSelector.SelectedItems)
            {
                return item;
            }

            return null;
        }

        /// <summary>
        /// Called after devices leave this list. It picks a scroll anchor before refiltering: the
        /// first row from the top of the view that is either a category header or an unselected
        /// device. Selected rows are skipped, so the anchor is never one of the selected devices.
        /// If no such row exists, both stay null and SetTopItemInTreeList finds no header.
        /// </summary>
        public void DevicesCategorised()
        {
            using (new ControlUpdater())
            {
                DeviceDescriptor currentDevice = null;
                ICategory<DeviceDescriptor> currentCategory = null;

                var topItemIndex = m_treeSelector.TopItem.Index;

                foreach (TreeListItem item in m_treeSelector.Items.Skip(topItemIndex))
                {
                    currentCategory = item.Tag as ICategory<DeviceDescriptor>;
                    if (currentCategory != null)
                        break;

                    if (!item.Selected)
                    {
                        currentDevice = item.Tag as DeviceDescriptor;
                        currentCategory = item.Parent.Tag as ICategory<DeviceDescriptor>;

                        break;
                    }
                }

                // Refiltering happens inside the ControlUpdater scope, so the removal and the
                // scroll restore appear together.
                ProcessFilterChanged();

                SetTopItemInTreeList(currentCategory, currentDevice);
            }
        }

        /// <summary>
        /// Called after devices are added to this list. The current top row is itself the anchor:
        /// either a header, or a device together with its parent header.
        /// </summary>
        public void DevicesUncategorised()
        {
            using (new ControlUpdater())
            {
                DeviceDescriptor currentDevice = null;
                ICategory<DeviceDescriptor> currentCategory = null;

                if (m_treeSelector.TopItem is TreeListItem topItem)
                {
                    currentCategory = topItem.Tag as ICategory<DeviceDescriptor>;

                    if (currentCategory == null)
                    {
                        currentDevice = topItem.Tag as DeviceDescriptor;
                        currentCategory = topItem.Parent.Tag as ICategory<DeviceDescriptor>;
                    }
                }

                ProcessFilterChanged();

                SetTopItemInTreeList(currentCategory, currentDevice);
            }
        }

        /// <summary>
        /// Reads the project setting, takes its first child element named SettingsKey, and applies
        /// the nested tree-list settings. A null project settings object or a missing element
        /// leaves m_treeListSettings null and the tree unchanged.
        /// </summary>
        public void LoadSettings()
        {
            var xSetting = m_projSettings
                ?.GetSetting(Resources.CategoriseDevicesScreenSettings)
                ?.Elements()
                .FirstOrDefault(e => e.Name == SettingsKey);

            if (xSetting != null)
            {
                m_treeListSettings = TreeListComboSortableSettings.FromXElement(xSetting.Element("TreeListComboSortableSettings"));

                if (m_treeListSettings != null)
                {
                    using (new ControlUpdater())
                    {
                        using (CursorManager.Wait())
                        {
                            // Applied with redraw suspended and a wait cursor shown, because
                            // applying may resort and relayout the whole tree.
                            m_treeListSettings.ApplyTo(m_treeSelector);
                        }
                    }

                    // Column widths are recalculated after the updater scope closes, once the
                    // applied layout is in place.
                    m_treeSelector.ResizeColumns(false);
                }
            }
            else
            {
                m_treeListSettings = null;
            }
        }

        /// <summary>
        /// Matches names exactly, and any optional column not named in columnsToShow becomes
        /// hidden. For example, passing only "Pin Count" hides every BOM column.
        /// </summary>
        public void UpdateColumnsDisplayed(List<string> columnsToShow)
        {
            for (var i = 0; i < m_deviceColumnVisibility.Count; i++)
            {
                m_deviceColumnVisibility[i] = (m_deviceColumnVisibility[i].displayName,
                    columnsToShow.Contains(m_deviceColumnVisibility[i].displayName));
            }

            // Before the tree is populated, only the flags are updated.
            // CreateCategoriesAndPopulate applies them later.
            if (m_categoryList == null)
            {
                return;
            }

            using (CursorManager.Wait())
            {
                using (m_treeSelector.GetUpdater())
                {
                    using (new ControlUpdater())
                    {
                        for (var i = 0; i < m_deviceColumnVisibility.Count; i++)
                        {
                            if (m_deviceColumnVisibility[i].visible)
                            {
                                m_treeSelector.ShowColumn(i + 1);
                            }
                            else
                            {
                                m_treeSelector.HideColumn(i + 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True only for the three suggestion categories, compared by display name.
        /// GetEntryForReasonColumn uses the same three names.
        /// </summary>
        private bool RequiresReasonColumn(string displayName) =>
            displayName == AppsCommon.Properties.Resources.Filter_SuggestedUnfittedDevices ||
            displayName == AppsCommon.Properties.Resources.Filter_SuggestedOtherResistors ||
            displayName == AppsCommon.Properties.Resources.Filter_SuggestedOtherResistorPacks;


        /// <summary>
        /// Finds the header row whose Tag equals the category. With no device it scrolls to that
        /// header; otherwise it scrolls to the matching device row under it. If no header matches,
        /// the view stays where it is.
        /// </summary>
        private void SetTopItemInTreeList(ICategory<DeviceDescriptor> category, DeviceDescriptor device)
        {
            var topItem =
                (TreeListItem) m_treeSelector.Items.FirstOrDefault(i => i.Tag.Equals(category));

            if (topItem != null)
            {
                if (device == null)
                {
                    m_treeSelector.TopItem = topItem;
                }
                else
                {
                    m_treeSelector.TopItem = (ListViewItem) topItem.SubNodes.FirstOrDefault(n => n.Tag.Equals(device));
                }
            }
        }

        /// <summary>
        /// Builds one row's cells: the base's first sub-item, then one cell per column name. Any
        /// name other than Pin Count or Reason is treated as a BOM column.
        /// </summary>
        private List<string> GetColumnEntries(List<string> columnsNames, DeviceDescriptor device,
            Category<DeviceDescriptor> category, bool includeBoard)
        {
            // Drops the four characters of the "BOM " prefix, so "BOM Value" becomes "Value" for
            // the BOM lookup.
            string RemoveBomPrefixFromColumnName(string columnName) => columnName.Remove(0, 4);

            var tempDisplay = new List<string>{base.GetElementSubItems(device, category, includeBoard)[0]};

            foreach (var column in columnsNames)
            {
                if (column == PinCount)
                {
                    tempDisplay.Add(device.PinCount.ToString());
                }
                else if (column == Reason)
                {
                    tempDisplay.Add(GetEntryForReasonColumn(category, device));
                }
                else
                {
                    tempDisplay.Add(m_bomController.GetDeviceBomFieldData(device, RemoveBomPrefixFromColumnName(column)));
                }
            }

            return tempDisplay;
        }

        /// <summary>
        /// Each suggestion category has its own explanation source. Resistors also pass the
        /// category's RegExp. Any other category gets an empty string.
        /// </summary>
        private string GetEntryForReasonColumn(Category<DeviceDescriptor> category, DeviceDescriptor device)
        {
            if (category.DisplayName == AppsCommon.Properties.Resources.Filter_SuggestedUnfittedDevices)
                return m_queryUnfittedDevice.ReasonForUnfittedSuggestion(device);
            if (category.DisplayName == AppsCommon.Properties.Resources.Filter_SuggestedOtherResistors)
                return m_queryDeviceController.ReasonForIndeterminateResistor(device, category.RegExp);
            if (category.DisplayName == AppsCommon.Properties.Resources.Filter_SuggestedOtherResistorPacks)
                return m_queryDeviceController.ReasonForIndeterminateResistorPack(device);
            return "";
        }

        /// <summary>
        /// The separator is toggled together with the menu, so no stray divider is left showing.
        /// </summary>
        private void SetAssignAsMenuVisible(bool visible)
        {
            m_assignAsMenuStrip.Visible = visible;
            m_toolStripSeparator.Visible = visible;
        }

        /// <summary>
        /// Each handler re-raises the menu event with this control as the sender, so subscribers
        /// never see the menu strip.
        /// </summary>
        private void AssignAsTest(object sender, EventArgs e)
        {
            OnAssignAsTest?.Invoke(this, EventArgs.Empty);
        }


        private void AssignAsLogic(object sender, EventArgs e)
        {
            OnAssignAsLogic?.Invoke(this, EventArgs.Empty);
        }

        private void AssignAsPassive(object sender, EventArgs e)
        {
            OnAssignAsPassive?.Invoke(this, EventArgs.Empty);
        }


        private void AssignAsIgnore(object sender, EventArgs e)
        {
            OnAssignAsIgnore?.Invoke(this, EventArgs.Empty);
        }

        private void AssignAsExcluded(object sender, EventArgs e)
        {
            OnAssignAsExcluded?.Invoke(this, EventArgs.Empty);
        }

        private void AssignAsUnfitted(object sender, EventArgs e)
        {
            OnAssignAsUnfitted?.Invoke(this, EventArgs.Empty);
        }
    }
}
