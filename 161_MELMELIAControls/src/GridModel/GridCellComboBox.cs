/*
 * Models a combo box cell over a list of entries of type T and tracks which entry is selected by
 * its index. The editor's combo control feeds its events into SelectedIndexChanged, KeyPress and
 * LoseFocus, which are internal handlers. KeyPress can limit typing to prefixes of existing items.
 * LoseFocus can add the typed text as a new item and raise ItemsChanged. UpdateEntries rewrites
 * the editor's item list through Cell, so Cell must be set to the SourceGrid cell before
 * UpdateEntries is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevAge.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Virtual;
using MELMELIA.Common;

namespace MELMELIA.Controls.GridModel
{
    public class GridCellComboBox<T> : GridCellBase
    {
        /// <summary>
        /// This is a private copy of the constructor's sequence, so later changes to the caller's
        /// collection do not reach the cell.
        /// </summary>
        private readonly List<T> m_entries;

        public IEnumerable<T> Entries => m_entries;
        public T Current
        {
            // SelectedIndex must point inside the entries, so reading Current on an empty list or
            // with a stale index throws.
            get { return m_entries[SelectedIndex]; }
            set
            {
                // An unknown value is appended and then selected. For example, setting Current to
                // "C" on entries A and B adds C and sets SelectedIndex to 2.
                if (!m_entries.Contains(value))
                    m_entries.Add(value);
                SelectedIndex = m_entries.IndexOf(value);
            }
        }

        public bool AllowCustomValues { get; set; }

        public bool AllowStringConversion { get; set; }

        public int SelectedIndex { get; set; }

        public bool SortItems { get; set; }

        public AutoCompleteMode AutoCompleteMode { get; set; }

        public AutoCompleteSource AutoCompleteSource { get; set; }

        public ComboBoxStyle DropDownStyle { get; set; }

        public bool DisallowTypingCustomValues { get; set; }

        public GridCellComboBox(IEnumerable<T> entries)
        {
            m_entries = entries.ToList();
            MinimalWidth = 50;
            // Sets the same triggers the base class uses by default.
            EditableMode = 
                SourceGrid.EditableMode.F2Key |
                SourceGrid.EditableMode.AnyKey |
                SourceGrid.EditableMode.SingleClick;

            AutoCompleteSource = AutoCompleteSource.ListItems;
            DropDownStyle      = ComboBoxStyle.DropDownList;
        }

        public override void Accept(IGridVisitor visitor) => visitor.Visit(this);

        internal void SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if(sender is DevAgeComboBox devAgeComboBox)
            {
                // The control reports -1 when nothing is selected, so only indices that fall
                // inside the entries are copied.
                if (devAgeComboBox.SelectedIndex >= 0 && devAgeComboBox.SelectedIndex < m_entries.Count)
                    SelectedIndex = devAgeComboBox.SelectedIndex;
            }
        }
        internal void KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing is restricted only when custom values are disallowed, the style is an
            // editable DropDown and auto-complete is off.
            if (!DisallowTypingCustomValues)
                return;

            if (DropDownStyle != ComboBoxStyle.DropDown)
                return;

            if (AutoCompleteMode != AutoCompleteMode.None)
                return;

            var comboBox = (System.Windows.Forms.ComboBox)sender;

            if (Char.IsControl(e.KeyChar))
                return;

            // The selected tail is assumed to be what the key replaces. For example, with text
            // "Apple", "ple" selected and the key 'r', testText is "Apr".
            string testText = comboBox.Text.Substring(0, comboBox.Text.Length - comboBox.SelectionLength) + e.KeyChar;

            var possibleValues = new List<string>();
            foreach (var item in comboBox.Items)
            {
                possibleValues.Add(item.ToString());
            }
            possibleValues.Sort();

            // The item strings are sorted, so the alphabetically first item that starts with the
            // typed prefix wins, ignoring case.
            string select = possibleValues.Find((x) => x.StartsWith(testText, StringComparison.CurrentCultureIgnoreCase));
            if (select is null)
            {
                // No item starts with the prefix, so the keystroke is swallowed and the text stays
                // as it was.
                e.Handled = true;
            }
            else
            {
                var item = comboBox.Items.OfType<object>().FirstOrDefault((i) => i.ToString() == select);
                if (item != null)
                {
                    e.Handled = true;
                    comboBox.SelectedIndex = comboBox.Items.IndexOf(item);
                    // Selects the matching item, then highlights the part past the typed prefix so
                    // that the next key overwrites it.
                    comboBox.Select(testText.Length, comboBox.Text.Length - testText.Length);
                }
            }
        }
        public event System.EventHandler<ValueEventArgs<IEnumerable<T>>> ItemsChanged;

        internal void LoseFocus(object sender, EventArgs e)
        {
            // Only runs when custom values are allowed. Text that is non-blank and not yet an item
            // is added when focus leaves the control.
            if (!AllowCustomValues)
                return;

            var comboBox = (System.Windows.Forms.ComboBox)sender;

            if (!string.IsNullOrWhiteSpace(comboBox.Text) &&
                !comboBox.Items.Contains(comboBox.Text))
            {
                comboBox.Items.Add(comboBox.Text);

                // The event carries the whole item list after the addition, not just the new text.
                ItemsChanged?.Invoke(this, new ValueEventArgs<IEnumerable<T>>(comboBox.Items.Cast<T>()));
            }
        }

        /// <summary>
        /// Changes only the editor control's items, not the entries list. The new entries become
        /// strings, are sorted if SortItems is set, and the earlier text is then put back as the
        /// selected item.
        /// </summary>
        public void UpdateEntries(IEnumerable<T> newEntries)
        {
            DevAgeComboBox comboBox = ((SourceGrid.Cells.Editors.ComboBox)((CellVirtual)Cell).Editor).Control;

            var newItems = newEntries.Select((e) => e.ToString());
            if (SortItems)
                newItems = newItems.OrderBy(i => i);

            var entries = newItems.ToList();

            // The text is saved before Clear, because clearing the items also clears the
            // selection.
            var currentValueBackup = comboBox.Text;

            comboBox.Items.Clear();
            comboBox.Items.AddRange(entries.ToArray());

            comboBox.SelectedItem = currentValueBackup;
        }

        /// <summary>
        /// UpdateEntries reads this cell and casts it to a virtual cell whose editor is a
        /// SourceGrid combo box.
        /// </summary>
        internal SourceGrid.Cells.Cell Cell { get; set; }
    }

    public static class GridCellComboBox
    {
        /// <summary>
        /// Lets callers create a combo cell with T inferred from the entries.
        /// </summary>
        public static GridCellComboBox<T> Create<T>(IEnumerable<T> entries)
            => new GridCellComboBox<T>(entries);
    }
}
