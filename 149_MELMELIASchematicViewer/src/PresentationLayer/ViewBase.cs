/*
 * Provides the dockable PDF viewing pane that schematic views build on. It hosts a PdfViewer
 * together with a hidden menu, a hidden toolbar of page and zoom controls (handed out through
 * GetMergingToolStrip), a context menu and a status bar. Derived classes call LoadPdfs, which
 * creates the viewer, loads the files and then sets up the status text, the tool check marks and
 * the text search controller, in that order. Menu and toolbar handlers forward to the viewer and
 * refresh the matching check marks, and viewer events flow back to update the page, zoom and
 * search status. Key presses are normalised in ProcessCmdKey and offered to a shared command key
 * processor before normal shortcut handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Controls;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Docking;
using MELMELIA.IO;
using MELMELIA.SchematicViewer.BusinessLayer;
using MELMELIA.SchematicViewer.BusinessLayer.Search;
using MELMELIA.SchematicViewer.Properties;
using MELMELIA.WinForms;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    /// <summary>
    /// These attributes let design-time tooling create ConcreteViewBase in place of this abstract
    /// class.
    /// </summary>
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteViewBase))]
    internal abstract class ViewBase : DockContent
    {
        #region Member constants

        /// <summary>
        /// Bookmarked zoom steps in percent, offered by the zoom picker. The first and last entries
        /// equal the picker's MinimumZoom and MaximumZoom set in InitaliseZoomPicker.
        /// </summary>
        private readonly List<decimal> m_zoomLevels =
            new List<decimal>
            {
                25, 50, 75, 100, 150, 200, 400, 800, 1600, 3200
            };

        #endregion Member constants

        #region Member fields

        /// <summary>
        /// Every key that reaches ProcessCmdKey is offered to this processor, after remapping,
        /// before the form's own shortcut handling.
        /// </summary>
        private readonly IGlobalCommandKeyProcessor m_commandKeyProcessor;

        /// <summary>
        /// Null until InitialisePdfViewer runs, so members that use it without a null check must
        /// not run before LoadPdfs.
        /// </summary>
        protected PdfViewer m_viewer;
        /// <summary>
        /// Created by InitialiseTextSearchControl with MergeAction Insert at MergeIndex 1, so a
        /// merge places it in the second position of the target strip.
        /// </summary>
        protected ToolStripTextSearch m_textSearchControl;

        #endregion Member fields

        #region Constructors

        /// <summary>
        /// InitializeComponent must run first because InitaliseZoomPicker uses m_zoomControl. The
        /// picker's CurrentZoomLevel delegate reads m_viewer only when it is called, so the viewer
        /// can be created later.
        /// </summary>
        public ViewBase(IGlobalCommandKeyProcessor commandKeyProcessor)
        {
            InitializeComponent();
            InitaliseZoomPicker();
            m_commandKeyProcessor = commandKeyProcessor;
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Raised by ActivateSearch after ActiveSearchControl has been replaced.
        /// </summary>
        public event EventHandler ActiveSearchControlChanged;

        #endregion Events

        #region Properties

        public ToolStripSearch ActiveSearchControl { get; protected set; }

        /// <summary>
        /// Passed to the ToolStripTextSearch constructor, so it must be set before LoadPdfs if the
        /// search control is to receive it.
        /// </summary>
        public XJForm OwnerForm { get; set; }
        #endregion Properties
        #region Public methods

        /// <summary>
        /// Position 1 of MergingToolStrip is treated as the search slot. Whatever item sits there
        /// is removed and the active search control is inserted in its place. Nothing changes when
        /// no search is active or the control is already in that slot.
        /// </summary>
        public ToolStrip GetMergingToolStrip()
        {
            if (ActiveSearchControl != null && MergingToolStrip.Items[1] != ActiveSearchControl)
            {
                MergingToolStrip.Items.RemoveAt(1);
                MergingToolStrip.Items.Insert(1, ActiveSearchControl);
            }
            return MergingToolStrip;
        }

        #endregion Public methods

        #region Protected properties

        /// <summary>
        /// Becomes true on the viewer's first ZoomChanged event, and nothing in this class sets it
        /// back to false.
        /// </summary>
        protected bool UserSetZoom { get; private set; }

        /// <summary>
        /// Used by ProcessCmdKey to decide whether navigation keys belong to a text box or to page
        /// navigation. When no search control has been activated yet, only the zoom picker and
        /// page number box are considered.
        /// </summary>
        protected virtual bool EditingText
        {
            get { return m_zoomControl.ZoomPicker.Focused || m_pageNumberTextBox.Focused || (ActiveSearchControl != null && ActiveSearchControl.Focused); }
        }

        #endregion Protected properties

        #region Protected methods

        /// <summary>
        /// The order matters. The viewer must exist before documents load, and InitialiseControls
        /// reads the viewer's page and zoom and builds the search controller from it, so it runs
        /// only after loading. Focus is given to the viewer last.
        /// </summary>
        protected void LoadPdfs(IEnumerable<MelmeliaFile> files)
        {
            InitialisePdfViewer();
            m_viewer.LoadDocuments(files);
            InitialiseControls();
            m_viewer.SetFocus();
        }

        protected void MergeToolStrip(ToolStrip toolStrip)
        {
            MergingToolStrip.Merge(toolStrip);
        }

        protected void MergeMenu(MenuStrip menu)
        {
            m_menu.Merge(menu);
        }

        protected void MergeContextMenu(ContextMenuStrip menu)
        {
            m_viewContextMenuStrip.Merge(menu);
        }

        /// <summary>
        /// Binds a new controller to the current m_viewer, so it must run after
        /// InitialisePdfViewer. Each call replaces both the controller and the search control.
        /// </summary>
        protected void InitialiseTextSearchControl()
        {
            m_textSearchController = new TextSearchController(m_viewer);
            m_textSearchControl = new ToolStripTextSearch(OwnerForm,  m_textSearchController) { MergeAction = MergeAction.Insert, MergeIndex = 1 };
        }

        /// <summary>
        /// New viewers start with the hand tool and single continuous display. BringToFront moves
        /// the Fill-docked viewer to the front of the z-order; WinForms docks that control last, so
        /// it fills only the space left by the status bar and strips.
        /// </summary>
        protected void InitialisePdfViewer()
        {
            m_viewer = new PdfViewer
            {
                Dock = DockStyle.Fill
            };
            m_viewer.PageNumberChanged += pageView_PageNumberChanged;
            m_viewer.TextSearchResultChanged += pageView_TextSearchResultChanged;
            m_viewer.ZoomChanged += pageView_ZoomChanged;
            m_viewer.MouseUp += pageView_MouseUp;

            m_viewer.ContextMenuStrip = m_viewContextMenuStrip;
            m_viewer.Cursor = Cursors.Default;
            m_viewer.CursorTool = PdfTool.Hand;
            m_viewer.PageDisplay = PageDisplay.SingleContinuous;
            m_viewer.SearchStatusWatcher = m_searchWatcher;

            Controls.Add(m_viewer);
            m_viewer.BringToFront();
        }

        /// <summary>
        /// Overrides should call this base method, because it creates m_textSearchController, which
        /// page-change events dereference.
        /// </summary>
        protected virtual void InitialiseControls()
        {
            UpdateStatusFileAndPage();
            UpdateStatusZoom();
            RefreshCursorToolButtons();
            RefreshPageDisplayButtons();
            InitialiseTextSearchControl();
        }

        /// <summary>
        /// searchControl must not be null, because SelectSearchBox is called on it to move the
        /// keyboard focus into the new search box after listeners have been told of the change.
        /// </summary>
        protected void ActivateSearch(ToolStripSearch searchControl)
        {
            if (ActiveSearchControl != null)
            {
                ActiveSearchControl = null;
            }
            ActiveSearchControl = searchControl;
            if (ActiveSearchControlChanged != null)
            {
                ActiveSearchControlChanged(this, EventArgs.Empty);
            }
            searchControl.SelectSearchBox();
        }

        /// <summary>
        /// Click handler for the Go To Page menu item; it does nothing unless a derived class
        /// overrides it.
        /// </summary>
        protected virtual void m_pageToolStripMenuItem_Click(object sender, EventArgs e) { }

        /// <summary>
        /// Bound through the Find Next menu item, whose shortcut is F3. Does nothing if no search
        /// has been activated.
        /// </summary>
        protected virtual void OnFindNext()
        {
            if (ActiveSearchControl != null)
            {
                ActiveSearchControl.FindNext();
            }
        }

        /// <summary>
        /// Bound through the Find Previous menu item, whose shortcut is Shift+F3.
        /// </summary>
        protected virtual void OnFindPrevious()
        {
            if (ActiveSearchControl != null)
            {
                ActiveSearchControl.FindPrevious();
            }
        }

        public void Print()
        {
            m_viewer.Print();
        }

        /// <summary>
        /// Off the UI thread the action is queued with BeginInvoke and the caller returns before
        /// the control changes. On the UI thread it runs at once.
        /// </summary>
        private void UiInvoke(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// Update the 'Current File and Page' status bar text.  Do not use while a search is in progress!
        /// </summary>
        protected void UpdateStatusFileAndPage()
        {
            Pdf pdf;
            // Translates the viewer's page number through MergedPdfInfo into a page number and its
            // Pdf, so the status shows the page within that file over pdf.PageCount.
            int pageNo = m_viewer.MergedPdfInfo.GetPdfPage(m_viewer.PageNumber, out pdf);
            // The search overload writes "Search Result: x/y" when it has results, and that text
            // is kept here on page changes. The "No search results" text has a lowercase "search",
            // so the Contains check does not match it and this method overwrites it.
            if (!m_statusCurrentFileAndPage.Text.Contains("Search"))
            {
                UiInvoke(() => m_statusCurrentFileAndPage.Text = 
                    string.Format("File: {0}      Page: {1}/{2}", Path.GetFileName(pdf.Path), pageNo, pdf.PageCount));
            }
            UiInvoke(() => m_pagesLabel.Text = string.Format("/ {0}", m_viewer.PageCount));
        }

        /// <summary>
        /// For example, with 3 of 7 results and pinName "X", the text reads "File: a.pdf      Page:
        /// 2/10      Search Result: 3/7 (showing X)". With zero results, "No search results"
        /// follows the page part instead, and pinName is ignored.
        /// </summary>
        protected void UpdateStatusFileAndPage(int searchProgress, int numSearchResults, string pinName = null)
        {
            int pageNo = m_viewer.MergedPdfInfo.GetPdfPage(m_viewer.PageNumber, out Pdf pdf);
            string statusText = string.Format("File: {0}      Page: {1}/{2}      ", Path.GetFileName(pdf.Path), pageNo, pdf.PageCount);
            if (numSearchResults > 0)
            {
                statusText += string.Format("Search Result: {0}/{1}", searchProgress, numSearchResults);
                if (pinName != null)
                {
                    statusText += " (showing " + pinName + ")";
                }
            }
            else
            {
                statusText += "No search results";
            }
            UiInvoke(() => m_statusCurrentFileAndPage.Text = statusText);
            UiInvoke(() => m_pagesLabel.Text = string.Format("/ {0}", m_viewer.PageCount));
        }

        /// <summary>
        /// The viewer's zoom is a fraction, so a level of 1.234 is shown as "123.4%". That text
        /// goes to both the status bar and the zoom picker.
        /// </summary>
        private void UpdateStatusZoom()
        {
            UiInvoke(() => 
            {
                string newZoomText = string.Format("{0:0.0}%", m_viewer.ZoomLevel * 100);
                m_statusZoomLevel.Text = "Zoom: " + newZoomText;
                m_zoomControl.ZoomPicker.Text = newZoomText;
            });
        }

        /// <summary>
        /// The flags pick which viewer colour is edited, and isNetlistSearch wins if both are true.
        /// The dialog's custom colours are stored back into m_customColours, so they carry over
        /// between dialogs of this view. Cancelling leaves all colours and the button unchanged.
        /// </summary>
        protected virtual void SetSearchResultHighlightColour(ToolStripButton button, bool isNetlistSearch, bool isPinSearch)
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                if (isNetlistSearch)
                {
                    colorDialog.Color = m_viewer.NetlistHighlightColour;
                }
                else if (isPinSearch)
                {
                    colorDialog.Color = m_viewer.PinHighlightColour;
                }
                else
                {
                    colorDialog.Color = m_viewer.TextHighlightColour;
                }
                colorDialog.CustomColors = m_customColours;
                if (colorDialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (isNetlistSearch)
                    {
                        m_viewer.NetlistHighlightColour = colorDialog.Color;
                    }
                    else if (isPinSearch)
                    {
                        m_viewer.PinHighlightColour = colorDialog.Color;
                    }
                    else
                    {
                        m_viewer.TextHighlightColour = colorDialog.Color;
                    }
                    m_customColours = colorDialog.CustomColors;
                    SetButtonColour(button, colorDialog.Color);
                }
            }
        }

        /// <summary>
        /// Replaces the button image with a bitmap of the same size filled entirely with the chosen
        /// colour.
        /// </summary>
        protected void SetButtonColour(ToolStripButton button, Color colour)
        {
            Bitmap newImage = new Bitmap(button.Image.Width, button.Image.Height);
            using (Graphics graphics = Graphics.FromImage(newImage))
            {
                using (SolidBrush brush = new SolidBrush(colour))
                {
                    graphics.FillRectangle(brush, 0, 0, newImage.Width, newImage.Height);
                }
            }
            button.Image = newImage;
        }

        #endregion Protected methods

        #region Event handling

        /// <summary>
        /// Passes focus on to the viewer so that keys go to page navigation rather than to the
        /// empty pane.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            if (m_viewer != null)
            {
                m_viewer.SetFocus();
            }
        }

        /// <summary>
        /// Keeps the dock tab caption equal to the window text.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            TabText = Text;
        }

        /// <summary>
        /// Resize can happen before LoadPdfs or after the viewer is disposed, so the viewer is
        /// checked first.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (m_viewer != null && !m_viewer.IsDisposed)
            {
                UpdateStatusZoom();
            }
        }

        /// <summary>
        /// Oemplus and OemMinus become Add and Subtract, so Ctrl with the main-keyboard plus or
        /// minus matches the zoom and rotate shortcuts defined with numeric-pad keys. When no text
        /// box is being edited, PageUp, PageDown, Home and End are passed through
        /// Without(Keys.Shift) and With(Keys.Control) before reaching the command key processor.
        /// Returning true stops further handling; otherwise the base class handles menu shortcuts.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Oemplus: keyData = keyData.RemapTo(Keys.Add); break;
                case Keys.OemMinus: keyData = keyData.RemapTo(Keys.Subtract); break;
                case Keys.PageUp:
                case Keys.PageDown:
                case Keys.End:
                case Keys.Home: keyData = EditingText ? keyData : keyData.Without(Keys.Shift).With(Keys.Control); break;
            }

            if (m_commandKeyProcessor.ProcessCommandKey(keyData))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void m_findNextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnFindNext();
        }

        private void m_findPrevToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnFindPrevious();
        }

        private void pageView_MouseUp(object sender, MouseEventArgs e)
        {
            UpdateStatusZoom();
        }

        /// <summary>
        /// Any zoom change reported by the viewer marks the zoom as set by the user.
        /// </summary>
        private void pageView_ZoomChanged(object sender, EventArgs e)
        {
            UserSetZoom = true;
            UpdateStatusZoom();
        }

        private void m_handToolButton_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.Hand);
        }

        /// <summary>
        /// Bound to the page-down button, whose tooltip reads "Next Page".
        /// </summary>
        private void m_pageUp_Click(object sender, EventArgs e)
        {
            GoToNextPage();
        }

        /// <summary>
        /// Bound to the page-up button, whose tooltip reads "Previous Page".
        /// </summary>
        private void m_pageDown_Click(object sender, EventArgs e)
        {
            GoToPreviousPage();
        }

        private void m_zoomInTool_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.ZoomIn);
        }

        private void m_printButton_Click(object sender, EventArgs e)
        {
            Print();
        }

        private void fitToWidthToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.ZoomFitWidth();
        }

        private void fitToHeightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.ZoomFitHeight();
        }

        private void fitToPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.ZoomFitPage();
        }

        /// <summary>
        /// Handler for the context menu's "Zoom Fit To Page" item; it does the same as the menu's
        /// "Fit To Page" item.
        /// </summary>
        private void zoomFitToPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.ZoomFitPage();
        }

        /// <summary>
        /// Rotates all pages, then calls the OnAllPagesRotated hook for derived classes.
        /// </summary>
        private void clockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.RotateClockwise();
            OnAllPagesRotated();
        }

        private void antiClockwiseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.RotateAntiClockwise();
            OnAllPagesRotated();
        }

        /// <summary>
        /// Keeps the status bar, the page number box and the search controller's StartPage in step
        /// with the viewer's current page.
        /// </summary>
        private void pageView_PageNumberChanged(object sender, EventArgs e)
        {
            using (new ControlUpdater())
            {
                UpdateStatusFileAndPage();
                m_pageNumberTextBox.Text = m_viewer.PageNumber.ToString();
                m_textSearchController.StartPage = m_viewer.PageNumber;
            }
        }

        /// <summary>
        /// Reports the controller's progress without a pin name, so the status never shows the
        /// "(showing ...)" part from here.
        /// </summary>
        protected void pageView_TextSearchResultChanged(object sender, EventArgs e)
        {
            UpdateStatusFileAndPage(m_textSearchController.SearchProgress, m_textSearchController.NumSearchResults);
        }

        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_zoomControl.ZoomPicker.ZoomIn();
        }

        private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_zoomControl.ZoomPicker.ZoomOut();
        }

        private void m_toolStripButtonCursor_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.None);
        }

        private void m_toolstripButtonSelectText_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.SelectText);
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.SelectAllText();
        }

        private void deselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.ClearHighlightedText();
        }

        private void m_toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            CopySelectedText();
        }

        private void m_copyTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CopySelectedText();
        }

        private void m_pointerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.None);
        }

        private void m_textSelectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.SelectText);
        }

        private void m_panToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.Hand);
        }

        private void m_zoomInToolStripMenuItemMenu_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.ZoomIn);
        }

        private void m_zoomOutToolStripMenuItemMenu_Click(object sender, EventArgs e)
        {
            SetCursorTool(PdfTool.ZoomOut);
        }

        private void m_singlePageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPageDisplay(PageDisplay.Single);
        }

        private void m_singleContinuousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPageDisplay(PageDisplay.SingleContinuous);
        }

        private void m_facingPagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPageDisplay(PageDisplay.Facing);
        }

        private void m_facingContinuousToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetPageDisplay(PageDisplay.FacingContinuous);
        }

        private void m_firstPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoToFirstPage();
        }

        private void m_previousPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoToPreviousPage();
        }

        private void m_nextPageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoToNextPage();
        }

        private void m_lastToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GoToLastPage();
        }

        /// <summary>
        /// Rotates only the current page, then calls the OnPageRotated hook.
        /// </summary>
        private void m_pageClockwiseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.RotatePageClockwise();
            OnPageRotated();
        }

        private void m_pageAntiClockwiseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_viewer.RotatePageAntiClockwise();
            OnPageRotated();
        }

        /// <summary>
        /// The picker works in percent and the viewer in fractions, so a picked 150 becomes 1.5.
        /// </summary>
        private void ZoomPicker_ZoomSelected(object sender, ZoomSelectedEventArgs e)
        {
            if (!m_viewer.IsDisposed)
            {
                m_viewer.ZoomLevel = (double)e.ZoomLevel * 0.01;
            }
        }

        protected virtual void OnPageRotated()
        {
        }

        protected virtual void OnAllPagesRotated()
        {
        }

        /// <summary>
        /// Acts only on a plain Enter, since KeyData must equal Keys.Return exactly. With 10 pages,
        /// "7" jumps to page 7. Text such as "12", "0" or "abc" restores the current page number
        /// and selects it all so it can be typed over.
        /// </summary>
        private void m_pageNumberTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                int pageNumber = 0;
                bool validNumber = int.TryParse(m_pageNumberTextBox.Text, out pageNumber);
                if (validNumber)
                {
                    if (pageNumber < 1 || pageNumber > m_viewer.PageCount)
                    {
                        validNumber = false;
                    }
                }

                if (validNumber)
                {
                    m_viewer.PageNumber = pageNumber;
                }
                else
                {
                    m_pageNumberTextBox.Text = m_viewer.PageNumber.ToString();
                    m_pageNumberTextBox.SelectionStart = 0;
                    m_pageNumberTextBox.SelectionLength = m_pageNumberTextBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// The clicked button is passed along so that its image can show the chosen text highlight
        /// colour.
        /// </summary>
        private void m_buttonTextColour_Click(object sender, EventArgs e)
        {
            SetSearchResultHighlightColour(sender as ToolStripButton, false, false);
        }

        /// <summary>
        /// Copy Text is enabled only while the viewer has selected text.
        /// </summary>
        private void m_viewContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            m_copyTextContextMenu.Enabled = !string.IsNullOrEmpty(m_viewer.SelectedText);
        }

        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            m_toolStripMenuItemCopy.Enabled = !string.IsNullOrEmpty(m_viewer.SelectedText);
        }

        #endregion Event handling

        #region Private methods

        private void GoToFirstPage()
        {
            m_viewer.GoToFirstPage();
        }

        private void GoToLastPage()
        {
            m_viewer.GoToLastPage();
        }

        private void GoToPreviousPage()
        {
            m_viewer.GoToPreviousPage();
        }

        private void GoToNextPage()
        {
            m_viewer.GoToNextPage();
        }

        private void InitaliseZoomPicker()
        {
            m_zoomControl.ZoomPicker.Font = new Font("Segoe UI", 12f);
            m_zoomControl.ZoomPicker.UseLargeIcons(true);
            m_zoomControl.ZoomPicker.ZoomSelected += ZoomPicker_ZoomSelected;
            m_zoomControl.ZoomPicker.MinimumZoom = 25;
            m_zoomControl.ZoomPicker.MaximumZoom = 3200;
            // Reports the viewer's zoom in whole percent, for example 1.234 becomes 123.
            m_zoomControl.ZoomPicker.CurrentZoomLevel = () => { return (decimal)Math.Round(m_viewer.ZoomLevel * 100); };
            m_zoomControl.ZoomPicker.SetBookmarkedZoomLevels(m_zoomLevels.ToArray());
        }

        /// <summary>
        /// Sets the viewer's tool, then refreshes the check marks so the menus match it.
        /// </summary>
        private void SetCursorTool(PdfTool tool)
        {
            m_viewer.CursorTool = tool;
            RefreshCursorToolButtons();
        }

        private void SetPageDisplay(PageDisplay pageDisplay)
        {
            m_viewer.PageDisplay = pageDisplay;
            RefreshPageDisplayButtons();
        }

        /// <summary>
        /// Only the hand, text selection and zoom-in tools have menu items. With PdfTool.None or
        /// ZoomOut every item is left unchecked.
        /// </summary>
        private void RefreshCursorToolButtons()
        {
            PdfTool cursorTool = m_viewer.CursorTool;

            m_panToolStripMenuItem.Checked = cursorTool == PdfTool.Hand;
            m_textSelectionToolStripMenuItem.Checked = cursorTool == PdfTool.SelectText;
            m_zoomInToolStripMenuItemMenu.Checked = cursorTool == PdfTool.ZoomIn;

            m_panToolContextMenu.Checked = cursorTool == PdfTool.Hand;
            m_textSelectionToolContextMenu.Checked = cursorTool == PdfTool.SelectText;
            m_zoomInToolContextMenu.Checked = cursorTool == PdfTool.ZoomIn;
        }

        private void RefreshPageDisplayButtons()
        {
            PageDisplay pageDisplay = m_viewer.PageDisplay;

            m_singlePageToolStripMenuItem.Checked = pageDisplay == PageDisplay.Single;
            m_singleContinuousToolStripMenuItem.Checked = pageDisplay == PageDisplay.SingleContinuous;
            m_facingPagesToolStripMenuItem.Checked = pageDisplay == PageDisplay.Facing; 
            m_facingContinuousToolStripMenuItem.Checked = pageDisplay == PageDisplay.FacingContinuous;
        }

        /// <summary>
        /// Nothing is copied when the selection is empty.
        /// </summary>
        private void CopySelectedText()
        {
            if (!string.IsNullOrEmpty(m_viewer.SelectedText))
            {
                ClipboardUtils.TrySetText(this, m_viewer.SelectedText);
            }
        }

        /// <summary>
        /// Packs a colour as 0x00BBGGRR, the order ColorDialog.CustomColors uses. For example R
        /// 0x10, G 0x20, B 0x30 gives 0x302010.
        /// </summary>
        private static int ConvertToBgr(Color colour)
        {
            return (colour.B << 16) + (colour.G << 8) + colour.R;
        }

        /// <summary>
        /// The viewer is detached when the handle is destroyed and re-added here when a new handle
        /// is created, with the status refreshed to match.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            if (m_viewer != null)
            {
                Controls.Add(m_viewer);
                m_viewer.BringToFront();
                UpdateStatusFileAndPage();
                UpdateStatusZoom();
            }

            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            Controls.Remove(m_viewer);
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Does nothing if the viewer is missing or disposed, or is already in the requested state,
        /// so repeated calls never stack a second SuspendDraw. Disabling creates the suspender
        /// before the viewer is turned off. Enabling disposes it before the viewer is turned back
        /// on.
        /// </summary>
        public void SetViewEnable(bool enable)
        {
            if (m_viewer != null && !m_viewer.IsDisposed && m_viewer.Enabled != enable)
            {
                if (enable)
                {
                    if (m_drawSuspender != null)
                    {
                        m_drawSuspender.Dispose();
                        m_drawSuspender = null;
                    }

                    m_viewer.Enabled = true;
                }
                else
                {
                    m_drawSuspender = new SuspendDraw(m_viewer, true, true, false);
                    m_viewer.Enabled = false;
                }
            }
        }
        private SuspendDraw m_drawSuspender;
        /// <summary>
        /// Stops the viewer and zoom control from being disposed a second time if Dispose is called
        /// again.
        /// </summary>
        private bool m_isDisposed = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_isDisposed)
            {
                if (m_viewer != null)
                {
                    m_viewer.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }

                m_zoomControl.Dispose();
                m_isDisposed = true;
            }
            base.Dispose(disposing);
        }

        #endregion Private methods

        #region Initialisation

        /// <summary>
        /// Builds the hidden menu (Edit, View and Tools insert at merge indices 1 to 3), the status
        /// bar, the viewer context menu and the hidden toolbar, whose items carry MergeIndex 2 to
        /// 12, and wires every handler above. The Go To Page item is bound to the virtual
        /// m_pageToolStripMenuItem_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewBase));
            this.m_menu = new System.Windows.Forms.MenuStrip();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_findNextToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_findPrevToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_firstPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_previousPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_nextPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_lastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_goToPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.m_singlePageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_singleContinuousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_facingPagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_facingContinuousToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fitToWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitToHeightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fitToPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_pageClockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_pageAntiClockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.clockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.antiClockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_textSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_zoomInToolStripMenuItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_statusStrip = new System.Windows.Forms.StatusStrip();
            this.m_statusCurrentFileAndPage = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_statusZoomLevel = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_viewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_copyTextContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.m_textSelectionToolContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_panToolContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_zoomInToolContextMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.zoomFitToPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MergingToolStrip = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.m_pageControlLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_pageNumberTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.m_pagesLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_pageUpButton = new System.Windows.Forms.ToolStripButton();
            this.m_pageDownButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.m_zoomControl = new MELMELIA.Controls.ZoomPickerToolStripItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.m_labelSearchColours = new System.Windows.Forms.ToolStripLabel();
            this.m_textColourButton = new System.Windows.Forms.ToolStripButton();
            this.m_menu.SuspendLayout();
            this.m_statusStrip.SuspendLayout();
            this.m_viewContextMenuStrip.SuspendLayout();
            this.MergingToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_menu
            // 
            this.m_menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem});
            this.m_menu.Location = new System.Drawing.Point(0, 0);
            this.m_menu.Name = "m_menu";
            this.m_menu.Size = new System.Drawing.Size(823, 24);
            this.m_menu.TabIndex = 1;
            this.m_menu.Text = "menuStrip1";
            this.m_menu.Visible = false;
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemCopy,
            this.toolStripSeparator3,
            this.selectAllToolStripMenuItem,
            this.deselectAllToolStripMenuItem,
            this.toolStripSeparator2,
            this.m_findNextToolStripMenuItem,
            this.m_findPrevToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.editToolStripMenuItem.MergeIndex = 1;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // m_toolStripMenuItemCopy
            // 
            this.m_toolStripMenuItemCopy.Name = "m_toolStripMenuItemCopy";
            this.m_toolStripMenuItemCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            this.m_toolStripMenuItemCopy.Size = new System.Drawing.Size(209, 22);
            this.m_toolStripMenuItemCopy.Text = "&Copy Text";
            this.m_toolStripMenuItemCopy.Click += new System.EventHandler(this.m_toolStripMenuItemCopy_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(206, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.selectAllToolStripMenuItem.Text = "Select &All Text";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // deselectAllToolStripMenuItem
            // 
            this.deselectAllToolStripMenuItem.Name = "deselectAllToolStripMenuItem";
            this.deselectAllToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            this.deselectAllToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.deselectAllToolStripMenuItem.Text = "&Deselect All";
            this.deselectAllToolStripMenuItem.Click += new System.EventHandler(this.deselectAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(206, 6);
            // 
            // m_findNextToolStripMenuItem
            // 
            this.m_findNextToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.right;
            this.m_findNextToolStripMenuItem.Name = "m_findNextToolStripMenuItem";
            this.m_findNextToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.m_findNextToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.m_findNextToolStripMenuItem.Text = "Find &Next";
            this.m_findNextToolStripMenuItem.Click += new System.EventHandler(this.m_findNextToolStripMenuItem_Click);
            // 
            // m_findPrevToolStripMenuItem
            // 
            this.m_findPrevToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.left;
            this.m_findPrevToolStripMenuItem.Name = "m_findPrevToolStripMenuItem";
            this.m_findPrevToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Shift;
            this.m_findPrevToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.m_findPrevToolStripMenuItem.Text = "Find &Previous";
            this.m_findPrevToolStripMenuItem.Click += new System.EventHandler(this.m_findPrevToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripSeparator4,
            this.zoomToolStripMenuItem,
            this.rotateToolStripMenuItem});
            this.viewToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.viewToolStripMenuItem.MergeIndex = 2;
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_firstPageToolStripMenuItem,
            this.m_previousPageToolStripMenuItem,
            this.m_nextPageToolStripMenuItem,
            this.m_lastToolStripMenuItem,
            this.m_goToPageToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItem1.Text = "&Navigate To";
            // 
            // m_firstPageToolStripMenuItem
            // 
            this.m_firstPageToolStripMenuItem.Name = "m_firstPageToolStripMenuItem";
            this.m_firstPageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.m_firstPageToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_firstPageToolStripMenuItem.Text = "First Page";
            this.m_firstPageToolStripMenuItem.Click += new System.EventHandler(this.m_firstPageToolStripMenuItem_Click);
            // 
            // m_previousPageToolStripMenuItem
            // 
            this.m_previousPageToolStripMenuItem.Name = "m_previousPageToolStripMenuItem";
            this.m_previousPageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.m_previousPageToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_previousPageToolStripMenuItem.Text = "Previous Page";
            this.m_previousPageToolStripMenuItem.Click += new System.EventHandler(this.m_previousPageToolStripMenuItem_Click);
            // 
            // m_nextPageToolStripMenuItem
            // 
            this.m_nextPageToolStripMenuItem.Name = "m_nextPageToolStripMenuItem";
            this.m_nextPageToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.m_nextPageToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_nextPageToolStripMenuItem.Text = "Next Page";
            this.m_nextPageToolStripMenuItem.Click += new System.EventHandler(this.m_nextPageToolStripMenuItem_Click);
            // 
            // m_lastToolStripMenuItem
            // 
            this.m_lastToolStripMenuItem.Name = "m_lastToolStripMenuItem";
            this.m_lastToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton) 
            | System.Windows.Forms.Keys.Space) 
            | System.Windows.Forms.Keys.Control)));
            this.m_lastToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_lastToolStripMenuItem.Text = "Last Page";
            this.m_lastToolStripMenuItem.Click += new System.EventHandler(this.m_lastToolStripMenuItem_Click);
            // 
            // m_goToPageToolStripMenuItem
            // 
            this.m_goToPageToolStripMenuItem.Name = "m_goToPageToolStripMenuItem";
            this.m_goToPageToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.G | System.Windows.Forms.Keys.Control;
            this.m_goToPageToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.m_goToPageToolStripMenuItem.Text = "Go To Page...";
            this.m_goToPageToolStripMenuItem.Click += new System.EventHandler(this.m_pageToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_singlePageToolStripMenuItem,
            this.m_singleContinuousToolStripMenuItem,
            this.m_facingPagesToolStripMenuItem,
            this.m_facingContinuousToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(138, 22);
            this.toolStripMenuItem2.Text = "&Display";
            // 
            // m_singlePageToolStripMenuItem
            // 
            this.m_singlePageToolStripMenuItem.Name = "m_singlePageToolStripMenuItem";
            this.m_singlePageToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.m_singlePageToolStripMenuItem.Text = "Single Page";
            this.m_singlePageToolStripMenuItem.Click += new System.EventHandler(this.m_singlePageToolStripMenuItem_Click);
            // 
            // m_singleContinuousToolStripMenuItem
            // 
            this.m_singleContinuousToolStripMenuItem.Name = "m_singleContinuousToolStripMenuItem";
            this.m_singleContinuousToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.m_singleContinuousToolStripMenuItem.Text = "Single Continuous";
            this.m_singleContinuousToolStripMenuItem.Click += new System.EventHandler(this.m_singleContinuousToolStripMenuItem_Click);
            // 
            // m_facingPagesToolStripMenuItem
            // 
            this.m_facingPagesToolStripMenuItem.Name = "m_facingPagesToolStripMenuItem";
            this.m_facingPagesToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.m_facingPagesToolStripMenuItem.Text = "Facing Pages";
            this.m_facingPagesToolStripMenuItem.Click += new System.EventHandler(this.m_facingPagesToolStripMenuItem_Click);
            // 
            // m_facingContinuousToolStripMenuItem
            // 
            this.m_facingContinuousToolStripMenuItem.Name = "m_facingContinuousToolStripMenuItem";
            this.m_facingContinuousToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.m_facingContinuousToolStripMenuItem.Text = "Facing Continuous";
            this.m_facingContinuousToolStripMenuItem.Click += new System.EventHandler(this.m_facingContinuousToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(135, 6);
            // 
            // zoomToolStripMenuItem
            // 
            this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoomInToolStripMenuItem,
            this.zoomOutToolStripMenuItem,
            this.toolStripSeparator1,
            this.fitToWidthToolStripMenuItem,
            this.fitToHeightToolStripMenuItem,
            this.fitToPageToolStripMenuItem});
            this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            this.zoomToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.zoomToolStripMenuItem.Text = "&Zoom";
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.zoomplus;
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Plus";
            this.zoomInToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Add | System.Windows.Forms.Keys.Control)));
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom In";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
            // 
            // zoomOutToolStripMenuItem
            // 
            this.zoomOutToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.zoomminus;
            this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
            this.zoomOutToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Minus";
            this.zoomOutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Subtract | System.Windows.Forms.Keys.Control)));
            this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.zoomOutToolStripMenuItem.Text = "Zoom Out";
            this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(193, 6);
            // 
            // fitToWidthToolStripMenuItem
            // 
            this.fitToWidthToolStripMenuItem.Name = "fitToWidthToolStripMenuItem";
            this.fitToWidthToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.fitToWidthToolStripMenuItem.Text = "Fit To Width";
            this.fitToWidthToolStripMenuItem.Click += new System.EventHandler(this.fitToWidthToolStripMenuItem_Click);
            // 
            // fitToHeightToolStripMenuItem
            // 
            this.fitToHeightToolStripMenuItem.Name = "fitToHeightToolStripMenuItem";
            this.fitToHeightToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.fitToHeightToolStripMenuItem.Text = "Fit To Height";
            this.fitToHeightToolStripMenuItem.Click += new System.EventHandler(this.fitToHeightToolStripMenuItem_Click);
            // 
            // fitToPageToolStripMenuItem
            // 
            this.fitToPageToolStripMenuItem.Name = "fitToPageToolStripMenuItem";
            this.fitToPageToolStripMenuItem.Size = new System.Drawing.Size(196, 22);
            this.fitToPageToolStripMenuItem.Text = "Fit To Page";
            this.fitToPageToolStripMenuItem.Click += new System.EventHandler(this.fitToPageToolStripMenuItem_Click);
            // 
            // rotateToolStripMenuItem
            // 
            this.rotateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_pageClockwiseToolStripMenuItem,
            this.m_pageAntiClockwiseToolStripMenuItem,
            this.toolStripSeparator6,
            this.clockToolStripMenuItem,
            this.antiClockwiseToolStripMenuItem});
            this.rotateToolStripMenuItem.Name = "rotateToolStripMenuItem";
            this.rotateToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.rotateToolStripMenuItem.Text = "&Rotate";
            // 
            // m_pageClockwiseToolStripMenuItem
            // 
            this.m_pageClockwiseToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.rotate_right;
            this.m_pageClockwiseToolStripMenuItem.Name = "m_pageClockwiseToolStripMenuItem";
            this.m_pageClockwiseToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.m_pageClockwiseToolStripMenuItem.Text = "Page &Clockwise";
            this.m_pageClockwiseToolStripMenuItem.Click += new System.EventHandler(this.m_pageClockwiseToolStripMenuItem_Click);
            // 
            // m_pageAntiClockwiseToolStripMenuItem
            // 
            this.m_pageAntiClockwiseToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.rotate_left;
            this.m_pageAntiClockwiseToolStripMenuItem.Name = "m_pageAntiClockwiseToolStripMenuItem";
            this.m_pageAntiClockwiseToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.m_pageAntiClockwiseToolStripMenuItem.Text = "Page &Anti-Clockwise";
            this.m_pageAntiClockwiseToolStripMenuItem.Click += new System.EventHandler(this.m_pageAntiClockwiseToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(301, 6);
            // 
            // clockToolStripMenuItem
            // 
            this.clockToolStripMenuItem.Name = "clockToolStripMenuItem";
            this.clockToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+Plus";
            this.clockToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Add | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.clockToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.clockToolStripMenuItem.Text = "All Pages C&lockwise";
            this.clockToolStripMenuItem.Click += new System.EventHandler(this.clockToolStripMenuItem_Click);
            // 
            // antiClockwiseToolStripMenuItem
            // 
            this.antiClockwiseToolStripMenuItem.Name = "antiClockwiseToolStripMenuItem";
            this.antiClockwiseToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl+Shift+Minus";
            this.antiClockwiseToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Subtract | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.Control)));
            this.antiClockwiseToolStripMenuItem.Size = new System.Drawing.Size(304, 22);
            this.antiClockwiseToolStripMenuItem.Text = "All Pages A&nti-Clockwise";
            this.antiClockwiseToolStripMenuItem.Click += new System.EventHandler(this.antiClockwiseToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_textSelectionToolStripMenuItem,
            this.m_panToolStripMenuItem,
            this.m_zoomInToolStripMenuItemMenu});
            this.toolsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolsToolStripMenuItem.MergeIndex = 3;
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // m_textSelectionToolStripMenuItem
            // 
            this.m_textSelectionToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.textselection;
            this.m_textSelectionToolStripMenuItem.Name = "m_textSelectionToolStripMenuItem";
            this.m_textSelectionToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.m_textSelectionToolStripMenuItem.Text = "&Text Selection";
            this.m_textSelectionToolStripMenuItem.Click += new System.EventHandler(this.m_textSelectionToolStripMenuItem_Click);
            // 
            // m_panToolStripMenuItem
            // 
            this.m_panToolStripMenuItem.Image = global::MELMELIA.SchematicViewer.Properties.Resources.hand;
            this.m_panToolStripMenuItem.Name = "m_panToolStripMenuItem";
            this.m_panToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.m_panToolStripMenuItem.Text = "&Pan";
            this.m_panToolStripMenuItem.Click += new System.EventHandler(this.m_panToolStripMenuItem_Click);
            // 
            // m_zoomInToolStripMenuItemMenu
            // 
            this.m_zoomInToolStripMenuItemMenu.Image = global::MELMELIA.SchematicViewer.Properties.Resources.zoomin;
            this.m_zoomInToolStripMenuItemMenu.Name = "m_zoomInToolStripMenuItemMenu";
            this.m_zoomInToolStripMenuItemMenu.Size = new System.Drawing.Size(147, 22);
            this.m_zoomInToolStripMenuItemMenu.Text = "Zoom &In";
            this.m_zoomInToolStripMenuItemMenu.Click += new System.EventHandler(this.m_zoomInToolStripMenuItemMenu_Click);
            // 
            // m_statusStrip
            // 
            this.m_statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_statusCurrentFileAndPage,
            this.m_statusZoomLevel});
            this.m_statusStrip.Location = new System.Drawing.Point(0, 814);
            this.m_statusStrip.Name = "m_statusStrip";
            this.m_statusStrip.Size = new System.Drawing.Size(823, 22);
            this.m_statusStrip.TabIndex = 2;
            this.m_statusStrip.Text = "statusStrip1";
            // 
            // m_statusCurrentFileAndPage
            // 
            this.m_statusCurrentFileAndPage.Name = "m_statusCurrentFileAndPage";
            this.m_statusCurrentFileAndPage.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.m_statusCurrentFileAndPage.Size = new System.Drawing.Size(734, 17);
            this.m_statusCurrentFileAndPage.Spring = true;
            this.m_statusCurrentFileAndPage.Text = "Current File: {0}      Page:{1}";
            this.m_statusCurrentFileAndPage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_statusZoomLevel
            // 
            this.m_statusZoomLevel.Name = "m_statusZoomLevel";
            this.m_statusZoomLevel.Padding = new System.Windows.Forms.Padding(0, 0, 15, 0);
            this.m_statusZoomLevel.Size = new System.Drawing.Size(74, 17);
            this.m_statusZoomLevel.Text = "Zoom: {0}";
            this.m_statusZoomLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_viewContextMenuStrip
            // 
            this.m_viewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_copyTextContextMenu,
            this.toolStripSeparator5,
            this.m_textSelectionToolContextMenu,
            this.m_panToolContextMenu,
            this.m_zoomInToolContextMenu,
            this.toolStripSeparator10,
            this.zoomFitToPageToolStripMenuItem});
            this.m_viewContextMenuStrip.Name = "m_viewContextMenuStrip";
            this.m_viewContextMenuStrip.Size = new System.Drawing.Size(169, 126);
            this.m_viewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.m_viewContextMenuStrip_Opening);
            // 
            // m_copyTextContextMenu
            // 
            this.m_copyTextContextMenu.Name = "m_contextMenuItemCopyText";
            this.m_copyTextContextMenu.Size = new System.Drawing.Size(168, 22);
            this.m_copyTextContextMenu.Text = "Copy Text";
            this.m_copyTextContextMenu.Click += new System.EventHandler(this.m_copyTextToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(165, 6);
            // 
            // m_textSelectionToolContextMenu
            // 
            this.m_textSelectionToolContextMenu.Image = global::MELMELIA.SchematicViewer.Properties.Resources.textselection;
            this.m_textSelectionToolContextMenu.Name = "m_textSelectionToolContextMenu";
            this.m_textSelectionToolContextMenu.Size = new System.Drawing.Size(168, 22);
            this.m_textSelectionToolContextMenu.Text = "Text Selection";
            this.m_textSelectionToolContextMenu.Click += new System.EventHandler(this.m_textSelectionToolStripMenuItem_Click);
            // 
            // m_panToolContextMenu
            // 
            this.m_panToolContextMenu.Image = global::MELMELIA.SchematicViewer.Properties.Resources.hand;
            this.m_panToolContextMenu.Name = "m_panToolContextMenu";
            this.m_panToolContextMenu.Size = new System.Drawing.Size(168, 22);
            this.m_panToolContextMenu.Text = "Pan";
            this.m_panToolContextMenu.Click += new System.EventHandler(this.m_panToolStripMenuItem_Click);
            // 
            // m_zoomInToolContextMenu
            // 
            this.m_zoomInToolContextMenu.Image = global::MELMELIA.SchematicViewer.Properties.Resources.zoomin;
            this.m_zoomInToolContextMenu.Name = "m_zoomInToolContextMenu";
            this.m_zoomInToolContextMenu.Size = new System.Drawing.Size(168, 22);
            this.m_zoomInToolContextMenu.Text = "Zoom In";
            this.m_zoomInToolContextMenu.Click += new System.EventHandler(this.m_zoomInToolStripMenuItemMenu_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(165, 6);
            // 
            // zoomFitToPageToolStripMenuItem
            // 
            this.zoomFitToPageToolStripMenuItem.Name = "zoomFitToPageToolStripMenuItem";
            this.zoomFitToPageToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.zoomFitToPageToolStripMenuItem.Text = "Zoom Fit To Page";
            this.zoomFitToPageToolStripMenuItem.Click += new System.EventHandler(this.zoomFitToPageToolStripMenuItem_Click);
            // 
            // MergingToolStrip
            // 
            this.MergingToolStrip.ClickThrough = true;
            this.MergingToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MergingToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator8,
            this.m_pageControlLabel,
            this.m_pageNumberTextBox,
            this.m_pagesLabel,
            this.m_pageUpButton,
            this.m_pageDownButton,
            this.toolStripSeparator7,
            this.m_zoomControl,
            this.toolStripSeparator9,
            this.m_labelSearchColours,
            this.m_textColourButton});
            this.MergingToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.MergingToolStrip.Location = new System.Drawing.Point(0, 0);
            this.MergingToolStrip.Name = "MergingToolStrip";
            this.MergingToolStrip.Size = new System.Drawing.Size(823, 31);
            this.MergingToolStrip.TabIndex = 3;
            this.MergingToolStrip.Text = "toolStrip1";
            this.MergingToolStrip.Visible = false;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.toolStripSeparator8.MergeIndex = 2;
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 31);
            // 
            // m_pageControlLabel
            // 
            this.m_pageControlLabel.MergeIndex = 3;
            this.m_pageControlLabel.Name = "m_pageControlLabel";
            this.m_pageControlLabel.Size = new System.Drawing.Size(33, 28);
            this.m_pageControlLabel.Text = "Page";
            // 
            // m_pageNumberTextBox
            // 
            this.m_pageNumberTextBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_pageNumberTextBox.MergeIndex = 4;
            this.m_pageNumberTextBox.Name = "m_pageNumberTextBox";
            this.m_pageNumberTextBox.Size = new System.Drawing.Size(38, 31);
            this.m_pageNumberTextBox.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_pageNumberTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_pageNumberTextBox_KeyDown);
            // 
            // m_pagesLabel
            // 
            this.m_pagesLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_pagesLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
            this.m_pagesLabel.MergeIndex = 5;
            this.m_pagesLabel.Name = "m_pagesLabel";
            this.m_pagesLabel.Size = new System.Drawing.Size(39, 28);
            this.m_pagesLabel.Text = "/ {0}";
            // 
            // m_pageUpButton
            // 
            this.m_pageUpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_pageUpButton.Image = global::MELMELIA.SchematicViewer.Properties.Resources.pageup;
            this.m_pageUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_pageUpButton.MergeIndex = 6;
            this.m_pageUpButton.Name = "m_pageUpButton";
            this.m_pageUpButton.Size = new System.Drawing.Size(28, 28);
            this.m_pageUpButton.Text = "Page Up";
            this.m_pageUpButton.ToolTipText = "Previous Page";
            this.m_pageUpButton.Click += new System.EventHandler(this.m_pageDown_Click);
            // 
            // m_pageDownButton
            // 
            this.m_pageDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_pageDownButton.Image = global::MELMELIA.SchematicViewer.Properties.Resources.pagedown;
            this.m_pageDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_pageDownButton.MergeIndex = 7;
            this.m_pageDownButton.Name = "m_pageDownButton";
            this.m_pageDownButton.Size = new System.Drawing.Size(28, 28);
            this.m_pageDownButton.Text = "Page Down";
            this.m_pageDownButton.ToolTipText = "Next Page";
            this.m_pageDownButton.Click += new System.EventHandler(this.m_pageUp_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.toolStripSeparator7.MergeIndex = 8;
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 31);
            // 
            // m_zoomControl
            // 
            this.m_zoomControl.BackColor = System.Drawing.Color.Transparent;
            this.m_zoomControl.CausesValidation = false;
            this.m_zoomControl.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.m_zoomControl.MergeIndex = 9;
            this.m_zoomControl.Name = "m_zoomControl";
            this.m_zoomControl.Size = new System.Drawing.Size(163, 28);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(8, 0, 8, 0);
            this.toolStripSeparator9.MergeIndex = 10;
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 31);
            // 
            // m_labelSearchColours
            // 
            this.m_labelSearchColours.MergeIndex = 11;
            this.m_labelSearchColours.Name = "m_labelSearchColours";
            this.m_labelSearchColours.Size = new System.Drawing.Size(92, 28);
            this.m_labelSearchColours.Text = "Search Colours: ";
            // 
            // m_textColourButton
            // 
            this.m_textColourButton.Image = global::MELMELIA.SchematicViewer.Properties.Resources.Cyan;
            this.m_textColourButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_textColourButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_textColourButton.MergeIndex = 12;
            this.m_textColourButton.Name = "m_buttonTextColour";
            this.m_textColourButton.Size = new System.Drawing.Size(57, 28);
            this.m_textColourButton.Text = "Text";
            this.m_textColourButton.ToolTipText = "Set Text Search result colour";
            this.m_textColourButton.Click += new System.EventHandler(this.m_buttonTextColour_Click);
            // 
            // ViewBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 836);
            this.Controls.Add(this.m_statusStrip);
            this.Controls.Add(this.m_menu);
            this.Controls.Add(this.MergingToolStrip);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.m_menu;
            this.Name = "ViewBase";
            this.m_menu.ResumeLayout(false);
            this.m_menu.PerformLayout();
            this.m_statusStrip.ResumeLayout(false);
            this.m_statusStrip.PerformLayout();
            this.m_viewContextMenuStrip.ResumeLayout(false);
            this.MergingToolStrip.ResumeLayout(false);
            this.MergingToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Initialisation

        #region Member fields
        /// <summary>
        /// Handed to each new viewer as its SearchStatusWatcher.
        /// </summary>
        protected SchematicSearchStatusWatcher m_searchWatcher = new SchematicSearchStatusWatcher();
        /// <summary>
        /// Null until InitialiseTextSearchControl runs, yet page-change and search-result handlers
        /// read it.
        /// </summary>
        protected TextSearchController m_textSearchController;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem editToolStripMenuItem;
        /// <summary>
        /// Hidden; its Edit, View and Tools menus serve as the source for merging, and MergeMenu
        /// merges other menus into it.
        /// </summary>
        private MenuStrip m_menu;
        private StatusStrip m_statusStrip;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripStatusLabel m_statusCurrentFileAndPage;
        /// <summary>
        /// Hidden; it holds the page, zoom and search-colour items, exposed through
        /// GetMergingToolStrip and extended through MergeToolStrip.
        /// </summary>
        internal ClickThruToolStrip MergingToolStrip;
        private ToolStripButton m_pageUpButton;
        private ToolStripButton m_pageDownButton;
        private ToolStripLabel m_pageControlLabel;
        private ToolStripStatusLabel m_statusZoomLevel;
        private ToolStripMenuItem zoomToolStripMenuItem;
        private ToolStripMenuItem zoomInToolStripMenuItem;
        private ToolStripMenuItem zoomOutToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem fitToWidthToolStripMenuItem;
        private ToolStripMenuItem fitToHeightToolStripMenuItem;
        private ToolStripMenuItem fitToPageToolStripMenuItem;
        private ToolStripMenuItem rotateToolStripMenuItem;
        private ToolStripMenuItem clockToolStripMenuItem;
        private ToolStripMenuItem antiClockwiseToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem deselectAllToolStripMenuItem;
        private ToolStripMenuItem m_toolStripMenuItemCopy;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem m_firstPageToolStripMenuItem;
        private ToolStripMenuItem m_previousPageToolStripMenuItem;
        private ToolStripMenuItem m_nextPageToolStripMenuItem;
        private ToolStripMenuItem m_lastToolStripMenuItem;
        private ToolStripMenuItem m_goToPageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem m_singlePageToolStripMenuItem;
        private ToolStripMenuItem m_singleContinuousToolStripMenuItem;
        private ToolStripMenuItem m_facingPagesToolStripMenuItem;
        private ToolStripMenuItem m_facingContinuousToolStripMenuItem;
        private ContextMenuStrip m_viewContextMenuStrip;
        private ToolStripMenuItem m_textSelectionToolContextMenu;
        private ToolStripMenuItem m_panToolContextMenu;
        private ToolStripMenuItem m_zoomInToolContextMenu;
        private ToolStripMenuItem m_pageClockwiseToolStripMenuItem;
        private ToolStripMenuItem m_pageAntiClockwiseToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem zoomFitToPageToolStripMenuItem;
        private ToolStripMenuItem m_copyTextContextMenu;
        private ToolStripLabel m_pagesLabel;
        private ToolStripTextBox m_pageNumberTextBox;
        private ZoomPickerToolStripItem m_zoomControl;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem m_textSelectionToolStripMenuItem;
        private ToolStripMenuItem m_panToolStripMenuItem;
        private ToolStripMenuItem m_zoomInToolStripMenuItemMenu;

        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem m_findNextToolStripMenuItem;
        private ToolStripMenuItem m_findPrevToolStripMenuItem;
        /// <summary>
        /// Starts the colour dialog with one custom colour, already in BGR form as ColorDialog
        /// expects.
        /// </summary>
        private int[] m_customColours = { ConvertToBgr(MelmeliaColours.Yellow) };
        private ToolStripLabel m_labelSearchColours;
        protected ToolStripButton m_textColourButton;
        private ToolStripSeparator toolStripSeparator9;
        #endregion
    }
}
