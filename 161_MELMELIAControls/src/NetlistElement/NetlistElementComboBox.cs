/*
 * A combo box that searches netlist elements as the user types. Text edits go through
 * UpdateComboBox, which asks the controller for matches via RecalculateItems and sets the tag from
 * the selected row or from a perfect first match. Submit runs on Enter, on a committed selection
 * or on ForceSubmit; it copies the chosen row into Text and Tag, raises ItemSelected, and can
 * append the row to a recent-history list shown beneath the results. SetController must be called
 * before typing produces results, and a controller Reset clears items and history.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.ExternalHardware;
using MELMELIA.Win32;

namespace MELMELIA.Controls.NetlistElement {
    public class NetlistElementComboBox : ComboBox {
        /// <summary>
        /// Reflection handle to a non-public edit-box field of ComboBox; it is null if the field is
        /// absent, and ShowHint then does nothing.
        /// </summary>
        private static readonly FieldInfo m_underlyingTextBoxField =
                            typeof(ComboBox).GetField("childEdit",
                                              BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Raised through ChangeItemSelected with the current Tag; a repeat for the same tag
        /// happens only when the submit is forced.
        /// </summary>
        public event Action<IDescriptor> ItemSelected;

        public event Action<IDescriptor> TagChanged;

        /// <summary>
        /// When true, Enter is passed on to base key handling after submitting, instead of being
        /// consumed.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool IsDGVEditingControl { get; set; }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowRecentHistory { get; set; }

        [Browsable(true)]
        [DefaultValue(true)]
        public bool IncludeBoardNames { get; set; } = true;

        [Browsable(true)]
        [DefaultValue(10)]
        public int RecentHistoryCount { get; set; } = 10;

        [Browsable(true)]
        [DefaultValue(100)]
        public int MaxItemCount { get; set; } = 100;

        /// <summary>
        /// Fonts for owner drawing: the bold one renders each row's BoldString and the regular one
        /// the text around it; both are disposed in Dispose.
        /// </summary>
        private readonly Font m_boldFont = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
        private readonly Font m_standardFont = new Font(SystemFonts.DefaultFont, FontStyle.Regular);

        private INetlistElementController m_controller;
        /// <summary>
        /// Set by ForceSubmit and by Enter so that ChangeItemSelected raises ItemSelected even for
        /// an unchanged tag; it is cleared after each such call.
        /// </summary>
        private bool m_forceItemSelected;
        /// <summary>
        /// Last tag reported through ItemSelected, used to suppress duplicate notifications.
        /// </summary>
        private object m_lastItemSelected;
        private string m_hint;

        /// <summary>
        /// Recent-history rows, oldest first; they are also appended to Items after a blank
        /// separator, so they always sit at the end of the list.
        /// </summary>
        private readonly List<NetlistElementDropDownItem> m_historyList = new List<NetlistElementDropDownItem>();

        public NetlistElementComboBox() {
            // Fixed owner-draw mode routes rendering through OnDrawItem and OnMeasureItem.
            DrawMode = DrawMode.OwnerDrawFixed;
            FormattingEnabled = true;
            DropDownWidth = 300;
            ResetPrivateMembers();
        }

        public void ForceSubmit() {
            m_forceItemSelected = true;
            Submit();
        }

        /// <summary>
        /// Only one subscription to Reset can exist because a second call throws; Dispose removes
        /// that subscription.
        /// </summary>
        public void SetController(INetlistElementController controller) {
            if (m_controller != null) {
                throw new InvalidOperationException("Can only set controller once");
            }
            m_controller = controller ?? throw new ArgumentNullException(nameof(controller));
            m_controller.Reset += OnControllerReset;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IDescriptor Tag {
            get => base.Tag as IDescriptor;
            // With a controller set, the text is rendered from the descriptor and includes the
            // board name when the controller displays boards or the board is in
            // ExternalBoards.Boards. Without a controller, only the tag changes.
            set {
                if (m_controller != null) {
                    base.Text = value == null ? string.Empty : value.ToString(m_controller.AreBoardsDisplayed || ExternalBoards.Boards.Contains(value.BoardName));
                }
                InternalSetTag(value);
            }
        }

        public override string Text {
            get => base.Text;
            set {
                base.Text = value;
                // Design mode and an open ControlUpdater scope skip the re-search, so programmatic
                // updates made inside SelectIndex do not re-enter here.
                if (Melmelia.InDesignMode) return;                
                if (ControlUpdater.Updating) return;
                // While the list is open, only the tag is re-derived. Otherwise the list is
                // refreshed without opening it, and the caret moves to the end.
                if (DroppedDown) {
                    UpdateTag();
                }
                else {
                    if (m_controller != null) {
                        UpdateComboBox(false);
                    }
                    Select(Text.Length, Text.Length);
                }
            }
        }

        [Browsable(true)]
        [DefaultValue(null)]
        public string Hint {
            get => m_hint;
            set {
                m_hint = value;
                ShowHint();
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        public bool ShowHintOnFocus { get; set; }

        public override int SelectedIndex
        {
            // An empty list reports -1 whatever the base control holds.
            get => Items.Count > 0 ? base.SelectedIndex : -1;
            set => base.SelectedIndex = value;
        }

        private void Submit() {
            // With nothing selected, the first row is taken only if SelectIndex accepts it as a
            // match, so an informational row is not submitted this way.
            if(SelectedIndex == -1 && Items.Count > 0) {
                var item = Items[0] as NetlistElementDropDownItem;
                if (item != null)
                    SelectIndex(0);
            }
            var selectedItem = SelectedItem as NetlistElementDropDownItem;
            if (selectedItem != null) {
                base.Text = selectedItem.ToString();
                InternalSetTag(selectedItem.Item);
            }
            if (ItemSelected != null) {
                ChangeItemSelected();
            }
            
            // History grows only for a selected row that carries an Item whose tag is not already
            // in the history.
            if (SelectedIndex != -1 && ShowRecentHistory) {
                bool itemPresentOrNoMatchItem = true;
                var selectedNetlistItem = SelectedItem as NetlistElementDropDownItem;
                if (selectedNetlistItem == null || selectedNetlistItem.Item == null) {
                    itemPresentOrNoMatchItem = false;
                }
                else {
                    itemPresentOrNoMatchItem = m_historyList.All(x => !Equals(x.Item, Tag));
                }
                if (itemPresentOrNoMatchItem) {
                    // remove items from the end if necessary
                    if (m_historyList.Count == RecentHistoryCount) {
                        Items.RemoveAt(Items.Count - RecentHistoryCount);
                        m_historyList.RemoveAt(0);
                    }
                    else if (m_historyList.Count == 0) {
                        // The first history entry also adds an empty separator row.
                        Items.Add("");
                    }
                    // The history row prefixes the display parts with "Recent history: " and
                    // passes along the selected row's Item, so submitting it later sets the same
                    // tag.
                    var newLocal = new NetlistElementDropDownItem(
                        "Recent history: " + selectedNetlistItem.LhsString + selectedNetlistItem.BoldString + selectedNetlistItem.RhsString,
                        null, null, selectedNetlistItem.ToString(),
                        selectedNetlistItem.Item);
                    m_historyList.Add(newLocal);
                    Items.Add(newLocal);
                }
            }
        }

        private void OnControllerReset(object sender, EventArgs e) {
            ResetPrivateMembers();
        }

        /// <summary>
        /// Runs from the constructor and on controller Reset; clears the selection memory, the
        /// history and all items.
        /// </summary>
        private void ResetPrivateMembers() {
            m_forceItemSelected = false;
            m_lastItemSelected = null;
            m_historyList.Clear();
            Items.Clear();
        }

        /// <summary>
        /// Measures the font's own name as sample text; OnMeasureItem uses the result for every
        /// row.
        /// </summary>
        private SizeF GetFontSize(Font font) {
            using (Graphics g = CreateGraphics()) {
                return g.MeasureString(font.Name, font);
            }
        }

        /// <summary>
        /// allowToDropDown is true only for typing, from OnTextUpdate. Other callers pass false,
        /// and afterwards the previous index is reselected, or the first row when none was
        /// selected, if that row is a match.
        /// </summary>
        private void UpdateComboBox(bool allowToDropDown) {
            int oldIndex = SelectedIndex;
            // Skips the update when the caret or selection lies outside the text.
            if(Text.Length < 0 || 
                (SelectionStart < 0 || SelectionStart > Text.Length) || 
                Math.Abs(SelectionLength) > Text.Length)
            {
                return;
            }

            // End of the current selection, clamped to the text length; the caret is put back
            // there after the rows are rebuilt.
            int selective = SelectionStart + SelectionLength;
            if(Text.Length < selective) {
                selective = Text.Length;
            }
            string textEntered = Text;
            using (new ComboBoxUpdater(this)) {

                Invalidate();
                // Empty text closes the list and leaves only the recent history; UpdateTag then
                // derives the tag from what remains.
                if (string.IsNullOrEmpty(Text)) {
                    DroppedDown = false;
                    Items.Clear();
                    AddRecentHistory();
                    UpdateTag();
                    return;
                }
                else {
                    // Opening the list is followed by writing the captured text back into the box.
                    if (!DroppedDown && allowToDropDown) {
                        DroppedDown = true;
                        Cursor.Current = Cursors.Default;
                        base.Text = textEntered;
                    }
                    RecalculateItems(textEntered);
                    Select(selective, 0);
                    UpdateTag();
                }
            }
            if(!allowToDropDown) {
                SelectIndex(oldIndex < 0 ? 0 : oldIndex);
            }
        }

        private void RecalculateItems(string textEntered) {
            bool tooManyCalled;
            // The controller search is bounded by MaxItemCount. When it reports too many results,
            // or returns none, one informational row is appended.
            var itemsFound = m_controller.Search(MaxItemCount, textEntered, out tooManyCalled, IncludeBoardNames);
            if (tooManyCalled) {
                itemsFound = itemsFound.Concat(new[] { new NetlistElementDropDownItem("Too many matches, narrow search criteria") });
            }
            else if(!itemsFound.Any()) {
                itemsFound = itemsFound.Concat(new[] { new NetlistElementDropDownItem("No matches found for '" + textEntered + '\'') });
            }
            Items.Clear();
            Items.AddRange(itemsFound.ToArray());
            AddRecentHistory();
        }

        private void AddRecentHistory() {
            // A blank row separates history from the results only when results exist.
            if (ShowRecentHistory && m_historyList.Count > 0) {
                if (Items.Count > 0) {
                    Items.Add(new NetlistElementDropDownItem(""));
                }
                foreach (var history in m_historyList) {
                    Items.Add(history);
                }
            }
        }

        /// <summary>
        /// Selects only rows that are matches, and only when the index actually changes. The
        /// ControlUpdater scope makes Text and OnTextChanged skip their re-search.
        /// </summary>
        private void SelectIndex(int index) {
            if (Items.Count > index) {
                var item = Items[index] as NetlistElementDropDownItem;
                if (item != null && item.IsMatch && SelectedIndex != index) {
                    using (new ControlUpdater()) {
                        SelectedIndex = index;
                    }
                }
            }
        }

        /// <summary>
        /// The tag comes from the selected row or, with nothing selected, from the first row only
        /// if it is a perfect match; otherwise it becomes null.
        /// </summary>
        private void UpdateTag() {
            NetlistElementDropDownItem item = null;
            if (SelectedIndex > -1) {
                item = SelectedItem as NetlistElementDropDownItem;
            }
            else if(Items.Count > 0) {
                var bestmatch = Items[0] as NetlistElementDropDownItem;
                if(bestmatch != null && bestmatch.IsPerfectMatch) {
                    item = bestmatch;
                }
            }
            if(item == null) {
                InternalSetTag(null);
            }
            else {
                InternalSetTag(item.Item);
            }
        }

        private void InternalSetTag(object newTag) {
            // The Equals check keeps TagChanged from firing for an unchanged tag, including a
            // change from null to null.
            if (!Equals(newTag, Tag)) {
                base.Tag = newTag;
                TagChanged?.Invoke(Tag);
            }
        }

        private void ChangeItemSelected() {
            // Example: submitting tag A twice raises ItemSelected once, unless the second submit
            // comes from Enter or ForceSubmit.
            if (!Equals(m_lastItemSelected, Tag) || m_forceItemSelected) {
                m_lastItemSelected = Tag;
                ItemSelected?.Invoke(Tag);
            }
            m_forceItemSelected = false;
        }

        private void ShowHint() {
            // Before the handle exists nothing is sent; OnHandleCreated repeats the call.
            if(IsHandleCreated) {
                if (m_underlyingTextBoxField?.GetValue(this) is NativeWindow textbox) {
                    // EM_SETCUEBANNER with wParam 1 keeps the hint visible while the box has
                    // focus.
                    _ = User.SendMessage(textbox.Handle, WindowsMessage.EmSetCueBanner, ShowHintOnFocus ? 1 : 0, m_hint);
                }
            }
        }

        private void RemoveSelectionIfDisabled() {
            if (!Enabled) {
                Select(0, 0);
            }
        }

        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            ShowHint();
        }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            RemoveSelectionIfDisabled();
        }

        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            // After the base has processed this message, a disabled box with text clears its
            // selection.
            if(m.Msg == 0x47 && Text.Length > 0) {
                RemoveSelectionIfDisabled();
            }
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            // Typing is handled by OnTextUpdate, so only changes made while the list is closed and
            // outside updater scopes refresh here, without opening the list.
            if (Melmelia.InDesignMode || ControlUpdater.Updating || DroppedDown) return;
            UpdateComboBox(false);
        }

        protected override void OnTextUpdate(EventArgs e) {
            base.OnTextUpdate(e);
            UpdateComboBox(true);
        }
        
        protected override void OnSelectionChangeCommitted(EventArgs e) {
            base.OnSelectionChangeCommitted(e);
            // After a committed choice, the list is refreshed for the new text without opening it.
            Submit();

            UpdateComboBox(false);
        }

        protected override void OnDrawItem(DrawItemEventArgs e) {
            // Each row is drawn as three runs: left text in regular, the bold part, then the rest
            // in regular, each offset by the measured widths of the runs before it.
            e.DrawBackground();
            var item = e.Index < 0 ? null : Items[e.Index] as NetlistElementDropDownItem;
            if(item != null) {
                e.Graphics.DrawString(item.LhsString, m_standardFont, SystemBrushes.WindowText, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                var meter0 = e.Graphics.MeasureString(item.LhsString, m_standardFont);
                e.Graphics.DrawString(item.BoldString, m_boldFont, SystemBrushes.WindowText, new RectangleF(e.Bounds.X + meter0.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                var meter1 = e.Graphics.MeasureString(item.BoldString, m_boldFont);
                e.Graphics.DrawString(item.RhsString, m_standardFont, SystemBrushes.WindowText, new RectangleF(e.Bounds.X + meter0.Width + meter1.Width, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                var meter2 = e.Graphics.MeasureString(item.RhsString, m_standardFont);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e) {
            // Every row gets the height measured for the regular font.
            var size = GetFontSize(m_standardFont);
            e.ItemHeight = (int)size.Height;
            e.ItemWidth = (int)size.Width;
            base.OnMeasureItem(e);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
            if (msg.Msg == 0x100 || msg.Msg == 0x104) { // WM_KEYDOWN || WM_SYSKEYDOWN
                switch (keyData) {
                    // Period completes the text from the selected row and puts the caret at the
                    // end, then still falls through to base processing.
                    case Keys.OemPeriod: {
                            if (SelectedIndex > -1) {
                                var item = SelectedItem as NetlistElementDropDownItem;
                                if (item != null && (item.IsMatch || item.Item != null)) {
                                    base.Text = item.ToString();
                                    SelectionStart = Text.Length;
                                    SelectionLength = 0;
                                }
                            }
                            break;
                        }
                    case Keys.Up:
                    case Keys.Down:
                        if (!DroppedDown) {
                            DroppedDown = true;
                        }
                        break;
                    // Enter forces ItemSelected even for an unchanged tag; outside a grid editing
                    // control the key is consumed.
                    case Keys.Return:
                        m_forceItemSelected = true;
                        if (DroppedDown) {
                            DroppedDown = false;
                            SelectAll();
                        }
                        Submit();
                        if (!IsDGVEditingControl) {
                            return true;
                        }
                        break;
                    // Word-deleting shortcuts are consumed so the base control does not also
                    // handle them.
                    case Keys.Back | Keys.Control:
                        TextEditShortcuts.DeletePreviousWord(this);
                        return true;
                    case Keys.Delete | Keys.Control:
                        TextEditShortcuts.DeleteNextWord(this);
                        return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                m_standardFont.Dispose();
                m_boldFont.Dispose();
                if(m_controller != null) {
                    // Unsubscribing removes the controller's reference to this control.
                    m_controller.Reset -= OnControllerReset;
                }
            }
            base.Dispose(disposing);
        }
    }
}
