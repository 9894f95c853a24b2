/*
 * Keeps a list view in step with an IListViewModel. Setting Model attaches handlers to the model's
 * four events and fills the list; after that, added, removed and modified rows and full reloads
 * are applied as the model reports them. Handlers raised off the UI thread run their work through
 * BeginInvoke or BeginInvokeIfRequired. Each model row becomes a MELMELIAListViewItem keyed by the
 * row's Name, and removals, modifications and reselection find items by that key. When
 * ReSelectOnAddRemove is set, a reload reselects items by Name, and a removal restores a single
 * selection by text or nearest index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.ListViewModel;
using MELMELIA.WinForms;

namespace MELMELIA.Controls
{
    /// <summary>A custom listview that uses a view model as the data source.</summary>
    public class ModelListView : MELMELIAListView
    {
        /// <summary>
        /// Null until Model is first set; Populate and the event handlers only run after the setter
        /// has assigned it.
        /// </summary>
        private IListViewModel m_model;

        /// <summary>The list of lines to display.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IListViewModel Model
        {
            get
            {
                return m_model;
            }
            set
            {
                // Detaching from the previous model first stops its events from touching this
                // list, and assigning the same model again still leaves one subscription per
                // event.
                if (m_model != null)
                {
                    m_model.RowsAdded -= Model_RowsAdded;
                    m_model.RowsRemoved -= Model_RowsRemoved;
                    m_model.RowsModified -= Model_RowsModified;
                    m_model.Reload -= Model_Reload;
                }
                m_model = value ?? throw new ArgumentNullException();
                m_model.RowsAdded += Model_RowsAdded;
                m_model.RowsRemoved += Model_RowsRemoved;
                m_model.RowsModified += Model_RowsModified;
                m_model.Reload += Model_Reload;
                // The list is rebuilt at once so it matches the new model without waiting for an
                // event.
                Populate();
            }
        }

        private void Model_RowsAdded(object sender, RowsAddedEventArgs e)
        {
            this.BeginInvokeIfRequired(() => AddRows(e.Rows));
        }

        private void Model_RowsRemoved(object sender, RowsRemovedEventArgs e)
        {
            this.BeginInvokeIfRequired(() => RemoveRows(e.RowNames));
        }

        private void Model_RowsModified(object sender, RowsModifiedEventArgs e)
        {
            // Called off the UI thread, the handler re-queues itself with the same arguments and
            // returns, so the item updates below only run on the UI thread.
            if (InvokeRequired)
            {
                this.BeginInvoke(() => Model_RowsModified(sender, e));
                return;
            }

            using (GetUpdater())
            {
                foreach (ModifiedListViewRow row in e.Rows)
                {
                    // The string indexer finds items by key and yields null for a Name not in the
                    // list, so such rows are skipped; a match is updated in place and keeps its
                    // position.
                    if (Items[row.Name] is MELMELIAListViewItem item)
                    {
                        MELMELIAListViewItem newItem = CreateRow(row.NewRow);
                        item.SubItems.Clear();
                        item.IsFlagged = newItem.IsFlagged;
                        item.Name = newItem.Name;
                        item.Tag = newItem.Tag;
                        item.ForeColor = newItem.ForeColor;
                        bool first = true;
                        // The new item's first subitem carries the item's own text, so it goes to
                        // Text and only the rest are appended, e.g. row data A, B, C gives Text A
                        // with B and C as further subitems.
                        foreach (ListViewItem.ListViewSubItem subItem in newItem.SubItems)
                        {
                            if (first)
                            {
                                item.Text = subItem.Text;
                            }
                            else
                            {
                                item.SubItems.Add(subItem.Text);
                            }
                            first = false;
                        }
                        ResumeLayout();
                    }
                }
            }
        }

        private void Model_Reload(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                this.BeginInvoke(Populate);
                return;
            }

            Populate();
        }

        private void Populate()
        {
            HashSet<string> selection;

            if (ReSelectOnAddRemove)
            {
                // Selection is remembered by Name because every item is about to be discarded and
                // recreated.
                selection = Items.Where(i => i.Selected).Select(i => i.Name).ToSet();
            }
            else
            {
                selection = null;
            }

            using (GetUpdater())
            {
                Items.Clear();
                AddColumns(m_model.Columns);
                AddRows(m_model.Rows);
            }

            if (selection != null)
            {
                // Names that no longer exist after the reload simply find no match, so only
                // surviving rows are reselected.
                foreach (ListViewItem item in Items.Where(i => selection.Contains(i.Name)))
                {
                    item.Selected = true;
                }
            }
        }

        private void AddRows(IEnumerable<IListViewRow> rows)
        {
            Items.AddRange(rows.Select(CreateRow).ToArray(), true);
        }

        private void AddColumns(IEnumerable<IListViewColumn> columns)
        {
            // Headers are only replaced when the model supplies at least one column; a null or
            // empty column list keeps the current ones.
            if (columns != null && columns.Any())
            {
                Columns.Clear();
                Columns.AddRange(columns.Select(CreateColumnHeader).ToArray());
                ResizeColumns(false);
            }
        }

        private void RemoveRows(IEnumerable<string> names)
        {
            // The selection is captured before removal, while its index still refers to the
            // selected row.
            SavedSelection savedSelection = SaveSelection();

            using (GetUpdater())
            {
                foreach (string name in names)
                {
                    // RemoveByKey does nothing for a name that is not in the list.
                    Items.RemoveByKey(name);
                }
            }

            RestoreSelection(savedSelection);
        }

        private MELMELIAListViewItem CreateRow(IListViewRow model)
        {
            // RowData supplies the item text followed by its subitems, and Name becomes the key
            // used by RemoveByKey and the Items[name] lookup.
            return new MELMELIAListViewItem(model.RowData.ToArray())
            {
                IsFlagged = model.FlagItem,
                IsDimmed = model.DimItem,
                Name = model.Name,
                Tag = model.Tag
            };
        }

        private ColumnHeader CreateColumnHeader(IListViewColumn model)
        {
            return new ColumnHeader
            {
                Text = model.Name,
                Tag = model.Tag
            };
        }

        /// <summary>
        /// The default value has a null Text, which RestoreSelection treats as nothing to restore.
        /// </summary>
        private struct SavedSelection
        {
            public readonly string Text;
            public readonly int Index;

            public SavedSelection(string name, int index)
            {
                Text = name;
                Index = index;
            }
        }

        private SavedSelection SaveSelection()
        {
            // Only a single selection is saved; no selection or several selected items return the
            // default.
            if (ReSelectOnAddRemove && Items.Count > 0 && SelectedItems.Count == 1)
            {
                return new SavedSelection(SelectedItems[0].Text, SelectedIndices[0]);
            }
            else
            {
                return new SavedSelection();
            }
        }

        private void RestoreSelection(SavedSelection saved)
        {
            if (saved.Text != null && Items.Count > 0)
            {
                //Locate the selected item by name, or nearest by index if it no longer exists.
                ListViewItem item = Items.FirstOrDefault(i => i.Text == saved.Text);
                if (item == null)
                {
                    // When the saved text is gone the index is clamped to the last item, e.g. a
                    // saved index of 5 with 3 items left selects index 2.
                    int index = Math.Min(Items.Count - 1, saved.Index);
                    item = Items[index];
                }
                item.EnsureVisible();
                item.Selected = true;
            }
        }
    }
}
