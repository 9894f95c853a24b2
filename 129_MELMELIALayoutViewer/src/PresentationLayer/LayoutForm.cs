/*
 * Acts as the window of a board layout viewer and hands its UI actions to outside code as events.
 * Most events pass add and remove straight to the menu items, buttons and trackbars that fire
 * them. A few are raised by private handlers, or by ProcessCmdKey for keyboard zoom. Mouse mode,
 * selection type, multiple selection and units live in a LayoutViewerState. Clicks on drop-downs
 * parse the clicked item's text into an enum and write it into that state, and StateChanged copies
 * the state back into every twin control. The Plugin property swaps a plugin's drop-downs and
 * legend in and out of the mode-options row above the render control.
 */
using Autofac;
using SharpDX;
using SharpDX.Windows;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.NetlistElement;
using MELMELIA.Controls.Selectors;
using MELMELIA.Controls.ToolStrips;
using MELMELIA.Controls.Trees;
using MELMELIA.DI;
using MELMELIA.Help;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.LayoutViewer.Controllers;
using MELMELIA.LayoutViewer.Model;
using MELMELIA.LayoutViewer.Properties;
using MELMELIA.ProjectClasses;
using HelpTopics = MELMELIA.Help.HelpTopics;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    [Lifetime(Lifetime.Instance, LifetimeScope.FormWindow)]
    [HelpTopic("layoutviewer.belritix", "/layoutviewer.html")]
    partial class LayoutForm : XJForm, ILayoutForm
    {
        /// <summary>
        /// Every command key goes to this processor first in ProcessCmdKey, before the form's own
        /// Ctrl shortcuts.
        /// </summary>
        private readonly IGlobalCommandKeyProcessor m_layoutCommandKeyProcessor;
        /// <summary>
        /// Its Updated event drives the enabled state and tooltips of the undo and redo buttons,
        /// through CommandHistory_Updated.
        /// </summary>
        private readonly CommandHistory m_commandHistory;
        private readonly IBannerDisplaySettings m_bannerDisplaySettings;
        private readonly IApplicationHelp m_help;
        /// <summary>
        /// The toolbars only follow an instance that is assigned through State, because the
        /// subscription to StateChanged is made there.
        /// </summary>
        private LayoutViewerState m_state = new LayoutViewerState();
        private string m_board;
        private int m_warningCount;
        /// <summary>
        /// Null means no plugin controls are in the mode-options strip or legend table.
        /// </summary>
        private ILayoutViewerPlugin m_plugin;

        /// <summary>
        /// Raised from both the Bottom View menu item and the toolbar button, carrying the new
        /// checked state.
        /// </summary>
        public event EventHandler<bool> BottomViewEvent;

        /// <summary>
        /// The accessors attach handlers directly to the button's Click, so the form stores no
        /// delegate and handlers receive the button as sender.
        /// </summary>
        public event EventHandler UndoClicked
        {
            add => m_undoButton.Click += value;
            remove => m_undoButton.Click -= value;
        }

        public event EventHandler RedoClicked
        {
            add => m_redoButton.Click += value;
            remove => m_redoButton.Click -= value;
        }

        public event EventHandler OpenFileEvent
        {
            add => m_menuFileOpen.Click += value;
            remove => m_menuFileOpen.Click -= value;
        }

        public event EventHandler OpenFolderEvent
        {
            add => m_menuFolderOpen.Click += value;
            remove => m_menuFolderOpen.Click -= value;
        }

        /// <summary>
        /// Raised from the zoom-in button, the View menu item and Ctrl with plus, through the
        /// private handlers and ProcessCmdKey.
        /// </summary>
        public event EventHandler ZoomInEvent;
        public event EventHandler ZoomOutEvent;

        public event EventHandler ZoomToSelectionButtonEvent
        {
            add => m_buttonZoomToSelection.Click += value;
            remove => m_buttonZoomToSelection.Click -= value;
        }

        public event EventHandler AllLayersOffEvent
        {
            add => allLayerOffToolStripMenuItem.Click += value;
            remove => allLayerOffToolStripMenuItem.Click -= value;
        }

        public event EventHandler ExportImageEvent
        {
            add => exportImageToolStripMenuItem.Click += value;
            remove => exportImageToolStripMenuItem.Click -= value;
        }

        public event EventHandler PrintEvent
        {
            add => printToolStripMenuItem.Click += value;
            remove => printToolStripMenuItem.Click -= value;
        }

        public event EventHandler PrintPreviewEvent
        {
            add => printPreviewToolStripMenuItem.Click += value;
            remove => printPreviewToolStripMenuItem.Click -= value;
        }

        public event EventHandler AddImageLayerEvent
        {
            add => m_addImageLayerToolStripMenuItem.Click += value;
            remove => m_addImageLayerToolStripMenuItem.Click -= value;
        } 

        /// <summary>
        /// One subscription attaches the same handler to both the View menu item and the status-bar
        /// warnings label, and removal detaches it from both.
        /// </summary>
        public event EventHandler DisplayWarnings
        {
            add
            {
                warningsToolStripMenuItem.Click += value;
                m_toolStripLabelWarnings.Click += value;
            }
            remove
            {
                warningsToolStripMenuItem.Click -= value;
                m_toolStripLabelWarnings.Click -= value;
            }
        }

        /// <summary>
        /// Fires for both the Home toolbar button and the Zoom All menu item.
        /// </summary>
        public event EventHandler HomeButtonEvent
        {
            add
            {
                m_buttonHome.Click += value;
                zoomAllToolStripMenuItem.Click += value;
            }
            remove
            {
                m_buttonHome.Click -= value;
                zoomAllToolStripMenuItem.Click -= value;
            }
        }

        /// <summary>
        /// Fires for any of three controls: the toolbar button, the Layers menu item and the
        /// right-click menu item.
        /// </summary>
        public event EventHandler ClearSelectionEvent
        {
            add
            {
                m_buttonClearSelection.Click += value;
                clearSelectionToolStripMenuItem.Click += value;
                m_clearSelectionItem.Click += value;
            }
            remove
            {
                m_buttonClearSelection.Click -= value;
                clearSelectionToolStripMenuItem.Click -= value;
                m_clearSelectionItem.Click -= value;
            }
        }

        /// <summary>
        /// Reports changes of the raw trackbar value, from 0 to 100. Read NetFaderValue for the
        /// same value scaled to a fraction.
        /// </summary>
        public event EventHandler NetFadeValueChangedEvent
        {
            add => m_netFadeToolStripItem.ValueChanged += value;
            remove => m_netFadeToolStripItem.ValueChanged -= value;
        }

        public event EventHandler RotateClockwise
        {
            add => m_rotateClockwiseToolStripMenuItem.Click += value;
            remove => m_rotateClockwiseToolStripMenuItem.Click -= value;
        }

        public event EventHandler RotateAnticlockwise
        {
            add => m_rotateAnticlockwiseToolStripMenuItem.Click += value;
            remove => m_rotateAnticlockwiseToolStripMenuItem.Click -= value;
        }

        public event EventHandler Rotate180
        {
            add => m_rotate180ToolStripMenuItem.Click += value;
            remove => m_rotate180ToolStripMenuItem.Click -= value;
        }

        public event EventHandler ResetRotation
        {
            add => m_resetRotationToolStripMenuItem.Click += value;
            remove => m_resetRotationToolStripMenuItem.Click -= value;
        }

        public event MouseEventHandler NetFadeMouseUpEvent
        {
            add => m_netFadeToolStripItem.MouseUp += value;
            remove => m_netFadeToolStripItem.MouseUp -= value;
        }

        public event EventHandler ComponentFadeValueChangedEvent
        {
            add => m_componentFadeToolStripItem.ValueChanged += value;
            remove => m_componentFadeToolStripItem.ValueChanged -= value;
        }

        public event MouseEventHandler ComponentFadeMouseUpEvent
        {
            add => m_componentFadeToolStripItem.MouseUp += value;
            remove => m_componentFadeToolStripItem.MouseUp -= value;
        }

        public event EventHandler ToolsOptionsClicked
        {
            add => m_toolStripMenuItemOptions.Click += value;
            remove => m_toolStripMenuItemOptions.Click -= value;
        }

        public event EventHandler<NetSelectionChangedEventArgs> NetSelectionChanged;
        public event EventHandler<DeviceSelectionChangedEventArgs> DeviceSelectionChanged;

        /// <summary>
        /// The event that is raised when the form is closing
        /// </summary>
        public event EventHandler LayoutFormClosing;

        public event EventHandler<SelectorDoubleClickedEventArgs> NetSelectorDoubleClicked;
        public event EventHandler<SelectorDoubleClickedEventArgs> DeviceSelectorDoubleClicked;

        /// <summary>
        /// The fraction is Value / Maximum. For example, the default Value of 50 with Maximum 100
        /// reads as 0.5. Setting 0.333 stores Math.Round(33.3) = 33.
        /// </summary>
        public float NetFaderValue
        {
            get => (float)m_netFadeToolStripItem.Value / m_netFadeToolStripItem.Maximum;
            set => m_netFadeToolStripItem.Value = (int)Math.Round(m_netFadeToolStripItem.Maximum * value);
        }

        /// <summary>
        /// Uses the same scaling as NetFaderValue, applied to the component trackbar.
        /// </summary>
        public float ComponentFaderValue
        {
            get => (float)m_componentFadeToolStripItem.Value / m_componentFadeToolStripItem.Maximum;
            set => m_componentFadeToolStripItem.Value = (int)Math.Round(m_componentFadeToolStripItem.Maximum * value);
        }

        public LayoutViewerState State
        {
            get => m_state;
            // The setter subscribes to the new state and then calls StateChanged at once, so the
            // toolbars match the state without waiting for its first change.
            set
            {
                m_state = value;
                m_state.StateChanged += mode => StateChanged();
                StateChanged();
            }
        }

        public ILayoutViewerPlugin Plugin
        {
            get => m_plugin;
            set
            {
                // Re-assigning the current plugin returns here, so its drop-downs and legend are
                // not added a second time.
                if (value == m_plugin)
                {
                    return;
                }

                // Here m_plugin cannot be null, because null == null already returned above.
                // RemovePluginControls therefore always has a plugin to clear.
                if (value == null)
                {
                    m_pluginTable.Visible = false;
                    RemovePluginControls();
                }
                else
                {
                    // When switching plugins, the old plugin's items come out before the new ones
                    // go in, so only one set is shown.
                    if (m_plugin != null)
                    {
                        RemovePluginControls();
                    }
                    m_toolStripModeOptions.Items.Add(value.SelectionDropDown);
                    if (value.ViewDropDown != null)
                    {
                        m_toolStripModeOptions.Items.Add(value.ViewDropDown);
                    }
                    // The legend goes in column 1, beside the mode-options strip in column 0. It
                    // is capped at the form's current size.
                    value.Legend.SetMaxSize(Size);
                    m_pluginTable.Controls.Add(value.Legend, 1, 0);
                    value.Legend.Anchor = AnchorStyles.Left | AnchorStyles.Bottom;
                    m_pluginTable.Visible = true;
                }

                // Assigned last, because RemovePluginControls above reads the previous plugin from
                // m_plugin.
                m_plugin = value;
            }
        }

        /// <summary>
        /// Requires m_plugin to be non-null. It removes the plugin's selection drop-down, its view
        /// drop-down if it has one, and its legend.
        /// </summary>
        private void RemovePluginControls()
        {
            m_toolStripModeOptions.Items.Remove(m_plugin.SelectionDropDown);
            if (m_plugin.ViewDropDown != null)
            {
                m_toolStripModeOptions.Items.Remove(m_plugin.ViewDropDown);
            }
            m_pluginTable.Controls.Remove(m_plugin.Legend);
        }

        public ToolStripProgressBar ToolStripProgressBar => m_toolStripProgressBar;

        public ToolStripStatusLabel ToolStripStatusLabel => m_toolStripStatusLabel;

        public ToolStripMenuItem AddImageLayerToolStripItem => m_addImageLayerToolStripMenuItem;

        /// <summary>
        /// The getter reflects only Open File's visibility. The setter shows or hides the file-open
        /// and folder-open items, the Tools menu, Recent Files and its separator together.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool ShowStandAloneMenuItems
        {
            get => m_menuFileOpen.Visible;
            set
            {
                m_menuFileOpen.Visible = value;
                m_menuFileOpen.Enabled = value;
                m_menuFolderOpen.Visible = value;
                m_menuFolderOpen.Enabled = value;
                m_toolStripMenuItemTools.Visible = value;
                m_toolStripMenuItemTools.Enabled = value;
                m_mruToolStripMenuItem.Visible = value;
                m_mruToolStripMenuItem.Enabled = value;
                m_toolStripSeparator3.Visible = value;
            }
        }

        /// <summary>
        /// Builds the recent-files menu from the given list, inside the File menu, at the Recent
        /// Files placeholder item.
        /// </summary>
        public MELMELIA.Controls.ToolStrips.MruStripMenuInline GetMRUStripMenu(MruFileList currentMruList)
        {
            return new MruStripMenuInline(currentMruList, m_toolStripMenuItemFile, m_mruToolStripMenuItem);
        }

        public RenderControl RenderControl => m_renderControl;

        /// <summary>
        /// The setter also sets the window title. For example, a board named "B1" gives the title
        /// "B1 - Layout Viewer".
        /// </summary>
        public string Board
        {
            get => m_board;
            set
            {
                m_board = value;
                Text = m_board + " - Layout Viewer";
            }
        }

        public LayoutBoardController Controller { get; set; }

        public LayerExplorer LayerExplorer => m_layerExplorer;

        /// <summary>
        /// Set only by the injecting constructor, through viewItemsFactory. With the protected
        /// constructor it stays null, which is why Dispose uses ?.
        /// </summary>
        public IViewToolStripItems CircuitView { get; }

        /// <summary>
        /// The setter hides the warnings label and its padding at zero. Otherwise it pluralises: 1
        /// gives "1 warning" and 3 gives "3 warnings".
        /// </summary>
        public int WarningCount
        {
            get => m_warningCount;
            set
            {
                m_warningCount = value;
                m_toolStripLabelWarnings.Text = $"{m_warningCount} warning{(m_warningCount == 1 ? "" : "s")}";
                m_toolStripLabelPadding.Visible = m_warningCount > 0;
                m_toolStripLabelWarnings.Visible = m_warningCount > 0;
            }
        }

        /// <summary>
        /// Mirrors the history into the toolbar. Each button is enabled only while its stack is
        /// non-empty, and its tooltip comes from the history.
        /// </summary>
        private void CommandHistory_Updated(object sender, EventArgs e)
        {
            m_undoButton.Enabled = !m_commandHistory.UndoStackEmpty;
            m_undoButton.ToolTipText = m_commandHistory.UndoToolTip;
            m_redoButton.Enabled = !m_commandHistory.RedoStackEmpty;
            m_redoButton.ToolTipText = m_commandHistory.RedoToolTip;
        }

        /// <summary>
        /// InitializeComponent must run first, because every later step uses designer-created
        /// controls.
        /// </summary>
        public LayoutForm(
            IFormLayoutSettings formSettings,
            Func<IViewToolStripItems> viewItemsFactory,
            ILayerExplorerController layerExplorerController,
            IGlobalCommandKeyProcessor layoutCommandKeyProcessor,
            IBannerDisplaySettings bannerDisplaySettings,
            IApplicationHelp help,
            IAutowirer autowirer,
            CommandHistory commandHistory)
            : base(formSettings)
        {
            InitializeComponent();

            // Hides the standalone file items, the Tools menu and recent files until a host turns
            // them on.
            ShowStandAloneMenuItems = false;

            IsIndependentTopLevelWindow = true;

            m_layerExplorer.SetController(layerExplorerController);
            // The separator is appended before CircuitView.Install receives the right-click menu.
            m_rightClickMenu.Items.Add(new ToolStripSeparator());

            m_bannerDisplaySettings = bannerDisplaySettings;
            // Applies the current banner properties once. The subscription on the next line keeps
            // the banner in step with later updates.
            m_bannerPanel.SetProperties(m_bannerDisplaySettings.Properties);
            m_bannerDisplaySettings.SettingsUpdated += m_bannerDisplaySettings_SettingsUpdated;

            m_help = help;

            CircuitView = viewItemsFactory();

            // Parent and variant projects get every view item except the display-theme menu item.
            ViewItemsOptions options = ViewItemsOptions.All;
            if (bannerDisplaySettings.IsParentProject || bannerDisplaySettings.IsVariantProject)
            {
                options &= ~ViewItemsOptions.DisplayThemeMenuItem;
            }
            
            CircuitView.Install(m_rightClickMenu, options);

            m_layoutCommandKeyProcessor = layoutCommandKeyProcessor;

            m_commandHistory = commandHistory;
            m_commandHistory.Updated += CommandHistory_Updated;

            autowirer.Wire(m_allDevicesSelector);
            autowirer.Wire(m_allNetSelector);

            // Bitwise OR adds the accessible-devices state flag to the chosen options. Both
            // selectors get the same set plus that flag.
            var showAccessibleDevices = options | ViewItemsOptions.AccessibleDevicesState;

            m_allDevicesSelector.SetViewItemsToShow(showAccessibleDevices);
            m_allNetSelector.SetViewItemsToShow(showAccessibleDevices);

            // Replaces the designer's true for both selectors.
            m_allNetSelector.ParentNodeSelectsAll = false;
            m_allDevicesSelector.ParentNodeSelectsAll = false;
        }

        /// <summary>
        /// Runs only the designer setup. Injected dependencies, CircuitView and the command key
        /// processor stay unset.
        /// </summary>
        protected LayoutForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches from the banner settings so their SettingsUpdated no longer reaches
                // this form after it is disposed.
                m_bannerDisplaySettings.SettingsUpdated -= m_bannerDisplaySettings_SettingsUpdated;
                components?.Dispose();
                CircuitView?.Dispose();
            }

            base.Dispose(disposing);
        }

        public void ShowControls(bool visible)
        {
            m_splitContainer.Visible = visible;
            m_renderControl.Visible = visible;
        }

        /// <summary>
        /// The designer creates these controls disabled, and this is the one place that enables
        /// them together. UnitsButton and undo/redo are not included.
        /// </summary>
        public void SetViewButtonsEnabled(bool enabled)
        {
            m_buttonHome.Enabled = enabled;
            m_buttonZoomIn.Enabled = enabled;
            m_buttonZoomOut.Enabled = enabled;
            m_buttonBottomView.Enabled = enabled;
            m_buttonZoomToSelection.Enabled = enabled;
            m_buttonClearSelection.Enabled = enabled;
            m_buttonMultipleSelection.Enabled = enabled;
            m_toolStripMenuItemView.Enabled = enabled;
            m_toolStripMenuItemLayers.Enabled = enabled;
            m_toolStripDropDownMouseMode.Enabled = enabled;
            m_toolStripDropDownSelectionType.Enabled = enabled;
        }

        /// <summary>
        /// Uses the wider of the layer explorer and the selector tabs. The tabs count as zero when
        /// their panel is collapsed. For example, explorer 180 and tabs 160 give 180, applied only
        /// if it is less than the container width.
        /// </summary>
        public void SetSplitterDistance()
        {
            int tabWidth = splitContainer1.Panel2Collapsed ? 0 : m_tabControlSelector.PreferredSize.Width;
            int width = Math.Max(m_layerExplorer.DetermineWidth(), tabWidth);
            if (width < m_splitContainer.Width)
            {
                m_splitContainer.SplitterDistance = width;
            }
        }

        public bool SidePanelCollapsed
        {
            get => m_splitContainer.Panel1Collapsed;
            set => m_splitContainer.Panel1Collapsed = value;
        }

        public bool ToolStripVisible
        {
            get => clickThruToolStrip1.Visible;
            set => clickThruToolStrip1.Visible = value;
        }

        public bool StatusStripVisible
        {
            get => m_mainStatusStrip.Visible;
            set => m_mainStatusStrip.Visible = value;
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        public Vector2 MouseXYPosition { get; private set; }

        /// <summary>
        /// Both coordinates are rounded to 2 places in the state's units, with the unit
        /// abbreviation added. Refresh repaints the status strip now, so the labels follow the
        /// mouse. The position is then kept in MouseXYPosition.
        /// </summary>
        public void DisplayXY(Vector2 position)
        {
            toolStripStatusLabelX.Text = "X: " + State.Units.GetRoundedString(position.X, 2) + State.Units.GetAbbreviation();
            toolStripStatusLabelY.Text = "Y: " + State.Units.GetRoundedString(position.Y, 2) + State.Units.GetAbbreviation();
            m_mainStatusStrip.Refresh();

            MouseXYPosition = position;
        }

        public void DisplayZoom(float zoom)
        {
            // "Zoom " is literal text in the custom format and 0.0 keeps one decimal, so 2.34
            // displays as "Zoom 2.3".
            toolStripStatusLabelZoom.Text = zoom.ToString("Zoom 0.0");
        }

        /// <summary>
        /// Sets Checked in code. Click does not fire for this, so BottomViewEvent is not raised.
        /// </summary>
        public void DisplayBottomView(bool bottomViewEnabled)
        {
            bottomViewToolStripMenuItem.Checked = bottomViewEnabled;
            m_buttonBottomView.Checked = bottomViewEnabled;
        }

        public void ShowToolTip(System.Drawing.Point p, string text)
        {
            m_toolTip.Show(text, m_renderControl, p);
        }

        public void ClearToolTip()
        {
            // Shows empty text on the render control, then hides the tooltip for the form window.
            m_toolTip.Show("", m_renderControl);
            m_toolTip.Hide(this);
        }
        
        private void StateChanged()
        {
            // State can change off the UI thread. BeginInvoke queues this method on the UI thread
            // and returns without waiting.
            if (InvokeRequired)
            {
                BeginInvoke(new Action(StateChanged));
                return;
            }

            // The enum's ToString matches the menu item text. ParseMouseMode and ParseSelection
            // rely on that match when reading clicks back.
            m_toolStripDropDownMouseMode.Text = State.MouseMode.ToString();
            m_toolStripDropDownSelectionType.Text = State.SelectionType.ToString();

            SetMouseModeImage();
            SetSelectionTypeImage();

            // Setting Checked to a new value raises the CheckStateChanged handlers below, which
            // write the same value back into State.
            m_buttonMultipleSelection.Checked = State.MultipleSelection;
            m_multipleSelectionItem.Checked = State.MultipleSelection;

            UnitsButton.Text = State.Units.GetAbbreviation();
        }

        /// <summary>
        /// Copies the icon of the matching right-click item onto both the context submenu and the
        /// toolbar drop-down. A mode with no case here leaves the previous image.
        /// </summary>
        private void SetMouseModeImage()
        {
            ToolStripMenuItem menuItem = null;
            switch(State.MouseMode)
            {
                case MouseMode.Measure:
                    menuItem = m_measureModeItem;
                    break;
                case MouseMode.Pan:
                    menuItem = m_panModeItem;
                    break;
                case MouseMode.Select:
                    menuItem = m_selectModeItem;
                    break;
                case MouseMode.Tracking:
                    menuItem = m_trackingModeItem;
                    break;
                case MouseMode.Zoom:
                    menuItem = m_zoomModeItem;
                    break;
            }

            if (menuItem != null)
            {
                m_mouseModeMenu.Image = menuItem.Image;
                m_toolStripDropDownMouseMode.Image = menuItem.Image;
            }
        }

        /// <summary>
        /// Uses the same mapping as SetMouseModeImage, for selection types.
        /// </summary>
        private void SetSelectionTypeImage()
        {
            ToolStripMenuItem menuItem = null;
            switch (State.SelectionType)
            {
                case SelectionType.Components:
                    menuItem = m_componentsSelectionTypeItem;
                    break;
                case SelectionType.Nets:
                    menuItem = m_netsSelectionTypeItem;
                    break;
                case SelectionType.Pins:
                    menuItem = m_pinsSelectionTypeItem;
                    break;
                case SelectionType.Any:
                    menuItem = m_anySelectionTypeItem;
                    break;
            }

            if (menuItem != null)
            {
                m_selectionTypeMenu.Image = menuItem.Image;
                m_toolStripDropDownSelectionType.Image = menuItem.Image;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Raised after base handling, whatever e.Cancel holds.
            LayoutFormClosing?.Invoke(this, EventArgs.Empty);
        }

        private void m_buttonMultipleSelection_CheckStateChanged(object sender, EventArgs e)
        {
            State.SetMultipleSelection(m_buttonMultipleSelection.Checked, false);
        }

        private void m_multipleSelectionItem_CheckStateChanged(object sender, EventArgs e)
        {
            State.SetMultipleSelection(m_multipleSelectionItem.Checked, false);
        }

        private void bottomViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Keeps the toolbar twin in step before notifying. m_bottomViewButton_Click below does
            // the same in the other direction.
            m_buttonBottomView.Checked = bottomViewToolStripMenuItem.Checked;
            BottomViewEvent?.Invoke(sender, bottomViewToolStripMenuItem.Checked);
        }

        private void m_bottomViewButton_Click(object sender, EventArgs e)
        {
            bottomViewToolStripMenuItem.Checked = m_buttonBottomView.Checked;
            BottomViewEvent?.Invoke(sender, m_buttonBottomView.Checked);
        }

        private void helpContentsButton_Click(object sender, EventArgs e)
        {
            m_help.GotoTopic(HelpTopics.LayoutViewerContents);
        }

        private void m_zoomOutButton_Click(object sender, EventArgs e)
        {
            ZoomOutEvent?.Invoke(sender, e);
        }

        private void zoomOutCtrlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZoomOutEvent?.Invoke(sender, e);
        }

        private void m_zoomInButton_Click(object sender, EventArgs e)
        {
            ZoomInEvent?.Invoke(sender, e);
        }

        private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ZoomInEvent?.Invoke(sender, e);
        }

        public AllNetSelector NetSelector => m_allNetSelector;

        public AllDevicesSelector DeviceSelector => m_allDevicesSelector;

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The processor sees every key first. Its answer is kept, and Ctrl shortcuts below can
            // only add to it.
            bool handled = m_layoutCommandKeyProcessor.ProcessCommandKey(keyData);

            if ((keyData & Keys.Control) != 0)
            {
                // Masking with KeyCode drops the modifiers, so Ctrl+Shift+plus also zooms. Both
                // the numpad and the main-keyboard plus and minus keys match.
                switch (keyData & Keys.KeyCode)
                {
                    case Keys.Add:
                    case Keys.Oemplus:
                        ZoomInEvent?.Invoke(this, EventArgs.Empty);
                        handled = true;
                        break;
                    case Keys.Subtract:
                    case Keys.OemMinus:
                        ZoomOutEvent?.Invoke(this, EventArgs.Empty);
                        handled = true;
                        break;
                    case Keys.F:
                        // Focuses the find box but leaves handled as it was, so base processing
                        // still receives Ctrl+F.
                        NetlistToolStripItem.Focus();
                        break;
                }
            }

            // The short-circuit skips base processing once the key is handled.
            return handled || base.ProcessCmdKey(ref msg, keyData);
        }

        private void ParseSelection(string selection)
        {
            // Menu texts must match SelectionType names exactly, for example "Nets". Text that
            // does not parse is ignored.
            if(Enum.TryParse(selection, out SelectionType mode))
            {
                State.SetSelectionType(mode, false);

                // Choosing a selection type switches to Select unless the mode is already Measure
                // or Select. For example, Pan with Nets chosen becomes Select.
                if(State.MouseMode != MouseMode.Measure && State.MouseMode != MouseMode.Select)
                {
                    State.SetMouseMode(MouseMode.Select, false);
                }
            }
        }

        private void SelectionTypeDropDown_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ParseSelection(e.ClickedItem.Text);
        }

        private void m_selectionTypeMenu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ParseSelection(e.ClickedItem.Text);
        }

        private void ParseMouseMode(string mode)
        {
            // Item texts such as "Pan" or "Tracking" are parsed as MouseMode names. Unmatched text
            // changes nothing.
            if(Enum.TryParse(mode, out MouseMode newMode))
            {
                State.SetMouseMode(newMode, false);
            }
        }

        private void MouseModeDropDown_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ParseMouseMode(e.ClickedItem.Text);
        }

        private void m_mouseModeMenu_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ParseMouseMode(e.ClickedItem.Text);
        }

        private void Device_Selector_DoubleClick(object sender, EventArgs e)
        {
            IEnumerable<DeviceDescriptor> selectedItems = m_allDevicesSelector.SelectedItems.OfType<DeviceDescriptor>();
            // The multiple-selection flag is read from the context menu item, which StateChanged
            // keeps in step with the toolbar button.
            DeviceSelectorDoubleClicked?.Invoke(this, new SelectorDoubleClickedEventArgs(selectedItems, m_multipleSelectionItem.Checked));
        }

        private void Net_Selector_DoubleClick(object sender, EventArgs e)
        {
            IEnumerable<NetDescriptor> selectedItems = m_allNetSelector.SelectedItems.OfType<NetDescriptor>();
            // Same as the device double-click above, filtered to NetDescriptor items.
            NetSelectorDoubleClicked?.Invoke(this, new SelectorDoubleClickedEventArgs(selectedItems, m_multipleSelectionItem.Checked));
        }

        private void m_bannerDisplaySettings_SettingsUpdated(object sender, EventArgs e)
        {
            m_bannerPanel.SetProperties(m_bannerDisplaySettings.Properties);
        }

        private void m_allNetSelector_SelectionChanged(object sender, EventArgs e)
        {
            // OfType keeps only NetDescriptor items and is deferred, so the filtering runs when a
            // subscriber enumerates the sequence.
            IEnumerable<NetDescriptor> selectedItems = m_allNetSelector.SelectedItems.OfType<NetDescriptor>();
            NetSelectionChanged?.Invoke(this, new NetSelectionChangedEventArgs(selectedItems));
        }

        private void m_allDevicesSelector_SelectionChanged(object sender, EventArgs e)
        {
            // Same filtering as for nets, keeping only DeviceDescriptor items.
            IEnumerable<DeviceDescriptor> selectedItems = m_allDevicesSelector.SelectedItems.OfType<DeviceDescriptor>();
            DeviceSelectionChanged?.Invoke(this, new DeviceSelectionChangedEventArgs(selectedItems));

        }
    }
}
