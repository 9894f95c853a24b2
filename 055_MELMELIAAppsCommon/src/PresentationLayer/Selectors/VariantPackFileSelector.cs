/*
 * Shows variant names as a checkbox list under a three-state "All Variants" box, and keeps both in
 * step with a per-variant error map. Populate rebuilds the list, checking each name unless the
 * runner config disables it. Populate and SetVariantsWithErrors both disable and uncheck variants
 * flagged with errors. The check handlers do nothing while ControlUpdater.Updating is true, so
 * changes made inside an updater scope do not set off further handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.PresentationLayer.Selectors
{
    public partial class VariantPackFileSelector : UserControl
    {
        public event EventHandler SelectedVariantsChanged;

        /// <summary>
        /// Maps a variant name to its error flag. Only names present here count toward the
        /// select-all state.
        /// </summary>
        private Dictionary<string, bool> m_variantsWithErrors = new Dictionary<string, bool>();

        public VariantPackFileSelector()
        {
            InitializeComponent();
        }

        public ListView.ListViewItemCollection Items => m_variantsList.Items;

        public IEnumerable<string> SelectedItems => m_variantsList.CheckedItems.Cast<ListViewItem>().Select(i => i.Text);

        public IEnumerable<string> CheckedVariantNames => m_variantsList.Items.Cast<ListViewItem>().Where(lvi => lvi.Checked).Select(lvi => lvi.Text);

        public void Populate(IEnumerable<string> variantNames, RunnerConfig runnerConfig, bool selectAllAvailable = false)
        {
            using (new ControlUpdater())
            {
                // The select-all box is shown only when at least one name is supplied.
                m_selectAllCheckBox.Visible = variantNames.Any();
                using (m_variantsList.GetUpdater())
                {

                    m_variantsList.Items.Clear();
                    foreach (var variantName in variantNames)
                    {
                        var newItem = new ListViewItem(variantName)
                        {
                            Checked = selectAllAvailable || !runnerConfig.DisabledVariants.Contains(variantName)
                        };
                        m_variantsList.Items.Add(newItem);

                        // A name seen for the first time is recorded as error-free so that
                        // select-all counts it. A known name gets its stored flag reapplied
                        // instead.
                        if (!m_variantsWithErrors.TryGetValue(variantName, out var variantHasErrors))
                        {
                            m_variantsWithErrors[variantName] = false;
                        }
                        else
                        {
                            m_variantsList.SetItemAsDisabled(m_variantsList.Items.Where(i => i.Text == variantName).SingleOrDefault(), variantHasErrors);
                            // An item that starts checked but has its flag set to true ends up
                            // unchecked.
                            newItem.Checked = newItem.Checked && !variantHasErrors;
                        }
                    }
                    UpdateSelectAllCheckbox();
                }
            }
        }

        public void SetVariantsWithErrors(Dictionary<string, bool> variants)
        {
            foreach (ListViewItem item in m_variantsList.Items)
            {
                if (variants.TryGetValue(item.Text, out var hasErrors))
                {
                    m_variantsList.SetItemAsDisabled(item, hasErrors);
                    if (hasErrors)
                    {
                        item.Checked = false;
                    }
                }
            }
            // The map is replaced outright, so listed items missing from the new map are no longer
            // counted by select-all.
            m_variantsWithErrors = variants;
        }

        public void UpdateSelectAllCheckbox()
        {
            using (new ControlUpdater())
            {
                var itemsWithErrors = GetItemsWithoutErrors();
                // Over an empty set both All calls return true, so the box shows Checked when no
                // item is counted.
                var allChecked = itemsWithErrors.All(item => item.Checked);
                var allNotChecked = itemsWithErrors.All(item => !item.Checked);

                m_selectAllCheckBox.CheckState = allChecked ? CheckState.Checked :
                        allNotChecked ? CheckState.Unchecked : CheckState.Indeterminate;
            }
        }

        private void m_variantsListView_ItemCheck(object sender, ItemCheckedEventArgs e)
        {
            if (ControlUpdater.Updating)
            {
                return;
            }

            // Checking an errored item is undone instead of being reported as a selection change.
            if (e.Item.Checked && m_variantsWithErrors.TryGetValue(e.Item.Text, out var hasErrors) && hasErrors)
            {
                e.Item.Checked = false;
            }
            else
            {
                SelectedVariantsChanged?.Invoke(this, EventArgs.Empty);
            }
            UpdateSelectAllCheckbox();
        }

        private void m_variantsListView_SelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Clearing the selection on every change keeps items from ever staying highlighted.
            m_variantsList.SelectedItems.Clear();
        }

        private IEnumerable<ListViewItem> GetItemsWithoutErrors()
        {
            return m_variantsList.Items.Cast<ListViewItem>().Where(lvi => m_variantsWithErrors.ContainsKey(lvi.Text)).Where(lvi => !m_variantsWithErrors[lvi.Text]);
        }

        private void m_selectAllCheckBox_CheckStateChanged(object sender, EventArgs e)
        {
            if (ControlUpdater.Updating)
            {
                return;
            }

            var itemsWithoutErrors = GetItemsWithoutErrors();
            // The new CheckState is ignored. For example, with 2 of 3 counted items checked, all 3
            // become checked, and only a fully checked set is cleared.
            var anyUnchecked = itemsWithoutErrors.Any(lvi => !lvi.Checked);

            foreach (var lvi in itemsWithoutErrors)
            {
                lvi.Checked = anyUnchecked;
            }
        }
    }
}
