/*
 * Provides an owner-drawn combo box that searches netlist elements as the user types and exposes
 * the chosen element as an IDescriptor through Tag. Each edit goes through UpdateComboBox. That
 * method asks the controller for matches in RecalculateItems, refills Items, appends the
 * recent-history block, and then UpdateTag takes the descriptor from the selected item or from a
 * perfect first match. Submit runs from Enter, from committing a list selection or from
 * ForceSubmit: it copies the selected item's text and descriptor, raises ItemSelected and records
 * history. The text handlers return early while ControlUpdater.Updating is true. SetController
 * must be called once before typing or assigning Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Controllers;
using MELMELIA.ExternalHardware.ExternalBoards;

namespace MELMELIA.Controls
{
    public class NetlistElementComboBox : ComboBox
    {
        /// <summary>
        /// Win32 message that WndProc watches so it can drop the text selection of a disabled box
        /// after the window moves or resizes.
        /// </summary>
        private const int WM_WINDOWPOSCHANGED = 0x0047;

        /// <summary>
        /// OnDrawItem draws each item's middle segment in this font and the segments on either side
        /// in m_standardFont.
        /// </summary>
        private Font m_boldFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        private Font m_standardFont = new Font(SystemFonts.DefaultFont, FontStyle.Regular);
        private INetlistElementController m_controller;
        /// <summary>
        /// Makes Enter submit only every other press while the list is closed: the first press
        /// submits and sets this, the second only clears it, and the third submits again.
        /// </summary>
        private bool m_enterKeyPressed;
        /// <summary>
        /// Makes ChangeItemSelected raise ItemSelected even when Tag equals the last reported
        /// descriptor; ChangeItemSelected clears it after each check.
        /// </summary>
        private bool m_forceItemSelected;
        /// <summary>
        /// History entries, oldest first, mirrored as the last entries of Items.
        /// </summary>
        private List<NetlistElementDropDownItem> m_historyList = new List<NetlistElementDropDownItem>();
        /// <summary>
        /// Descriptor last reported through ItemSelected, used to skip repeat notifications.
        /// </summary>
        private object m_lastItemSelected;
        private string m_hint;
        /// <summary>
        /// True while the gray hint is the displayed text; OnTextChanged clears it on any text
        /// change.
        /// </summary>
        private bool m_hintShown = false;

        /// <summary>
        /// OwnerDrawFixed lets OnDrawItem render the three-part item strings; ResetPrivateMembers
        /// starts with no history and an empty list.
        /// </summary>
        public NetlistElementComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            FormattingEnabled = true;

            ShowRecentHistory = false;
            RecentHistoryCount = 10;
            MaxItemCount = 100;
            IncludeBoardNames = true;
            DropDownWidth = 300;
            ResetPrivateMembers();
        }

        public bool ShowRecentHistory { get; set; }

        public bool IncludeBoardNames { get; set; }

        public int RecentHistoryCount { get; set; }

        public int MaxItemCount { get; set; }

        public event Action<IDescriptor> ItemSelected;

        public event Action<IDescriptor> TagChanged;

        /// <summary>
        /// Setting a hint displays it at once, but only if the box currently has no text.
        /// </summary>
        public string Hint
        {
            get => m_hint;
            set
            {
                m_hint = value;
                ShowHint();
            }
        }

        /// <summary>
        /// Reports -1 whenever the list is empty, regardless of what the base control holds.
        /// </summary>
        public override int SelectedIndex
        {
            get => Items.Count > 0 ? base.SelectedIndex : -1;
            set => base.SelectedIndex = value;
        }

        /// <summary>
        /// The flag makes Submit report the descriptor even if it matches the last one reported.
        /// </summary>
        public void ForceSubmit()
        {
            m_forceItemSelected = true;
            Submit();
        }

        /// <summary>
        /// Throws on a second call or on null; the Reset subscription clears history, items and key
        /// state whenever the controller resets.
        /// </summary>
        public void SetController(INetlistElementController controller)
        {
            if (m_controller != null)
            {
                throw new InvalidOperationException("Can only set controller once");
            }

            m_controller = controller ?? throw new ArgumentNullException(nameof(controller));
            m_controller.Reset += OnControllerReset;
        }

        /// <summary>
        /// Hides the base Tag with an IDescriptor-typed one, and the attribute keeps the designer
        /// from serializing it. The board name is shown when the controller displays boards or when
        /// Boards contains the element's board.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDescriptor Tag
        {
            get => base.Tag as IDescriptor;
            set
            {
                // Requires a controller to be set first; setting null clears the text.
                base.Text = value == null ? string.Empty : value.ToString(m_controller.AreBoardsDisplayed || Boards.Contains(value.BoardName));
                InternalSetTag(value);
            }
        }

        /// <summary>
        /// While the list is open, only Tag is recomputed from the current items. When closed, the
        /// items are re-searched without opening the list, the first match is selected and the
        /// caret moves to the end.
        /// </summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                base.Text = value;
                if (ControlUpdater.Updating)
                {
                    return;
                }

                if (DroppedDown)
                {
                    UpdateTag();
                }
                else
                {
                    UpdateComboBox(false);
                    SelectFirstIndex();
                    Select(Text.Length, Text.Length);
                }
            }
        }

        private void Submit()
        {
            // With nothing selected, Submit falls back to the first item, which SelectFirstIndex
            // selects only if it is a real match.
            if (SelectedIndex == -1 && Items.Count > 0 && Items[0] is NetlistElementDropDownItem)
            {
                SelectFirstIndex();
            }

            var netItem = SelectedItem as NetlistElementDropDownItem;
            if (netItem != null)
            {
                base.Text = netItem.ToString();
                InternalSetTag(netItem.Item);
            }

            // ChangeItemSelected runs only when handlers are attached, so without subscribers
            // m_forceItemSelected stays set.
            if (ItemSelected != null)
            {
                ChangeItemSelected();
            }

            if (SelectedIndex != -1 && ShowRecentHistory)
            {
                var item = SelectedItem as NetlistElementDropDownItem;
                // An entry counts as new only if it carries a descriptor that no history entry
                // already holds.
                var newElement = item == null || item.Item == null
                    ? false
                    : m_historyList.All(x => !Equals(x.Item, Tag));
                if (newElement)
                {
                    // History fills the last RecentHistoryCount slots, so this index is the oldest
                    // entry. Example: Items [m0, m1, blank, h0, h1] with RecentHistoryCount 2
                    // gives 5 - 2 = 3, which removes h0.
                    if(m_historyList.Count == RecentHistoryCount)
                    {
                        Items.RemoveAt(Items.Count - RecentHistoryCount);
                        m_historyList.RemoveAt(0);
                    }
                    else if(m_historyList.Count == 0)
                    {
                        Items.Add(new NetlistElementDropDownItem(""));
                    }
                   
                    // The label goes into LhsString, so the whole row draws in the regular font.
                    // The display string stays the element's own text, so picking this row writes
                    // the element, not the label; IsMatch is false.
                    var recentItem = new NetlistElementDropDownItem("Recent history: " + item.LhsString + item.BoldString + item.RhsString, null, null, item.ToString(), item.Item, false, false);
                    m_historyList.Add(recentItem);
                    Items.Add(recentItem);

                }
                
            }
        }

        private void OnControllerReset(object sender, EventArgs e)
        {
            ResetPrivateMembers();
        }

        private void ResetPrivateMembers()
        {
            m_enterKeyPressed = false;
            m_forceItemSelected = false;
            m_lastItemSelected = null;
            m_historyList.Clear();
            Items.Clear();
        }

        /// <summary>
        /// Measures the font's own name drawn in that font; OnMeasureItem uses the result for item
        /// size.
        /// </summary>
        private SizeF GetFontSize(Font font)
        {
            return CreateGraphics().MeasureString(font.Name, font);
        }

        private void UpdateComboBox(bool allowToDropDown)
        {
            // The caret position (end of the selection) is captured before rebuilding and clamped
            // to the text length, then restored afterwards because refilling Items and opening the
            // list can move it.
            int selectionStart = SelectionStart + SelectionLength;
            var textEntered = Text;

            if (Text.Length < selectionStart)
            {
                selectionStart = Text.Length;
            }

            using (new ComboBoxUpdater(this))
            {
                Invalidate();
                // Empty text closes the list and leaves only history rows. None of them is a
                // perfect match, so UpdateTag sets Tag to null.
                if (string.IsNullOrEmpty(Text))
                {
                    DroppedDown = false;
                    Items.Clear();
                    AddRecentHistory();
                    UpdateTag();
                    return;
                }

                // Only OnTextUpdate, meaning a user edit, passes true, so programmatic text
                // changes never open the list.
                if (DroppedDown == false && allowToDropDown)
                {
                    DroppedDown = true;
                    Cursor.Current = Cursors.Default;

                    // Pressing the End key resets the text, so we want to set it back.
                    base.Text = textEntered;
                }

                RecalculateItems(textEntered);

                SelectionStart = selectionStart;
                SelectionLength = 0;
                UpdateTag();
            }
        }

        private void RecalculateItems(string textEntered)
        {
            // The search is capped at MaxItemCount. The notice items appended here have no
            // descriptor and IsMatch false, so they are never auto-selected or submitted as
            // elements.
            var matches = m_controller.Search(MaxItemCount, textEntered, out var isTooManyMatches, IncludeBoardNames);

            if (isTooManyMatches)
            {
                matches = matches.Concat(new[] {new NetlistElementDropDownItem("Too many matches, narrow search criteria")});
            }
            else if (!matches.Any())
            {
                matches = matches.Concat(new[] {new NetlistElementDropDownItem($"No matches found for '{textEntered}'")});
            }

            Items.Clear();
            Items.AddRange(matches.ToArray());
            AddRecentHistory();
        }

        private void AddRecentHistory()
        {
            if (ShowRecentHistory && m_historyList.Count > 0)
            {
                // The blank separator is added only when search results sit above the history
                // block.
                if (Items.Count > 0)
                {
                    Items.Add(new NetlistElementDropDownItem(""));
                }
                foreach (var item in m_historyList)
                {
                    Items.Add(item);
                }
            }
        }

        private void SelectFirstIndex()
        {
            // Setting the index changes Text; OnTextChanged returns early inside this
            // ControlUpdater scope while Updating is set, so no new search starts.
            if (Items.Count > 0 && (Items[0] as NetlistElementDropDownItem).IsMatch && SelectedIndex != 0)
            {
                using (new ControlUpdater())
                {
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Takes the selected item's descriptor; with no selection it takes the first item only
        /// when it is a perfect match, and otherwise sets Tag to null.
        /// </summary>
        private void UpdateTag()
        {
            NetlistElementDropDownItem item = null;
            if (SelectedIndex > -1)
            {
                item = SelectedItem as NetlistElementDropDownItem;
            }
            else if (Items.Count > 0)
            {
                var i = Items[0] as NetlistElementDropDownItem;
                if (i != null && i.IsPerfectMatch)
                {
                    item = i;
                }
            }

            InternalSetTag(item == null ? null : item.Item);
        }

        /// <summary>
        /// TagChanged fires only when the new descriptor differs from the current one by Equals.
        /// </summary>
        private void InternalSetTag(object newTag)
        {
            if (!Equals(newTag, Tag))
            {
                base.Tag = newTag;
                if (TagChanged != null)
                {
                    TagChanged(Tag);
                }
            }
        }

        /// <summary>
        /// Reports only a changed descriptor unless forced, then always clears the force flag.
        /// </summary>
        private void ChangeItemSelected()
        {
            if (!Equals(m_lastItemSelected, Tag) || m_forceItemSelected)
            {
                m_lastItemSelected = Tag;
                if (ItemSelected != null)
                {
                    ItemSelected(Tag);
                }
            }

            m_forceItemSelected = false;
        }

        /// <summary>
        /// Skips when there is no hint or the box already has text. m_hintShown is set after Text
        /// because OnTextChanged resets it to false.
        /// </summary>
        private void ShowHint()
        {
            if (string.IsNullOrEmpty(m_hint) || !string.IsNullOrEmpty(Text))
            {
                return;
            }

            using (new ControlUpdater())
            {
                ForeColor = SystemColors.GrayText;
                Text = m_hint;
                m_hintShown = true;
            }
        }

        private void RemoveSelectionIfDisabled()
        {
            if (!Enabled)
            {
                Select(0, 0);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            RemoveSelectionIfDisabled();
        }

        /// <summary>
        /// WM_WINDOWPOSCHANGED arrives after the base handling, which can leave text highlighted in
        /// a disabled box.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_WINDOWPOSCHANGED
                && Text.Length > 0)
            {
                RemoveSelectionIfDisabled();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Cleared before the Updating check, so even programmatic changes such as ShowHint's
            // reset the flag.
            m_hintShown = false;

            if (ControlUpdater.Updating)
            {
                return;
            }

            if (!DroppedDown)
            {
                UpdateComboBox(false);
                SelectFirstIndex();
            }
        }

        /// <summary>
        /// Raised for user edits only, so this is the one path allowed to open the list.
        /// </summary>
        protected override void OnTextUpdate(EventArgs e)
        {
            base.OnTextUpdate(e);
            UpdateComboBox(true);
        }

        /// <summary>
        /// After committing, the items are rebuilt for the new text and the first match is
        /// reselected.
        /// </summary>
        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            Submit();
            UpdateComboBox(false);
            SelectFirstIndex();
        }

        /// <summary>
        /// The three segments are drawn left to right, each shifted by the measured widths of the
        /// segments before it. Items of other types get only the background and focus rectangle.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();

            var item = Items[e.Index] as NetlistElementDropDownItem;
            if (item != null)
            {
                e.Graphics.DrawString(item.LhsString, m_standardFont, SystemBrushes.WindowText, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                var fontSizeLhs = e.Graphics.MeasureString(item.LhsString, m_standardFont);

                e.Graphics.DrawString(item.BoldString, m_boldFont, SystemBrushes.WindowText, new RectangleF(e.Bounds.X + fontSizeLhs.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                var fontSizeBold = e.Graphics.MeasureString(item.BoldString, m_boldFont);

                e.Graphics.DrawString(item.RhsString, m_standardFont, SystemBrushes.WindowText, new RectangleF(e.Bounds.X + fontSizeLhs.Width + fontSizeBold.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                var fontSizeRhs = e.Graphics.MeasureString(item.RhsString, m_standardFont);
            }

            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            var fontSize = GetFontSize(m_standardFont);
            e.ItemHeight = (int)fontSize.Height;
            e.ItemWidth = (int)fontSize.Width;

            base.OnMeasureItem(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Removes the hint and restores the normal text color before the user types;
            // ControlUpdater keeps the emptied text from triggering a search.
            if(m_hintShown)
            {
                using (new ControlUpdater())
                {
                    ForeColor = SystemColors.WindowText;
                    Text = string.Empty;
                    m_hintShown = false;
                }
            }
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ShowHint();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == (int) Interop.WinMsg.WM_KEYDOWN || msg.Msg == (int) Interop.WinMsg.WM_SYSKEYDOWN)
            {
                switch (keyData)
                {
                    // Replaces the text with the selected item's display string and puts the caret
                    // at the end. The key then goes on to base handling and is not consumed here.
                    case Keys.OemPeriod: // . character.
                        if (SelectedIndex > -1)
                        {
                            var item = SelectedItem as NetlistElementDropDownItem;
                            if (item.IsMatch || item.Item != null)
                            {
                                base.Text = item.ToString();
                                SelectionStart = Text.Length;
                                SelectionLength = 0;
                            }
                        }
                        break;
                    case Keys.Up:
                    case Keys.Down:
                        if (!DroppedDown) DroppedDown = true;
                        break;
                    case Keys.Enter:
                        // Set on every Enter, so any submit on this key reports the descriptor
                        // even if unchanged.
                        m_forceItemSelected = true;
                        if (!DroppedDown)
                        {
                            if (m_enterKeyPressed)
                            {
                                m_enterKeyPressed = false;
                            }
                            else
                            {
                                Submit();
                                m_enterKeyPressed = true;
                            }
                        }
                        break;
                    // The word-deletion shortcuts return true, consuming the key before base
                    // handling.
                    case Keys.Control | Keys.Back:
                        TextEditShortcuts.DeletePreviousWord(this);
                        return true;
                    case Keys.Control | Keys.Delete:
                        TextEditShortcuts.DeleteNextWord(this);
                        return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing)
        {
            // Unhooks Reset so the controller no longer references this control after disposal.
            if (disposing && m_controller != null)
            {
                m_controller.Reset -= OnControllerReset;
            }

            base.Dispose(disposing);
        }
    }
}
