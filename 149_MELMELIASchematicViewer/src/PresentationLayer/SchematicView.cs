/*
 * Shows a board's schematic PDFs as one merged document in a dockable view, with a netlist search
 * and a text search, and saves per-page rotations to the board. The constructor merges this view's
 * tool strip, menu and context menu into the host and stores the controllers. LoadSchematic opens
 * a stream per schematic file, hands the streams to the viewer, creates the search controls and
 * then reapplies rotations saved on the board. The rotation map m_pdfInformation is rebuilt from
 * the board's stored information and written back whenever pages are rotated. Show, RenameBoard
 * and RepopulateForNetlistChange use the netlist search controller, so they need LoadSchematic to
 * have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.SchematicViewer.BusinessLayer;
using MELMELIA.SchematicViewer.BusinessLayer.Search;
using MELMELIA.SchematicViewer.Properties;

namespace MELMELIA.SchematicViewer.PresentationLayer
{
    internal class SchematicView : ViewBase
    {
        /// <summary>
        /// Created in InitialiseControls, so this and the controller below stay null until
        /// LoadSchematic has run.
        /// </summary>
        private ToolStripNetlistSearch m_netListSearch;
        private NetlistSearchController m_netListSearchController;
        private NetlistSearchTextSanitiser m_netlistSearchTextSanitiser;
        private readonly IBoardQueryController m_boardQueryController;
        private readonly ISchematicViewerSettingsController m_settings;
        private readonly RootIoContext m_projectIo;
        /// <summary>
        /// Streams opened by OpenStreams and kept open for the view's lifetime; they are only
        /// disposed in Dispose.
        /// </summary>
        private IEnumerable<(MelmeliaFile, Stream)> m_fileStreams;

        private IContainer components;
        private ToolStrip m_mergeToolStrip;
        private ToolStripDropDownButton m_searchDropDownButton;
        private ToolStripMenuItem m_netListSearchDropDown;
        private ToolStripMenuItem m_textSearchDropDown;
        private MenuStrip m_mergeMenuStrip;
        private ToolStripMenuItem edityToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem m_clearNetlistSearchToolStripMenuItem;
        private ToolStripMenuItem m_clearTextSearchToolStripMenuItem;
        private ContextMenuStrip m_mergeContextMenuStrip;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem m_clearNetlistSearchContextToolStripMenuItem;
        private ToolStripMenuItem m_clearTextSearchContextToolstripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem m_netlistSearchToolStripMenuItem;
        private ToolStripMenuItem m_textSearchToolStripMenuItem;
        private ToolStripButton m_netlistColourButton;
        private ToolStripButton m_pinColourButton;

        public ISchematicViewerController SchematicController { get; private set; }

        /// <summary>
        /// Maps each schematic file to its saved page rotations. It is cleared and refilled from
        /// the board in RefreshSchematics and OnAllPagesRotated, and its values are written back to
        /// the board after each rotation.
        /// </summary>
        private Dictionary<MelmeliaFile, SchematicFile> m_pdfInformation = new Dictionary<MelmeliaFile, SchematicFile>();

        public SchematicView(ISchematicViewerController schmaticController,
            IBoardQueryController boardQueryController, ISchematicViewerSettingsController settings, RootIoContext projectIo, IGlobalCommandKeyProcessor commandKeyProcessor):base(commandKeyProcessor)
        {
            // The strips built here are the ones merged below, so this call must come first.
            InitializeComponent();

            MergeToolStrip(m_mergeToolStrip);
            MergeContextMenu(m_mergeContextMenuStrip);
            MergeMenu(m_mergeMenuStrip);

            SchematicController = schmaticController;
            // The tab title comes from the controller key, and RenameBoard recomputes it after the
            // board name changes.
            Text = SchematicController.Key;
            m_boardQueryController = boardQueryController;
            m_settings = settings;
            m_projectIo = projectIo;
        }

        protected override void Dispose(bool disposing)
        {
            // Each stream in m_fileStreams is disposed here, because the viewer's documents go on
            // reading from them while the view is open.
            if (disposing)
            {
                components?.Dispose();
                m_textSearchControl?.Dispose();
                m_netListSearch?.Dispose();
                m_netListSearchController?.Dispose();
                if(m_fileStreams != null)
                    foreach ((MelmeliaFile _, Stream s) in m_fileStreams)
                        s?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The order matters: the viewer is set up before the documents load, and
        /// InitialiseControls follows LoadDocuments because the netlist controller takes the
        /// viewer. Rotations are applied last, once the pages exist. OpenStreams can throw
        /// SchematicViewerException, and then nothing is loaded.
        /// </summary>
        public void LoadSchematic()
        {
            InitialisePdfViewer();

            OpenStreams();

            m_viewer.LoadDocuments(m_fileStreams);

            InitialiseControls();

            RefreshSchematics();
        }

        public void RefreshSchematics()
        {
            // Cleared first because AddStoredSchematicInformation uses Dictionary.Add, which
            // throws on a key that is already present.
            m_pdfInformation.Clear();

            // This is set before the early return, so the controller gets the merged page
            // information even when the board has nothing stored.
            SchematicController.PdfInfo = m_viewer.MergedPdfInfo;

            if (!AddStoredSchematicInformation())
                return;

            // Only the controller's current schematic files are walked, so saved rotations for a
            // file that is not loaded are ignored.
            var files = SchematicController.SchematicFiles;

            // Rotations are reset before they are reapplied, so pages with no saved entry go back
            // to unrotated.
            m_viewer.ResetPageRotations();

            foreach (var file in files)
            {
                if (!m_pdfInformation.TryGetValue(file, out var sfd))
                    continue;

                foreach (var page in sfd.Pages)
                {
                    // The page number within the file is converted to a page of the merged
                    // document. Only a positive result is treated as a valid page; any other value
                    // skips that saved page.
                    var p = m_viewer.MergedPdfInfo.GetPage(file, page.PageNumber);
                    if (p > 0)
                        m_viewer.SetPageRotation(p, page.Rotated);
                }
            }
        }

        /// <summary>
        /// Adds a copy of each file entry the board has stored to the map. Returns false, adding
        /// nothing, when the board has no stored schematic information.
        /// </summary>
        private bool AddStoredSchematicInformation()
        {
            var schematicInformation = m_boardQueryController.GetSchematicInformation(SchematicController.BoardName);

            if (schematicInformation == null)
                return false;

            // Dictionary.Add throws if two stored entries share the same file.
            foreach (var sfd in schematicInformation)
                m_pdfInformation.Add(sfd.File, new SchematicFile(sfd));

            return true;
        }

        /// <summary>
        /// Switches to netlist search and runs it for the descriptor. A device descriptor first
        /// resets the previous search and removes its highlight.
        /// </summary>
        public void Show(IDescriptor descriptor)
        {
            SelectNetListSearch();

            if (descriptor is DeviceDescriptor)
                m_netListSearch.ResetSearch(true);

            // The zoom is forced to 1.5 only when the user has not set a zoom level.
            if (!UserSetZoom)
                m_viewer.ZoomLevel = 1.5;

            m_netListSearch.Search(descriptor);

            // The status bar shows the netlist controller's progress, result count and current pin
            // after the search.
            UpdateStatusFileAndPage(m_netListSearchController.SearchProgress, m_netListSearchController.NumSearchResults, m_netListSearchController.CurrentNetSearchPin);
        }

        /// <summary>
        /// Throws a null reference error if called before InitialiseControls has created the
        /// controller.
        /// </summary>
        public void RepopulateForNetlistChange() => m_netListSearchController.Repopulate();

        public void RenameBoard(string newName)
        {
            SchematicController.BoardName = newName;
            Text = SchematicController.Key;
            // The netlist controller keeps its own copy of the board name, so it is updated before
            // it repopulates.
            m_netListSearchController.BoardName = newName;
            RepopulateForNetlistChange();
        }

        public void RefreshPdfs(IEnumerable<MelmeliaFile> newPaths)
        {
            // An empty sequence closes the view instead of loading an empty document.
            if(newPaths.Any())
            {
                SchematicController.SchematicFiles = newPaths;
                m_viewer.CloseDocuments();
                // The new documents are loaded from the files directly, not through OpenStreams,
                // so m_fileStreams still holds the streams from the first load.
                m_viewer.LoadDocuments(newPaths);

                // Both searches are reset with false, so they are cleared without a separate
                // highlight removal because the documents have just been replaced.
                ClearNetListSearch(false);
                ClearTextSearch(false);

                RefreshSchematics();
                UpdateStatusFileAndPage();
            }
            else
            {
                Close(); // No PDFs, close the view
            }
        }

        protected override void OnPageRotated()
        {
            // Saves the rotation of the current page. A file object is built from the current
            // PDF's path so it can be looked up as a key in m_pdfInformation.
            var path = m_viewer.CurrentPdf.Path;

            var file = m_projectIo.CreateFile(path, MelmeliaFileType.Schematic);

            // If the file has no entry, because the board stored nothing for it, the rotation is
            // not saved.
            if (m_pdfInformation.TryGetValue(file, out var fileData))
            {
                // Converts the merged page number into the page number within its own PDF before
                // recording it.
                var pdfPage = m_viewer.MergedPdfInfo.GetPdfPage(m_viewer.PageNumber, out _);

                var pageData = new SchematicPage(pdfPage, m_viewer.GetPageRotation());

                fileData.AddPage(pageData);
                // The whole map is written back, not only the changed file.
                m_boardQueryController.SetSchematicInformation(SchematicController.BoardName, m_pdfInformation.Values);
            }
        }

        protected override void OnAllPagesRotated()
        {
            // The map is rebuilt from the board's stored information before the loop, so each
            // loaded file has an entry to record its pages in.
            m_pdfInformation.Clear();
            AddStoredSchematicInformation();

            // Merged pages are numbered from 1 to PageCount inclusive, and each one finds the PDF
            // it belongs to.
            for (var page = 1; page <= m_viewer.PageCount; page++)
            {
                var pdf = m_viewer.MergedPdfInfo.GetPdfAtPage(page);
                var file = m_projectIo.CreateFile(pdf.Path, MelmeliaFileType.Schematic);

                // Pages of files with no stored entry are skipped. If the board had no information
                // at all, the map is empty and nothing is recorded.
                if (m_pdfInformation.TryGetValue(file, out var fileData))
                {
                    var pdfPage = m_viewer.MergedPdfInfo.GetPdfPage(page, out _);

                    var pageData = new SchematicPage(pdfPage, m_viewer.GetPageRotation(page));
                    fileData.AddPage(pageData);
                }
            }

            // The map is written back even when it is empty.
            m_boardQueryController.SetSchematicInformation(SchematicController.BoardName, m_pdfInformation.Values);
        }

        /// <summary>
        /// Also true while either search box has focus. The null checks cover the time before
        /// InitialiseControls has created the search controls.
        /// </summary>
        protected override bool EditingText => base.EditingText || (m_textSearchControl != null && m_textSearchControl.Focused) || (m_netListSearch != null && m_netListSearch.Focused);

        protected override void m_pageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DockPanel.FindForm().InvokeWithModalDialogs(() =>
            {
                using var dialog = new GoToPageDialog(m_projectIo.CreateFile(m_viewer.CurrentPdf.Path, MelmeliaFileType.Schematic),
                    SchematicController);

                // The page only changes when the dialog returns OK and its page is not -1.
                if (dialog.ShowDialog(this) == DialogResult.OK && dialog.DocumentPage != -1)
                    m_viewer.PageNumber = dialog.DocumentPage;
            });
        }

        protected override void InitialiseControls()
        {
            base.InitialiseControls();

            // The handlers are attached right after creation, so the clear menu items and the
            // status bar follow both searches.
            m_netListSearchController = new NetlistSearchController(Text, m_boardQueryController, m_settings.SearchOverrideSettings, m_viewer);
            m_netListSearchController.ResultsFound += m_netListSearchController_ResultsFound;
            m_textSearchController.ResultsFound += m_textSearchController_ResultsFound;
            m_netListSearchController.NetListSearchResultChanged += m_netListSearchController_NetListSearchResultChanged;

            // Merge index 1 places the netlist search box right after the search drop-down button,
            // which has merge index 0.
            m_netListSearch = new ToolStripNetlistSearch(OwnerForm, m_netListSearchController)
            {
                MergeAction = MergeAction.Insert,
                MergeIndex = 1,
                IncludeBoardsInSearch = false
            };

            m_netListSearch.SearchStatusWatcher = m_searchWatcher;

            // The sanitiser uses the netlist controller, so it is created after it.
            m_netlistSearchTextSanitiser = new NetlistSearchTextSanitiser(m_netListSearchController, m_boardQueryController, Text);

            SelectNetListSearch();

            // Settings store the colours as ARGB integers. Each one is converted with
            // Color.FromArgb and applied to both the viewer and its button.
            m_viewer.TextHighlightColour = Color.FromArgb(m_settings.TextSearchHighlightColour);
            SetButtonColour(m_textColourButton, Color.FromArgb(m_settings.TextSearchHighlightColour));
            m_viewer.NetlistHighlightColour = Color.FromArgb(m_settings.NetlistSearchHighlightColour);
            SetButtonColour(m_netlistColourButton, Color.FromArgb(m_settings.NetlistSearchHighlightColour));
            m_viewer.PinHighlightColour = Color.FromArgb(m_settings.PinSearchHighlightColour);
            SetButtonColour(m_pinColourButton, Color.FromArgb(m_settings.PinSearchHighlightColour));
        }

        protected override void SetSearchResultHighlightColour(ToolStripButton button, bool isNetlistSearch, bool isPinSearch)
        {
            // The base call updates the viewer's colours first. All three are then saved back to
            // the settings as ARGB integers, whichever one changed.
            base.SetSearchResultHighlightColour(button, isNetlistSearch, isPinSearch);

            m_settings.TextSearchHighlightColour = m_viewer.TextHighlightColour.ToArgb();
            m_settings.NetlistSearchHighlightColour = m_viewer.NetlistHighlightColour.ToArgb();
            m_settings.PinSearchHighlightColour = m_viewer.PinHighlightColour.ToArgb();
        }

        private void OpenStreams()
        {
            // The streams are gathered in a local list and assigned to m_fileStreams only after
            // every file has opened.
            var fileStreams = new List<(MelmeliaFile, Stream)>();

            foreach(var melmeliaFile in SchematicController.SchematicFiles)
            {
                try
                {
                    fileStreams.Add((melmeliaFile, OpenStream(melmeliaFile)));
                }
                catch (IOException ioe)
                {
                    // File was open within MELMELIA Classic when MELMELIA X tried to load
                    throw new SchematicViewerException(ioe.Message);
                }
            }

            m_fileStreams = fileStreams;
        }

        private Stream OpenStream(MelmeliaFile file)
        {
            // MELMELIA 4 will have file streams
            if (m_projectIo is PackFileIoContext c)
            {
                // The mupdf documents are lazy capped on reading the page they are loading
                // E.g. silk screens are not read until they are shown
                // specifically PackFileIoStream UnderlyingStream is related to this issue
                // sometimes it remains open despite the outer stream being disposed of
                // taking a copy of the archive stream allows us to dispose of the whole thing
                // from the calling method
                using var stream = c.Open(file, FileAccess.Read, true);
                // The entry is copied whole into memory, so the returned stream does not depend on
                // the archive stream, which the using statement disposes on return.
                var uiStream = new MemoryStream();
                stream.CopyTo(uiStream);
                // CopyTo leaves the position at the end, so the stream is rewound before the
                // viewer reads it.
                uiStream.Seek(0, SeekOrigin.Begin);
                return uiStream;
            }

            // MELMELIA 3 will be on disk
            return file.IoContext.Open(file, FileAccess.Read, true);
        }

        public void SelectSearchBox() => ActiveSearchControl?.SelectSearchBox();

        private void SelectTextSearch()
        {
            // The search text carries over from the netlist box when it is active and focused,
            // otherwise from the viewer's selection, and is otherwise empty.
            string text = "";
            if (m_netListSearch == ActiveSearchControl && m_netListSearch.Focused)
                text = m_netListSearch.Text;
            else if (!string.IsNullOrEmpty(m_viewer.SelectedText))
                text = m_viewer.SelectedText;

            m_netListSearchDropDown.Checked = false;
            m_textSearchDropDown.Checked = true;
            m_searchDropDownButton.Text = "Text Search";

            ActivateSearch(m_textSearchControl);
            // The text is set after ActivateSearch, on the control that has just been activated.
            m_textSearchControl.Text = text;
            m_textSearchControl.SelectSearchBox();
        }

        private void SelectNetListSearch()
        {
            // When neither condition holds, the netlist box keeps its existing text, unlike
            // SelectTextSearch, which clears its box to an empty string.
            if (m_textSearchControl == ActiveSearchControl && m_textSearchControl.Focused)
                m_netListSearch.Text = m_textSearchControl.Text;
            else if (!string.IsNullOrEmpty(m_viewer.SelectedText))
                m_netListSearch.Text = SanitiseSelectedText(m_viewer.SelectedText);

            m_netListSearchDropDown.Checked = true;
            m_textSearchDropDown.Checked = false;
            m_searchDropDownButton.Text = "Netlist Search";

            ActivateSearch(m_netListSearch);
        }

        private string SanitiseSelectedText(string text)
        {
            // Falls back to the raw text when the sanitiser has not been created yet or returns
            // null.
            return m_netlistSearchTextSanitiser?.FindValidNetlistSearchTerm(text) ?? text;
        }

        private void ClearNetListSearch(bool removeHighlight)
        {
            m_netListSearch?.ResetSearch(removeHighlight);
            // Both clear items stay disabled until ResultsFound enables them again.
            m_clearNetlistSearchContextToolStripMenuItem.Enabled = false;
            m_clearNetlistSearchToolStripMenuItem.Enabled = false;
            m_searchWatcher.CurrentlyDisplayedSearch = SchematicSearchStatusWatcher.SchematicSearchType.None;
        }

        private void ClearTextSearch(bool removeHighlight)
        {
            m_textSearchControl?.ResetSearch(removeHighlight);
            // The status bar is refreshed with the text controller's progress and no pin.
            UpdateStatusFileAndPage(m_textSearchController.SearchProgress, m_textSearchController.NumSearchResults, null);
            m_clearTextSearchContextToolstripMenuItem.Enabled = false;
            m_clearTextSearchToolStripMenuItem.Enabled = false;
            m_searchWatcher.CurrentlyDisplayedSearch = SchematicSearchStatusWatcher.SchematicSearchType.None;
        }

        #region Event Handlers

        private void m_netListSearchButton_Click(object sender, EventArgs e)
        {
            SelectNetListSearch();
        }

        private void m_textSearchButton_Click(object sender, EventArgs e)
        {
            SelectTextSearch();
        }

        private void m_netListSearchDropDown_Click(object sender, EventArgs e)
        {
            SelectNetListSearch();
        }

        private void m_textSearchDropDown_Click(object sender, EventArgs e)
        {
            SelectTextSearch();
        }

        /// <summary>
        /// Enables the netlist clear item on both the Edit menu and the context menu once a search
        /// returns results.
        /// </summary>
        void m_netListSearchController_ResultsFound(object sender, EventArgs e)
        {
            m_clearNetlistSearchContextToolStripMenuItem.Enabled = true;
            m_clearNetlistSearchToolStripMenuItem.Enabled = true;
        }

        void m_textSearchController_ResultsFound(object sender, EventArgs e)
        {
            m_clearTextSearchContextToolstripMenuItem.Enabled = true;
            m_clearTextSearchToolStripMenuItem.Enabled = true;
        }

        private void m_netListSearchController_NetListSearchResultChanged(object sender, EventArgs e)
        {
            UpdateStatusFileAndPage(m_netListSearchController.SearchProgress, m_netListSearchController.NumSearchResults, m_netListSearchController.CurrentNetSearchPin);
        }

        private void m_clearNetlistSearchContextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearNetListSearch(true);
        }

        private void m_clearTextSearchContextToolstripMenuItem_Click(object sender, EventArgs e)
        {
            ClearTextSearch(true);
        }

        private void m_clearNetlistSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearNetListSearch(true);
        }

        private void m_clearTextSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClearTextSearch(true);
        }

        private void m_netlistSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectNetListSearch();
        }

        private void m_textSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SelectTextSearch();
        }

        private void m_buttonNetlistColour_Click(object sender, EventArgs e)
        {
            // The two flags choose which highlight colour the button sets: netlist here, pin in
            // the handler below.
            SetSearchResultHighlightColour(sender as ToolStripButton, true, false);
        }

        private void m_pinColourButton_Click(object sender, EventArgs e)
        {
            SetSearchResultHighlightColour(sender as ToolStripButton, false, true);
        }

        #endregion

        #region Designer

        /// <summary>
        /// The merge strips are hidden because only their items are merged into the host. The Edit
        /// item uses MatchOnly, so its children join the host's existing Edit menu at their merge
        /// indexes. Ctrl+N and Ctrl+F select the two searches, and the clear items start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(SchematicView));
            m_mergeToolStrip = new ToolStrip();
            m_searchDropDownButton = new ToolStripDropDownButton();
            m_netListSearchDropDown = new ToolStripMenuItem();
            m_textSearchDropDown = new ToolStripMenuItem();
            m_netlistColourButton = new ToolStripButton();
            m_pinColourButton = new ToolStripButton();
            m_mergeMenuStrip = new MenuStrip();
            edityToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            m_clearNetlistSearchToolStripMenuItem = new ToolStripMenuItem();
            m_clearTextSearchToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            m_netlistSearchToolStripMenuItem = new ToolStripMenuItem();
            m_textSearchToolStripMenuItem = new ToolStripMenuItem();
            m_mergeContextMenuStrip = new ContextMenuStrip(components);
            toolStripSeparator2 = new ToolStripSeparator();
            m_clearNetlistSearchContextToolStripMenuItem = new ToolStripMenuItem();
            m_clearTextSearchContextToolstripMenuItem = new ToolStripMenuItem();
            m_mergeToolStrip.SuspendLayout();
            m_mergeMenuStrip.SuspendLayout();
            m_mergeContextMenuStrip.SuspendLayout();
            SuspendLayout();
            //
            // m_mergeToolStrip
            //
            m_mergeToolStrip.AllowMerge = false;
            m_mergeToolStrip.Items.AddRange(new ToolStripItem[] { m_searchDropDownButton, m_netlistColourButton, m_pinColourButton });
            m_mergeToolStrip.Location = new Point(0, 0);
            m_mergeToolStrip.Name = "m_mergeToolStrip";
            m_mergeToolStrip.Size = new Size(823, 25);
            m_mergeToolStrip.TabIndex = 4;
            m_mergeToolStrip.Text = "toolStrip1";
            m_mergeToolStrip.Visible = false;
            //
            // m_searchDropDownButton
            //
            m_searchDropDownButton.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_searchDropDownButton.DropDownItems.AddRange(new ToolStripItem[] { m_netListSearchDropDown, m_textSearchDropDown });
            m_searchDropDownButton.Image = (Image)resources.GetObject("m_searchDropDownButton.Image");
            m_searchDropDownButton.ImageTransparentColor = Color.Magenta;
            m_searchDropDownButton.Margin = new Padding(10, 1, 0, 2);
            m_searchDropDownButton.MergeAction = MergeAction.Insert;
            m_searchDropDownButton.MergeIndex = 0;
            m_searchDropDownButton.Name = "m_searchDropDownButton";
            m_searchDropDownButton.Size = new Size(92, 22);
            m_searchDropDownButton.Text = "Netlist Search";
            //
            // m_netListSearchDropDown
            //
            m_netListSearchDropDown.AutoSize = false;
            m_netListSearchDropDown.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_netListSearchDropDown.ImageScaling = ToolStripItemImageScaling.None;
            m_netListSearchDropDown.Name = "m_netListSearchDropDown";
            m_netListSearchDropDown.Size = new Size(189, 22);
            m_netListSearchDropDown.Text = "Netlist Search";
            m_netListSearchDropDown.Click += m_netListSearchDropDown_Click;
            //
            // m_textSearchDropDown
            //
            m_textSearchDropDown.AutoSize = false;
            m_textSearchDropDown.DisplayStyle = ToolStripItemDisplayStyle.Text;
            m_textSearchDropDown.ImageScaling = ToolStripItemImageScaling.None;
            m_textSearchDropDown.Name = "m_textSearchDropDown";
            m_textSearchDropDown.Size = new Size(189, 22);
            m_textSearchDropDown.Text = "Text Search";
            m_textSearchDropDown.Click += m_textSearchDropDown_Click;
            //
            // m_netlistColourButton
            //
            m_netlistColourButton.Image = Resources.MelmeliaYellow;
            m_netlistColourButton.ImageScaling = ToolStripItemImageScaling.None;
            m_netlistColourButton.ImageTransparentColor = Color.Magenta;
            m_netlistColourButton.MergeAction = MergeAction.Insert;
            m_netlistColourButton.MergeIndex = 11;
            m_netlistColourButton.Name = "m_buttonNetlistColour";
            m_netlistColourButton.Size = new Size(69, 22);
            m_netlistColourButton.Text = "Netlist";
            m_netlistColourButton.ToolTipText = "Set Netlist Search result colour";
            m_netlistColourButton.Click += m_buttonNetlistColour_Click;
            //
            // m_pinColourButton
            //
            m_pinColourButton.Image = Resources.MelmeliaTestPassedGreen;
            m_pinColourButton.ImageScaling = ToolStripItemImageScaling.None;
            m_pinColourButton.ImageTransparentColor = Color.Magenta;
            m_pinColourButton.MergeAction = MergeAction.Insert;
            m_pinColourButton.MergeIndex = 12;
            m_pinColourButton.Name = "m_pinColourButton";
            m_pinColourButton.Size = new Size(69, 22);
            m_pinColourButton.Text = "Pin";
            m_pinColourButton.ToolTipText = "Set Pin Search result colour";
            m_pinColourButton.Click += m_pinColourButton_Click;
            //
            // m_mergeMenuStrip
            //
            m_mergeMenuStrip.AllowMerge = false;
            m_mergeMenuStrip.Items.AddRange(new ToolStripItem[] { edityToolStripMenuItem });
            m_mergeMenuStrip.Location = new Point(0, 0);
            m_mergeMenuStrip.Name = "m_mergeMenuStrip";
            m_mergeMenuStrip.Size = new Size(823, 24);
            m_mergeMenuStrip.TabIndex = 5;
            m_mergeMenuStrip.Text = "menuStrip1";
            m_mergeMenuStrip.Visible = false;
            //
            // edityToolStripMenuItem
            //
            edityToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { toolStripSeparator1, m_clearNetlistSearchToolStripMenuItem, m_clearTextSearchToolStripMenuItem, toolStripSeparator3, m_netlistSearchToolStripMenuItem, m_textSearchToolStripMenuItem });
            edityToolStripMenuItem.MergeAction = MergeAction.MatchOnly;
            edityToolStripMenuItem.Name = "edityToolStripMenuItem";
            edityToolStripMenuItem.Size = new Size(39, 20);
            edityToolStripMenuItem.Text = "&Edit";
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.MergeIndex = 1;
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(186, 6);
            //
            // m_clearNetlistSearchToolStripMenuItem
            //
            m_clearNetlistSearchToolStripMenuItem.Enabled = false;
            m_clearNetlistSearchToolStripMenuItem.MergeIndex = 2;
            m_clearNetlistSearchToolStripMenuItem.Name = "m_clearNetlistSearchToolStripMenuItem";
            m_clearNetlistSearchToolStripMenuItem.Size = new Size(189, 22);
            m_clearNetlistSearchToolStripMenuItem.Text = "C&lear Netlist Search";
            m_clearNetlistSearchToolStripMenuItem.Click += m_clearNetlistSearchToolStripMenuItem_Click;
            //
            // m_clearTextSearchToolStripMenuItem
            //
            m_clearTextSearchToolStripMenuItem.Enabled = false;
            m_clearTextSearchToolStripMenuItem.MergeIndex = 3;
            m_clearTextSearchToolStripMenuItem.Name = "m_clearTextSearchToolStripMenuItem";
            m_clearTextSearchToolStripMenuItem.Size = new Size(189, 22);
            m_clearTextSearchToolStripMenuItem.Text = "C&lear Text Search";
            m_clearTextSearchToolStripMenuItem.Click += m_clearTextSearchToolStripMenuItem_Click;
            //
            // toolStripSeparator3
            //
            toolStripSeparator3.MergeIndex = 6;
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(186, 6);
            //
            // m_netlistSearchToolStripMenuItem
            //
            m_netlistSearchToolStripMenuItem.MergeIndex = 7;
            m_netlistSearchToolStripMenuItem.Name = "m_netlistSearchToolStripMenuItem";
            m_netlistSearchToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.N;
            m_netlistSearchToolStripMenuItem.Size = new Size(189, 22);
            m_netlistSearchToolStripMenuItem.Text = "&Netlist Search";
            m_netlistSearchToolStripMenuItem.Click += m_netlistSearchToolStripMenuItem_Click;
            //
            // m_textSearchToolStripMenuItem
            //
            m_textSearchToolStripMenuItem.MergeIndex = 8;
            m_textSearchToolStripMenuItem.Name = "m_textSearchToolStripMenuItem";
            m_textSearchToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.F;
            m_textSearchToolStripMenuItem.Size = new Size(189, 22);
            m_textSearchToolStripMenuItem.Text = "&Text Search";
            m_textSearchToolStripMenuItem.Click += m_textSearchToolStripMenuItem_Click;
            //
            // m_mergeContextMenuStrip
            //
            m_mergeContextMenuStrip.Items.AddRange(new ToolStripItem[] { toolStripSeparator2, m_clearNetlistSearchContextToolStripMenuItem, m_clearTextSearchContextToolstripMenuItem });
            m_mergeContextMenuStrip.Name = "m_mergeContextMenuStrip";
            m_mergeContextMenuStrip.Size = new Size(177, 32);
            //
            // toolStripSeparator2
            //
            toolStripSeparator2.MergeIndex = 1;
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(173, 6);
            //
            // m_clearNetlistSearchContextToolStripMenuItem
            //
            m_clearNetlistSearchContextToolStripMenuItem.Enabled = false;
            m_clearNetlistSearchContextToolStripMenuItem.MergeIndex = 2;
            m_clearNetlistSearchContextToolStripMenuItem.Name = "m_clearNetlistSearchContextToolStripMenuItem";
            m_clearNetlistSearchContextToolStripMenuItem.Size = new Size(176, 22);
            m_clearNetlistSearchContextToolStripMenuItem.Text = "Clear Netlist Search";
            m_clearNetlistSearchContextToolStripMenuItem.Click += m_clearNetlistSearchContextToolStripMenuItem_Click;
            //
            // m_clearTextSearchContextToolstripMenuItem
            //
            m_clearTextSearchContextToolstripMenuItem.Enabled = false;
            m_clearTextSearchContextToolstripMenuItem.MergeIndex = 3;
            m_clearTextSearchContextToolstripMenuItem.Name = "m_clearTextSearchContextToolstripMenuItem";
            m_clearTextSearchContextToolstripMenuItem.Size = new Size(176, 22);
            m_clearTextSearchContextToolstripMenuItem.Text = "Clear Text Search";
            m_clearTextSearchContextToolstripMenuItem.Click += m_clearTextSearchContextToolstripMenuItem_Click;
            //
            // SchematicView
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(823, 836);
            Controls.Add(m_mergeToolStrip);
            Controls.Add(m_mergeMenuStrip);
            Name = "SchematicView";
            TabText = "SchematicView";
            Text = "SchematicView";
            m_mergeToolStrip.ResumeLayout(false);
            m_mergeToolStrip.PerformLayout();
            m_mergeMenuStrip.ResumeLayout(false);
            m_mergeMenuStrip.PerformLayout();
            m_mergeContextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
