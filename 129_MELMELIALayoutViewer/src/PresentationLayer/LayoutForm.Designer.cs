using MELMELIA.Controls;

namespace MELMELIA.LayoutViewer.PresentationLayer
{
    partial class LayoutForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private LayerExplorer m_layerExplorer;
        private SharpDX.Windows.RenderControl m_renderControl;
        private System.Windows.Forms.SplitContainer m_splitContainer;
        private System.Windows.Forms.StatusStrip m_mainStatusStrip;
        private System.Windows.Forms.ToolStripProgressBar m_toolStripProgressBar;
        private System.Windows.Forms.ToolStripStatusLabel m_toolStripStatusLabel;
        private Controls.XJPanel xjPanel1;
        private System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemFile;
        private System.Windows.Forms.ToolStripMenuItem newToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_menuFileOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelSpacer;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelX;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelY;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelZoom;
        private System.Windows.Forms.ContextMenuStrip m_rightClickMenu;
        private System.Windows.Forms.ToolStripMenuItem m_mouseModeMenu;
        private System.Windows.Forms.ToolStripMenuItem m_panModeItem;
        private System.Windows.Forms.ToolStripMenuItem m_zoomModeItem;
        private System.Windows.Forms.ToolStripMenuItem m_selectModeItem;
        private System.Windows.Forms.ToolStripMenuItem m_measureModeItem;
        private System.Windows.Forms.ToolStripMenuItem m_selectionTypeMenu;
        private System.Windows.Forms.ToolStripMenuItem m_componentsSelectionTypeItem;
        private System.Windows.Forms.ToolStripMenuItem m_netsSelectionTypeItem;
        private System.Windows.Forms.ToolStripMenuItem m_clearSelectionItem;
        private System.Windows.Forms.ToolStripMenuItem m_multipleSelectionItem;
        private System.Windows.Forms.ToolStripMenuItem m_pinsSelectionTypeItem;
        internal System.Windows.Forms.ToolTip m_toolTip;
        private Controls.ToolStrips.ClickThruToolStrip clickThruToolStrip1;
        private System.Windows.Forms.ToolStripButton m_buttonClearSelection;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripLabel m_selectionFadeLabel;
        private Controls.ToolStrips.TrackBarToolStripItem m_netFadeToolStripItem;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemView;
        private System.Windows.Forms.ToolStripMenuItem bottomViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        public System.Windows.Forms.ToolStripButton UnitsButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        public Controls.NetlistElement.NetlistElementComboBoxToolStripItem NetlistToolStripItem;
        private System.Windows.Forms.ToolStripStatusLabel m_toolStripLabelWarnings;
        private System.Windows.Forms.ToolStripStatusLabel m_toolStripLabelPadding;
        private System.Windows.Forms.ToolStripButton m_buttonHome;
        private System.Windows.Forms.ToolStripMenuItem componentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem netsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pinsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton m_buttonZoomIn;
        private System.Windows.Forms.ToolStripButton m_buttonZoomOut;
        private System.Windows.Forms.ToolStripButton m_buttonBottomView;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemLayers;
        private System.Windows.Forms.ToolStripMenuItem clearSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem warningsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomOutCtrlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zoomAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel m_toolStripLabelMouseMode;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton m_buttonZoomToSelection;
        private System.Windows.Forms.ToolStripMenuItem zoomToSelectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allLayerOffToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_addImageLayerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem anyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_anySelectionTypeItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private MELMELIA.Controls.Selectors.AllNetSelector m_allNetSelector;
        private System.Windows.Forms.ToolStripMenuItem trackingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_trackingModeItem;
        private System.Windows.Forms.ToolStripLabel m_netSelectionFadeLabel;
        private Controls.ToolStrips.TrackBarToolStripItem m_componentFadeToolStripItem;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripMenuItem exportImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton m_redoButton;
        private System.Windows.Forms.ToolStripButton m_undoButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownMouseMode;
        private System.Windows.Forms.ToolStripDropDownButton m_toolStripDropDownSelectionType;
        private System.Windows.Forms.ToolStripButton m_buttonMultipleSelection;
        private System.Windows.Forms.TabControl m_tabControlSelector;
        private System.Windows.Forms.TabPage m_tabPageNets;
        private System.Windows.Forms.TabPage m_tabPageDevices;
        private MELMELIA.Controls.Selectors.AllDevicesSelector m_allDevicesSelector;
        private Controls.ToolStrips.ClickThruToolStrip m_toolStripModeOptions;
        private System.Windows.Forms.TableLayoutPanel m_pluginTable;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Controls.XJPanel xjPanel2;
        private Controls.BannerPanel m_bannerPanel;
        private System.Windows.Forms.ToolStripMenuItem rotateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_rotateClockwiseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_resetRotationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_rotateAnticlockwiseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_rotate180ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem m_menuFolderOpen;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemTools;
        private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItemOptions;
        private System.Windows.Forms.ToolStripSeparator m_toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem m_mruToolStripMenuItem;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
            System.Windows.Forms.ToolStripMenuItem panToolStripMenuItem;
            System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
            System.Windows.Forms.ToolStripMenuItem selectToolStripMenuItem;
            System.Windows.Forms.ToolStripMenuItem measureToolStripMenuItem;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutForm));
            this.m_renderControl = new SharpDX.Windows.RenderControl();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.xjPanel1 = new MELMELIA.Controls.XJPanel();
            this.m_layerExplorer = new MELMELIA.LayoutViewer.PresentationLayer.LayerExplorer();
            this.xjPanel2 = new MELMELIA.Controls.XJPanel();
            this.m_tabControlSelector = new System.Windows.Forms.TabControl();
            this.m_tabPageNets = new System.Windows.Forms.TabPage();
            this.m_allNetSelector = new MELMELIA.Controls.Selectors.AllNetSelector();
            this.m_tabPageDevices = new System.Windows.Forms.TabPage();
            this.m_allDevicesSelector = new MELMELIA.Controls.Selectors.AllDevicesSelector();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_pluginTable = new System.Windows.Forms.TableLayoutPanel();
            this.m_toolStripModeOptions = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
            this.m_mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.m_toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.m_toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSpacer = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelX = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelY = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelZoom = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_toolStripLabelPadding = new System.Windows.Forms.ToolStripStatusLabel();
            this.m_toolStripLabelWarnings = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.m_toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuFileOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.m_menuFolderOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.m_mruToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemLayers = new System.Windows.Forms.ToolStripMenuItem();
            this.clearSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allLayerOffToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_addImageLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.bottomViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.warningsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomOutCtrlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoomToSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rotateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_rotateClockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_rotateAnticlockwiseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_rotate180ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_resetRotationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemTools = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_rightClickMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.m_mouseModeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_panModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_zoomModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_selectModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_trackingModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_measureModeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_selectionTypeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.m_componentsSelectionTypeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_netsSelectionTypeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_pinsSelectionTypeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_anySelectionTypeItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_clearSelectionItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_multipleSelectionItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.clickThruToolStrip1 = new MELMELIA.Controls.ToolStrips.ClickThruToolStrip();
            this.m_buttonHome = new System.Windows.Forms.ToolStripButton();
            this.m_buttonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.m_buttonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.m_buttonBottomView = new System.Windows.Forms.ToolStripButton();
            this.m_buttonZoomToSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.m_undoButton = new System.Windows.Forms.ToolStripButton();
            this.m_redoButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.m_toolStripLabelMouseMode = new System.Windows.Forms.ToolStripLabel();
            this.m_toolStripDropDownMouseMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.trackingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.m_toolStripDropDownSelectionType = new System.Windows.Forms.ToolStripDropDownButton();
            this.componentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.netsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pinsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.anyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.m_buttonClearSelection = new System.Windows.Forms.ToolStripButton();
            this.m_buttonMultipleSelection = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.NetlistToolStripItem = new MELMELIA.Controls.NetlistElement.NetlistElementComboBoxToolStripItem();
            this.UnitsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.m_selectionFadeLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_netFadeToolStripItem = new MELMELIA.Controls.ToolStrips.TrackBarToolStripItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.m_netSelectionFadeLabel = new System.Windows.Forms.ToolStripLabel();
            this.m_componentFadeToolStripItem = new MELMELIA.Controls.ToolStrips.TrackBarToolStripItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_bannerPanel = new MELMELIA.Controls.BannerPanel();
            toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            panToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            measureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.xjPanel1.ContentPanel.SuspendLayout();
            this.xjPanel1.SuspendLayout();
            this.xjPanel2.ContentPanel.SuspendLayout();
            this.xjPanel2.SuspendLayout();
            this.m_tabControlSelector.SuspendLayout();
            this.m_tabPageNets.SuspendLayout();
            this.m_tabPageDevices.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_pluginTable.SuspendLayout();
            this.m_mainStatusStrip.SuspendLayout();
            this.menuStripMain.SuspendLayout();
            this.m_rightClickMenu.SuspendLayout();
            this.clickThruToolStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripSeparator10
            // 
            toolStripSeparator10.Name = "toolStripSeparator10";
            toolStripSeparator10.Size = new System.Drawing.Size(6, 28);
            // 
            // panToolStripMenuItem
            // 
            panToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pan_mode;
            panToolStripMenuItem.Name = "panToolStripMenuItem";
            panToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            panToolStripMenuItem.Text = "Pan";
            // 
            // zoomToolStripMenuItem
            // 
            zoomToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_mode;
            zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
            zoomToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            zoomToolStripMenuItem.Text = "Zoom";
            // 
            // selectToolStripMenuItem
            // 
            selectToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.select_mode;
            selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            selectToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            selectToolStripMenuItem.Text = "Select";
            // 
            // measureToolStripMenuItem
            // 
            measureToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.measure_mode;
            measureToolStripMenuItem.Name = "measureToolStripMenuItem";
            measureToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            measureToolStripMenuItem.Text = "Measure";
            // 
            // m_renderControl
            // 
            this.m_renderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_renderControl.Location = new System.Drawing.Point(1, 26);
            this.m_renderControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_renderControl.Name = "m_renderControl";
            this.m_renderControl.Size = new System.Drawing.Size(1016, 414);
            this.m_renderControl.TabIndex = 0;
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.splitContainer1);
            this.m_splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.m_splitContainer.Size = new System.Drawing.Size(1222, 441);
            this.m_splitContainer.SplitterDistance = 200;
            this.m_splitContainer.TabIndex = 2;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.xjPanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.xjPanel2);
            this.splitContainer1.Size = new System.Drawing.Size(197, 441);
            this.splitContainer1.SplitterDistance = 213;
            this.splitContainer1.TabIndex = 2;
            // 
            // xjPanel1
            // 
            this.xjPanel1.ContentPanel.Controls.Add(this.m_layerExplorer);
            this.xjPanel1.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xjPanel1.ContentPanel.Location = new System.Drawing.Point(0, 22);
            this.xjPanel1.ContentPanel.Name = "ContentPanel";
            this.xjPanel1.ContentPanel.Size = new System.Drawing.Size(197, 191);
            this.xjPanel1.ContentPanel.TabIndex = 1;
            this.xjPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xjPanel1.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.Colour;
            this.xjPanel1.HeaderText = "Layers";
            this.xjPanel1.Location = new System.Drawing.Point(0, 0);
            this.xjPanel1.Name = "xjPanel1";
            this.xjPanel1.Size = new System.Drawing.Size(197, 213);
            this.xjPanel1.TabIndex = 2;
            // 
            // m_layerExplorer
            // 
            this.m_layerExplorer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layerExplorer.Location = new System.Drawing.Point(0, 0);
            this.m_layerExplorer.Name = "m_layerExplorer";
            this.m_layerExplorer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_layerExplorer.Size = new System.Drawing.Size(197, 191);
            this.m_layerExplorer.TabIndex = 1;
            // 
            // xjPanel2
            // 
            this.xjPanel2.ContentPanel.Controls.Add(this.m_tabControlSelector);
            this.xjPanel2.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xjPanel2.ContentPanel.Location = new System.Drawing.Point(0, 22);
            this.xjPanel2.ContentPanel.Name = "ContentPanel";
            this.xjPanel2.ContentPanel.Size = new System.Drawing.Size(197, 202);
            this.xjPanel2.ContentPanel.TabIndex = 1;
            this.xjPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xjPanel2.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.Colour;
            this.xjPanel2.HeaderText = "Selectors";
            this.xjPanel2.Location = new System.Drawing.Point(0, 0);
            this.xjPanel2.Name = "xjPanel2";
            this.xjPanel2.Size = new System.Drawing.Size(197, 224);
            this.xjPanel2.TabIndex = 3;
            // 
            // m_tabControlSelector
            // 
            this.m_tabControlSelector.Controls.Add(this.m_tabPageNets);
            this.m_tabControlSelector.Controls.Add(this.m_tabPageDevices);
            this.m_tabControlSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tabControlSelector.Location = new System.Drawing.Point(0, 0);
            this.m_tabControlSelector.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabControlSelector.Name = "m_tabControlSelector";
            this.m_tabControlSelector.Padding = new System.Drawing.Point(0, 0);
            this.m_tabControlSelector.SelectedIndex = 0;
            this.m_tabControlSelector.Size = new System.Drawing.Size(197, 202);
            this.m_tabControlSelector.TabIndex = 1;
            // 
            // m_tabPageNets
            // 
            this.m_tabPageNets.Controls.Add(this.m_allNetSelector);
            this.m_tabPageNets.Location = new System.Drawing.Point(4, 22);
            this.m_tabPageNets.Margin = new System.Windows.Forms.Padding(0);
            this.m_tabPageNets.Name = "m_tabPageNets";
            this.m_tabPageNets.Size = new System.Drawing.Size(189, 176);
            this.m_tabPageNets.TabIndex = 0;
            this.m_tabPageNets.Text = "Nets";
            this.m_tabPageNets.UseVisualStyleBackColor = true;
            // 
            // m_allNetSelector
            // 
            this.m_allNetSelector.AccessibleDevicesChecked = false;
            this.m_allNetSelector.AccessibleDevicesEnabled = true;
            this.m_allNetSelector.AdditionalFilter = null;
            this.m_allNetSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_allNetSelector.DragDropHdlr = null;
            this.m_allNetSelector.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.Hidden;
            this.m_allNetSelector.Location = new System.Drawing.Point(0, 0);
            this.m_allNetSelector.Margin = new System.Windows.Forms.Padding(0);
            this.m_allNetSelector.Name = "m_allNetSelector";
            this.m_allNetSelector.ParentNodeSelectsAll = true;
            this.m_allNetSelector.ShowSubCategoriesChecked = false;
            this.m_allNetSelector.ShowSubCategoriesEnabled = false;
            this.m_allNetSelector.Size = new System.Drawing.Size(189, 176);
            this.m_allNetSelector.TabIndex = 2;
            this.m_allNetSelector.SelectionChanged += new System.EventHandler(this.m_allNetSelector_SelectionChanged);
            this.m_allNetSelector.SelectionDoubleClick += new System.EventHandler(this.Net_Selector_DoubleClick);
            // 
            // m_tabPageDevices
            // 
            this.m_tabPageDevices.Controls.Add(this.m_allDevicesSelector);
            this.m_tabPageDevices.Location = new System.Drawing.Point(4, 22);
            this.m_tabPageDevices.Name = "m_tabPageDevices";
            this.m_tabPageDevices.Size = new System.Drawing.Size(189, 176);
            this.m_tabPageDevices.TabIndex = 1;
            this.m_tabPageDevices.Text = "Devices";
            this.m_tabPageDevices.UseVisualStyleBackColor = true;
            // 
            // m_allDevicesSelector
            // 
            this.m_allDevicesSelector.AccessibleDevicesChecked = false;
            this.m_allDevicesSelector.AccessibleDevicesEnabled = true;
            this.m_allDevicesSelector.AdditionalFilter = null;
            this.m_allDevicesSelector.ContextBoard = null;
            this.m_allDevicesSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_allDevicesSelector.DragDropHdlr = null;
            this.m_allDevicesSelector.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.Hidden;
            this.m_allDevicesSelector.Location = new System.Drawing.Point(0, 0);
            this.m_allDevicesSelector.Margin = new System.Windows.Forms.Padding(0);
            this.m_allDevicesSelector.Name = "m_allDevicesSelector";
            this.m_allDevicesSelector.ParentNodeSelectsAll = true;
            this.m_allDevicesSelector.SelectExternalHardware = false;
            this.m_allDevicesSelector.ShowSubCategoriesChecked = false;
            this.m_allDevicesSelector.ShowSubCategoriesEnabled = false;
            this.m_allDevicesSelector.Size = new System.Drawing.Size(189, 176);
            this.m_allDevicesSelector.TabIndex = 0;
            this.m_allDevicesSelector.SelectionChanged += new System.EventHandler(this.m_allDevicesSelector_SelectionChanged);
            this.m_allDevicesSelector.SelectionDoubleClick += new System.EventHandler(this.Device_Selector_DoubleClick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Black;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_pluginTable, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_renderControl, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(1);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1018, 441);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // m_pluginTable
            // 
            this.m_pluginTable.AutoSize = true;
            this.m_pluginTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_pluginTable.BackColor = System.Drawing.Color.White;
            this.m_pluginTable.ColumnCount = 2;
            this.m_pluginTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_pluginTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.m_pluginTable.Controls.Add(this.m_toolStripModeOptions, 0, 0);
            this.m_pluginTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_pluginTable.Location = new System.Drawing.Point(1, 1);
            this.m_pluginTable.Margin = new System.Windows.Forms.Padding(0);
            this.m_pluginTable.Name = "m_pluginTable";
            this.m_pluginTable.RowCount = 1;
            this.m_pluginTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_pluginTable.Size = new System.Drawing.Size(1016, 25);
            this.m_pluginTable.TabIndex = 2;
            this.m_pluginTable.Visible = false;
            // 
            // m_toolStripModeOptions
            // 
            this.m_toolStripModeOptions.BackColor = System.Drawing.Color.White;
            this.m_toolStripModeOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_toolStripModeOptions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStripModeOptions.Location = new System.Drawing.Point(0, 0);
            this.m_toolStripModeOptions.Name = "m_toolStripModeOptions";
            this.m_toolStripModeOptions.Padding = new System.Windows.Forms.Padding(0);
            this.m_toolStripModeOptions.Size = new System.Drawing.Size(102, 25);
            this.m_toolStripModeOptions.TabIndex = 1;
            this.m_toolStripModeOptions.Text = "clickThruToolStrip2";
            // 
            // m_mainStatusStrip
            // 
            this.m_mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripProgressBar,
            this.m_toolStripStatusLabel,
            this.toolStripStatusLabelSpacer,
            this.toolStripStatusLabelX,
            this.toolStripStatusLabelY,
            this.toolStripStatusLabelZoom,
            this.m_toolStripLabelPadding,
            this.m_toolStripLabelWarnings});
            this.m_mainStatusStrip.Location = new System.Drawing.Point(0, 526);
            this.m_mainStatusStrip.Name = "m_mainStatusStrip";
            this.m_mainStatusStrip.Size = new System.Drawing.Size(1222, 27);
            this.m_mainStatusStrip.TabIndex = 3;
            this.m_mainStatusStrip.Text = "statusStrip1";
            // 
            // m_toolStripProgressBar
            // 
            this.m_toolStripProgressBar.Name = "m_toolStripProgressBar";
            this.m_toolStripProgressBar.Size = new System.Drawing.Size(100, 21);
            // 
            // m_toolStripStatusLabel
            // 
            this.m_toolStripStatusLabel.AutoSize = false;
            this.m_toolStripStatusLabel.Name = "m_toolStripStatusLabel";
            this.m_toolStripStatusLabel.Size = new System.Drawing.Size(150, 22);
            this.m_toolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // toolStripStatusLabelSpacer
            // 
            this.toolStripStatusLabelSpacer.Name = "toolStripStatusLabelSpacer";
            this.toolStripStatusLabelSpacer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripStatusLabelSpacer.Size = new System.Drawing.Size(914, 22);
            this.toolStripStatusLabelSpacer.Spring = true;
            // 
            // toolStripStatusLabelX
            // 
            this.toolStripStatusLabelX.Name = "toolStripStatusLabelX";
            this.toolStripStatusLabelX.Size = new System.Drawing.Size(14, 22);
            this.toolStripStatusLabelX.Text = "X";
            // 
            // toolStripStatusLabelY
            // 
            this.toolStripStatusLabelY.Name = "toolStripStatusLabelY";
            this.toolStripStatusLabelY.Size = new System.Drawing.Size(14, 22);
            this.toolStripStatusLabelY.Text = "Y";
            // 
            // toolStripStatusLabelZoom
            // 
            this.toolStripStatusLabelZoom.Name = "toolStripStatusLabelZoom";
            this.toolStripStatusLabelZoom.Size = new System.Drawing.Size(0, 22);
            // 
            // m_toolStripLabelPadding
            // 
            this.m_toolStripLabelPadding.Name = "m_toolStripLabelPadding";
            this.m_toolStripLabelPadding.Size = new System.Drawing.Size(13, 22);
            this.m_toolStripLabelPadding.Text = "  ";
            // 
            // m_toolStripLabelWarnings
            // 
            this.m_toolStripLabelWarnings.Image = global::MELMELIA.LayoutViewer.Properties.Resources.Warnings;
            this.m_toolStripLabelWarnings.Name = "m_toolStripLabelWarnings";
            this.m_toolStripLabelWarnings.Size = new System.Drawing.Size(73, 22);
            this.m_toolStripLabelWarnings.Text = "Warnings";
            this.m_toolStripLabelWarnings.Visible = false;
            // 
            // menuStripMain
            // 
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemFile,
            this.m_toolStripMenuItemLayers,
            this.m_toolStripMenuItemView,
            this.m_toolStripMenuItemTools,
            this.m_toolStripMenuItemHelp});
            this.menuStripMain.Location = new System.Drawing.Point(0, 0);
            this.menuStripMain.Name = "menuStripMain";
            this.menuStripMain.Size = new System.Drawing.Size(1222, 24);
            this.menuStripMain.TabIndex = 4;
            this.menuStripMain.Text = "menuStrip1";
            // 
            // m_toolStripMenuItemFile
            // 
            this.m_toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.m_menuFileOpen,
            this.m_menuFolderOpen,
            this.toolStripSeparator,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.printToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.exportImageToolStripMenuItem,
            this.toolStripSeparator2,
            this.m_mruToolStripMenuItem,
            this.m_toolStripSeparator3,
            this.closeToolStripMenuItem});
            this.m_toolStripMenuItemFile.Name = "m_toolStripMenuItemFile";
            this.m_toolStripMenuItemFile.Size = new System.Drawing.Size(37, 20);
            this.m_toolStripMenuItemFile.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.newToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Visible = false;
            // 
            // m_menuFileOpen
            // 
            this.m_menuFileOpen.Image = global::MELMELIA.LayoutViewer.Properties.Resources.openFile;
            this.m_menuFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_menuFileOpen.Name = "m_menuFileOpen";
            this.m_menuFileOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.m_menuFileOpen.Size = new System.Drawing.Size(179, 22);
            this.m_menuFileOpen.Text = "&Open File";
            // 
            // m_menuFolderOpen
            // 
            this.m_menuFolderOpen.Image = global::MELMELIA.LayoutViewer.Properties.Resources.openFolder;
            this.m_menuFolderOpen.Name = "m_menuFolderOpen";
            this.m_menuFolderOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.m_menuFolderOpen.Size = new System.Drawing.Size(179, 22);
            this.m_menuFolderOpen.Text = "Open &Folder";
            // 
            // toolStripSeparator
            // 
            this.toolStripSeparator.Name = "toolStripSeparator";
            this.toolStripSeparator.Size = new System.Drawing.Size(176, 6);
            this.toolStripSeparator.Visible = false;
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
            this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Visible = false;
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Visible = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.printToolStripMenuItem.Text = "&Print";
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printPreviewToolStripMenuItem.Image")));
            this.printPreviewToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Pre&view";
            // 
            // exportImageToolStripMenuItem
            // 
            this.exportImageToolStripMenuItem.Name = "exportImageToolStripMenuItem";
            this.exportImageToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.exportImageToolStripMenuItem.Text = "Export Image";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(176, 6);
            // 
            // m_mruToolStripMenuItem
            // 
            this.m_mruToolStripMenuItem.Name = "m_mruToolStripMenuItem";
            this.m_mruToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.m_mruToolStripMenuItem.Text = "Recent Files";
            // 
            // m_toolStripSeparator3
            // 
            this.m_toolStripSeparator3.Name = "m_toolStripSeparator3";
            this.m_toolStripSeparator3.Size = new System.Drawing.Size(176, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.closeToolStripMenuItem.Text = "C&lose";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // m_toolStripMenuItemLayers
            // 
            this.m_toolStripMenuItemLayers.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearSelectionToolStripMenuItem,
            this.allLayerOffToolStripMenuItem,
            this.m_addImageLayerToolStripMenuItem});
            this.m_toolStripMenuItemLayers.Enabled = false;
            this.m_toolStripMenuItemLayers.Name = "m_toolStripMenuItemLayers";
            this.m_toolStripMenuItemLayers.Size = new System.Drawing.Size(52, 20);
            this.m_toolStripMenuItemLayers.Text = "Layers";
            // 
            // clearSelectionToolStripMenuItem
            // 
            this.clearSelectionToolStripMenuItem.Name = "clearSelectionToolStripMenuItem";
            this.clearSelectionToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.clearSelectionToolStripMenuItem.Text = "Clear Selection";
            // 
            // allLayerOffToolStripMenuItem
            // 
            this.allLayerOffToolStripMenuItem.Name = "allLayerOffToolStripMenuItem";
            this.allLayerOffToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.allLayerOffToolStripMenuItem.Text = "All Layer Off";
            // 
            // m_addImageLayerToolStripMenuItem
            // 
            this.m_addImageLayerToolStripMenuItem.Name = "m_addImageLayerToolStripMenuItem";
            this.m_addImageLayerToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.m_addImageLayerToolStripMenuItem.Text = "Add Image Layer";
            // 
            // m_toolStripMenuItemView
            // 
            this.m_toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bottomViewToolStripMenuItem,
            this.warningsToolStripMenuItem,
            this.zoomInToolStripMenuItem,
            this.zoomOutCtrlToolStripMenuItem,
            this.zoomAllToolStripMenuItem,
            this.zoomToSelectionToolStripMenuItem,
            this.rotateToolStripMenuItem});
            this.m_toolStripMenuItemView.Enabled = false;
            this.m_toolStripMenuItemView.Name = "m_toolStripMenuItemView";
            this.m_toolStripMenuItemView.Size = new System.Drawing.Size(44, 20);
            this.m_toolStripMenuItemView.Text = "View";
            // 
            // bottomViewToolStripMenuItem
            // 
            this.bottomViewToolStripMenuItem.CheckOnClick = true;
            this.bottomViewToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.bottom_view;
            this.bottomViewToolStripMenuItem.Name = "bottomViewToolStripMenuItem";
            this.bottomViewToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.bottomViewToolStripMenuItem.Text = "Bottom View";
            this.bottomViewToolStripMenuItem.Click += new System.EventHandler(this.bottomViewToolStripMenuItem_Click);
            // 
            // warningsToolStripMenuItem
            // 
            this.warningsToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.Warnings;
            this.warningsToolStripMenuItem.Name = "warningsToolStripMenuItem";
            this.warningsToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.warningsToolStripMenuItem.Text = "&Warnings...";
            // 
            // zoomInToolStripMenuItem
            // 
            this.zoomInToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_in;
            this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
            this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.zoomInToolStripMenuItem.Text = "Zoom In                Ctrl +";
            this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
            // 
            // zoomOutCtrlToolStripMenuItem
            // 
            this.zoomOutCtrlToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_out;
            this.zoomOutCtrlToolStripMenuItem.Name = "zoomOutCtrlToolStripMenuItem";
            this.zoomOutCtrlToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.zoomOutCtrlToolStripMenuItem.Text = "Zoom Out             Ctrl -";
            this.zoomOutCtrlToolStripMenuItem.Click += new System.EventHandler(this.zoomOutCtrlToolStripMenuItem_Click);
            // 
            // zoomAllToolStripMenuItem
            // 
            this.zoomAllToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.home;
            this.zoomAllToolStripMenuItem.Name = "zoomAllToolStripMenuItem";
            this.zoomAllToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.zoomAllToolStripMenuItem.Text = "Zoom All";
            // 
            // zoomToSelectionToolStripMenuItem
            // 
            this.zoomToSelectionToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_to_selection;
            this.zoomToSelectionToolStripMenuItem.Name = "zoomToSelectionToolStripMenuItem";
            this.zoomToSelectionToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.zoomToSelectionToolStripMenuItem.Text = "Zoom To Selection";
            // 
            // rotateToolStripMenuItem
            // 
            this.rotateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_rotateClockwiseToolStripMenuItem,
            this.m_rotateAnticlockwiseToolStripMenuItem,
            this.m_rotate180ToolStripMenuItem,
            this.m_resetRotationToolStripMenuItem});
            this.rotateToolStripMenuItem.Name = "rotateToolStripMenuItem";
            this.rotateToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.rotateToolStripMenuItem.Text = "Rotation";
            // 
            // m_rotateClockwiseToolStripMenuItem
            // 
            this.m_rotateClockwiseToolStripMenuItem.Name = "m_rotateClockwiseToolStripMenuItem";
            this.m_rotateClockwiseToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_rotateClockwiseToolStripMenuItem.Text = "Clockwise 90 degrees";
            // 
            // m_rotateAnticlockwiseToolStripMenuItem
            // 
            this.m_rotateAnticlockwiseToolStripMenuItem.Name = "m_rotateAnticlockwiseToolStripMenuItem";
            this.m_rotateAnticlockwiseToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_rotateAnticlockwiseToolStripMenuItem.Text = "Anticlockwise 90 degrees";
            // 
            // m_rotate180ToolStripMenuItem
            // 
            this.m_rotate180ToolStripMenuItem.Name = "m_rotate180ToolStripMenuItem";
            this.m_rotate180ToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_rotate180ToolStripMenuItem.Text = "180 degrees";
            // 
            // m_resetRotationToolStripMenuItem
            // 
            this.m_resetRotationToolStripMenuItem.Name = "m_resetRotationToolStripMenuItem";
            this.m_resetRotationToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.m_resetRotationToolStripMenuItem.Text = "Reset";
            // 
            // m_toolStripMenuItemTools
            // 
            this.m_toolStripMenuItemTools.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemOptions});
            this.m_toolStripMenuItemTools.Name = "m_toolStripMenuItemTools";
            this.m_toolStripMenuItemTools.Size = new System.Drawing.Size(46, 20);
            this.m_toolStripMenuItemTools.Text = "Tools";
            // 
            // m_toolStripMenuItemOptions
            // 
            this.m_toolStripMenuItemOptions.Name = "m_toolStripMenuItemOptions";
            this.m_toolStripMenuItemOptions.Size = new System.Drawing.Size(180, 22);
            this.m_toolStripMenuItemOptions.Text = "Options";
            // 
            // m_toolStripMenuItemHelp
            // 
            this.m_toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem});
            this.m_toolStripMenuItemHelp.Name = "m_toolStripMenuItemHelp";
            this.m_toolStripMenuItemHelp.Size = new System.Drawing.Size(44, 20);
            this.m_toolStripMenuItemHelp.Text = "&Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.contentsToolStripMenuItem.Text = "&Contents";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsButton_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(119, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            // 
            // m_rightClickMenu
            // 
            this.m_rightClickMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_mouseModeMenu,
            this.m_selectionTypeMenu,
            this.m_clearSelectionItem,
            this.m_multipleSelectionItem});
            this.m_rightClickMenu.Name = "m_rightClickMenu";
            this.m_rightClickMenu.Size = new System.Drawing.Size(170, 92);
            // 
            // m_mouseModeMenu
            // 
            this.m_mouseModeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_panModeItem,
            this.m_zoomModeItem,
            this.m_selectModeItem,
            this.m_trackingModeItem,
            this.m_measureModeItem});
            this.m_mouseModeMenu.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pan_mode;
            this.m_mouseModeMenu.Name = "m_mouseModeMenu";
            this.m_mouseModeMenu.Size = new System.Drawing.Size(169, 22);
            this.m_mouseModeMenu.Text = "Mouse Mode";
            this.m_mouseModeMenu.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.m_mouseModeMenu_DropDownItemClicked);
            // 
            // m_panModeItem
            // 
            this.m_panModeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pan_mode;
            this.m_panModeItem.Name = "m_panModeItem";
            this.m_panModeItem.Size = new System.Drawing.Size(119, 22);
            this.m_panModeItem.Text = "Pan";
            // 
            // m_zoomModeItem
            // 
            this.m_zoomModeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_mode;
            this.m_zoomModeItem.Name = "m_zoomModeItem";
            this.m_zoomModeItem.Size = new System.Drawing.Size(119, 22);
            this.m_zoomModeItem.Text = "Zoom";
            // 
            // m_selectModeItem
            // 
            this.m_selectModeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.select_mode;
            this.m_selectModeItem.Name = "m_selectModeItem";
            this.m_selectModeItem.Size = new System.Drawing.Size(119, 22);
            this.m_selectModeItem.Text = "Select";
            // 
            // m_trackingModeItem
            // 
            this.m_trackingModeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.tracking_mode;
            this.m_trackingModeItem.Name = "m_trackingModeItem";
            this.m_trackingModeItem.Size = new System.Drawing.Size(119, 22);
            this.m_trackingModeItem.Text = "Tracking";
            // 
            // m_measureModeItem
            // 
            this.m_measureModeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.measure_mode;
            this.m_measureModeItem.Name = "m_measureModeItem";
            this.m_measureModeItem.Size = new System.Drawing.Size(119, 22);
            this.m_measureModeItem.Text = "Measure";
            // 
            // m_selectionTypeMenu
            // 
            this.m_selectionTypeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_componentsSelectionTypeItem,
            this.m_netsSelectionTypeItem,
            this.m_pinsSelectionTypeItem,
            this.m_anySelectionTypeItem});
            this.m_selectionTypeMenu.Image = global::MELMELIA.LayoutViewer.Properties.Resources.any_type;
            this.m_selectionTypeMenu.Name = "m_selectionTypeMenu";
            this.m_selectionTypeMenu.Size = new System.Drawing.Size(169, 22);
            this.m_selectionTypeMenu.Text = "Selection Type";
            this.m_selectionTypeMenu.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.m_selectionTypeMenu_DropDownItemClicked);
            // 
            // m_componentsSelectionTypeItem
            // 
            this.m_componentsSelectionTypeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.component_type;
            this.m_componentsSelectionTypeItem.Name = "m_componentsSelectionTypeItem";
            this.m_componentsSelectionTypeItem.Size = new System.Drawing.Size(143, 22);
            this.m_componentsSelectionTypeItem.Text = "Components";
            // 
            // m_netsSelectionTypeItem
            // 
            this.m_netsSelectionTypeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.net_type;
            this.m_netsSelectionTypeItem.Name = "m_netsSelectionTypeItem";
            this.m_netsSelectionTypeItem.Size = new System.Drawing.Size(143, 22);
            this.m_netsSelectionTypeItem.Text = "Nets";
            // 
            // m_pinsSelectionTypeItem
            // 
            this.m_pinsSelectionTypeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pin_type;
            this.m_pinsSelectionTypeItem.Name = "m_pinsSelectionTypeItem";
            this.m_pinsSelectionTypeItem.Size = new System.Drawing.Size(143, 22);
            this.m_pinsSelectionTypeItem.Text = "Pins";
            // 
            // m_anySelectionTypeItem
            // 
            this.m_anySelectionTypeItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.any_type;
            this.m_anySelectionTypeItem.Name = "m_anySelectionTypeItem";
            this.m_anySelectionTypeItem.Size = new System.Drawing.Size(143, 22);
            this.m_anySelectionTypeItem.Text = "Any";
            // 
            // m_clearSelectionItem
            // 
            this.m_clearSelectionItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.clear_selection;
            this.m_clearSelectionItem.Name = "m_clearSelectionItem";
            this.m_clearSelectionItem.Size = new System.Drawing.Size(169, 22);
            this.m_clearSelectionItem.Text = "Clear Selection";
            // 
            // m_multipleSelectionItem
            // 
            this.m_multipleSelectionItem.CheckOnClick = true;
            this.m_multipleSelectionItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.multiple_selection;
            this.m_multipleSelectionItem.Name = "m_multipleSelectionItem";
            this.m_multipleSelectionItem.Size = new System.Drawing.Size(169, 22);
            this.m_multipleSelectionItem.Text = "Multiple Selection";
            this.m_multipleSelectionItem.CheckStateChanged += new System.EventHandler(this.m_multipleSelectionItem_CheckStateChanged);
            // 
            // clickThruToolStrip1
            // 
            this.clickThruToolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.clickThruToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_buttonHome,
            this.m_buttonZoomOut,
            this.m_buttonZoomIn,
            this.m_buttonBottomView,
            this.m_buttonZoomToSelection,
            this.toolStripSeparator7,
            this.m_undoButton,
            this.m_redoButton,
            this.toolStripSeparator12,
            this.m_toolStripLabelMouseMode,
            this.m_toolStripDropDownMouseMode,
            this.toolStripSeparator6,
            this.toolStripLabel3,
            this.m_toolStripDropDownSelectionType,
            this.m_buttonClearSelection,
            this.m_buttonMultipleSelection,
            this.toolStripSeparator11,
            this.toolStripLabel1,
            this.NetlistToolStripItem,
            toolStripSeparator10,
            this.UnitsButton,
            this.toolStripSeparator8,
            this.m_selectionFadeLabel,
            this.m_netFadeToolStripItem,
            this.toolStripSeparator9,
            this.m_netSelectionFadeLabel,
            this.m_componentFadeToolStripItem});
            this.clickThruToolStrip1.Location = new System.Drawing.Point(0, 57);
            this.clickThruToolStrip1.Name = "clickThruToolStrip1";
            this.clickThruToolStrip1.Size = new System.Drawing.Size(1222, 28);
            this.clickThruToolStrip1.TabIndex = 5;
            this.clickThruToolStrip1.Text = "clickThruToolStrip1";
            // 
            // m_buttonHome
            // 
            this.m_buttonHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonHome.Enabled = false;
            this.m_buttonHome.Image = global::MELMELIA.LayoutViewer.Properties.Resources.home;
            this.m_buttonHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonHome.Name = "m_buttonHome";
            this.m_buttonHome.Size = new System.Drawing.Size(23, 25);
            this.m_buttonHome.Text = "Home";
            // 
            // m_buttonZoomOut
            // 
            this.m_buttonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonZoomOut.Enabled = false;
            this.m_buttonZoomOut.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_out;
            this.m_buttonZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonZoomOut.Name = "m_buttonZoomOut";
            this.m_buttonZoomOut.Size = new System.Drawing.Size(23, 25);
            this.m_buttonZoomOut.Text = "Zoom-";
            this.m_buttonZoomOut.ToolTipText = "Zoom -";
            this.m_buttonZoomOut.Click += new System.EventHandler(this.m_zoomOutButton_Click);
            // 
            // m_buttonZoomIn
            // 
            this.m_buttonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonZoomIn.Enabled = false;
            this.m_buttonZoomIn.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_in;
            this.m_buttonZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonZoomIn.Name = "m_buttonZoomIn";
            this.m_buttonZoomIn.Size = new System.Drawing.Size(23, 25);
            this.m_buttonZoomIn.Text = "Zoom+";
            this.m_buttonZoomIn.ToolTipText = "Zoom +";
            this.m_buttonZoomIn.Click += new System.EventHandler(this.m_zoomInButton_Click);
            // 
            // m_buttonBottomView
            // 
            this.m_buttonBottomView.CheckOnClick = true;
            this.m_buttonBottomView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonBottomView.Enabled = false;
            this.m_buttonBottomView.Image = global::MELMELIA.LayoutViewer.Properties.Resources.bottom_view;
            this.m_buttonBottomView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonBottomView.Name = "m_buttonBottomView";
            this.m_buttonBottomView.Size = new System.Drawing.Size(23, 25);
            this.m_buttonBottomView.Text = "Toggle Bottom View";
            this.m_buttonBottomView.ToolTipText = "Toggle Bottom View";
            this.m_buttonBottomView.Click += new System.EventHandler(this.m_bottomViewButton_Click);
            // 
            // m_buttonZoomToSelection
            // 
            this.m_buttonZoomToSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonZoomToSelection.Enabled = false;
            this.m_buttonZoomToSelection.Image = global::MELMELIA.LayoutViewer.Properties.Resources.zoom_to_selection;
            this.m_buttonZoomToSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonZoomToSelection.Name = "m_buttonZoomToSelection";
            this.m_buttonZoomToSelection.Size = new System.Drawing.Size(23, 25);
            this.m_buttonZoomToSelection.Text = "Zoom To Selection";
            this.m_buttonZoomToSelection.ToolTipText = "Zoom To Selection";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 28);
            // 
            // m_undoButton
            // 
            this.m_undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_undoButton.Enabled = false;
            this.m_undoButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.edit_undo;
            this.m_undoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_undoButton.Name = "m_undoButton";
            this.m_undoButton.Size = new System.Drawing.Size(23, 25);
            this.m_undoButton.Text = "toolStripButton2";
            this.m_undoButton.ToolTipText = "Undo";
            // 
            // m_redoButton
            // 
            this.m_redoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_redoButton.Enabled = false;
            this.m_redoButton.Image = global::MELMELIA.LayoutViewer.Properties.Resources.edit_redo;
            this.m_redoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_redoButton.Name = "m_redoButton";
            this.m_redoButton.Size = new System.Drawing.Size(23, 25);
            this.m_redoButton.Text = "toolStripButton1";
            this.m_redoButton.ToolTipText = "Redo";
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 28);
            // 
            // m_toolStripLabelMouseMode
            // 
            this.m_toolStripLabelMouseMode.Name = "m_toolStripLabelMouseMode";
            this.m_toolStripLabelMouseMode.Size = new System.Drawing.Size(80, 25);
            this.m_toolStripLabelMouseMode.Text = "Mouse Mode:";
            // 
            // m_toolStripDropDownMouseMode
            // 
            this.m_toolStripDropDownMouseMode.AutoSize = false;
            this.m_toolStripDropDownMouseMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            panToolStripMenuItem,
            zoomToolStripMenuItem,
            selectToolStripMenuItem,
            this.trackingToolStripMenuItem,
            measureToolStripMenuItem});
            this.m_toolStripDropDownMouseMode.Enabled = false;
            this.m_toolStripDropDownMouseMode.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pan_mode;
            this.m_toolStripDropDownMouseMode.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolStripDropDownMouseMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripDropDownMouseMode.Name = "m_toolStripDropDownMouseMode";
            this.m_toolStripDropDownMouseMode.Size = new System.Drawing.Size(80, 25);
            this.m_toolStripDropDownMouseMode.Text = "Pan";
            this.m_toolStripDropDownMouseMode.ToolTipText = "Mouse Mode";
            this.m_toolStripDropDownMouseMode.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MouseModeDropDown_DropDownItemClicked);
            // 
            // trackingToolStripMenuItem
            // 
            this.trackingToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.tracking_mode;
            this.trackingToolStripMenuItem.Name = "trackingToolStripMenuItem";
            this.trackingToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.trackingToolStripMenuItem.Text = "Tracking";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 28);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(85, 25);
            this.toolStripLabel3.Text = "Selection Type:";
            // 
            // m_toolStripDropDownSelectionType
            // 
            this.m_toolStripDropDownSelectionType.AutoSize = false;
            this.m_toolStripDropDownSelectionType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.componentsToolStripMenuItem,
            this.netsToolStripMenuItem,
            this.pinsToolStripMenuItem,
            this.anyToolStripMenuItem});
            this.m_toolStripDropDownSelectionType.Enabled = false;
            this.m_toolStripDropDownSelectionType.Image = global::MELMELIA.LayoutViewer.Properties.Resources.any_type;
            this.m_toolStripDropDownSelectionType.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_toolStripDropDownSelectionType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_toolStripDropDownSelectionType.Name = "m_toolStripDropDownSelectionType";
            this.m_toolStripDropDownSelectionType.Size = new System.Drawing.Size(110, 25);
            this.m_toolStripDropDownSelectionType.Text = "Any";
            this.m_toolStripDropDownSelectionType.ToolTipText = "Selection Type";
            this.m_toolStripDropDownSelectionType.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.SelectionTypeDropDown_DropDownItemClicked);
            // 
            // componentsToolStripMenuItem
            // 
            this.componentsToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.component_type;
            this.componentsToolStripMenuItem.Name = "componentsToolStripMenuItem";
            this.componentsToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.componentsToolStripMenuItem.Text = "Components";
            // 
            // netsToolStripMenuItem
            // 
            this.netsToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.net_type;
            this.netsToolStripMenuItem.Name = "netsToolStripMenuItem";
            this.netsToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.netsToolStripMenuItem.Text = "Nets";
            // 
            // pinsToolStripMenuItem
            // 
            this.pinsToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.pin_type;
            this.pinsToolStripMenuItem.Name = "pinsToolStripMenuItem";
            this.pinsToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.pinsToolStripMenuItem.Text = "Pins";
            // 
            // anyToolStripMenuItem
            // 
            this.anyToolStripMenuItem.Image = global::MELMELIA.LayoutViewer.Properties.Resources.any_type;
            this.anyToolStripMenuItem.Name = "anyToolStripMenuItem";
            this.anyToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.anyToolStripMenuItem.Text = "Any";
            // 
            // m_buttonClearSelection
            // 
            this.m_buttonClearSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonClearSelection.Enabled = false;
            this.m_buttonClearSelection.Image = global::MELMELIA.LayoutViewer.Properties.Resources.clear_selection;
            this.m_buttonClearSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonClearSelection.Name = "m_buttonClearSelection";
            this.m_buttonClearSelection.Size = new System.Drawing.Size(23, 25);
            this.m_buttonClearSelection.Text = "Clear Selection";
            // 
            // m_buttonMultipleSelection
            // 
            this.m_buttonMultipleSelection.CheckOnClick = true;
            this.m_buttonMultipleSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_buttonMultipleSelection.Enabled = false;
            this.m_buttonMultipleSelection.Image = global::MELMELIA.LayoutViewer.Properties.Resources.multiple_selection;
            this.m_buttonMultipleSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_buttonMultipleSelection.Name = "m_buttonMultipleSelection";
            this.m_buttonMultipleSelection.Size = new System.Drawing.Size(23, 25);
            this.m_buttonMultipleSelection.Text = "Multiple Selection";
            this.m_buttonMultipleSelection.CheckStateChanged += new System.EventHandler(this.m_buttonMultipleSelection_CheckStateChanged);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 28);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(33, 25);
            this.toolStripLabel1.Text = "Find:";
            // 
            // NetlistToolStripItem
            // 
            this.NetlistToolStripItem.AutoStretch = false;
            this.NetlistToolStripItem.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.NetlistToolStripItem.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.NetlistToolStripItem.Hint = null;
            this.NetlistToolStripItem.IncludeBoardNames = true;
            this.NetlistToolStripItem.MaxItemCount = 100;
            this.NetlistToolStripItem.MinimumWidth = 0;
            this.NetlistToolStripItem.Name = "NetlistToolStripItem";
            this.NetlistToolStripItem.RecentHistoryCount = 10;
            this.NetlistToolStripItem.ShowRecentHistory = true;
            this.NetlistToolStripItem.Size = new System.Drawing.Size(104, 25);
            // 
            // UnitsButton
            // 
            this.UnitsButton.AutoSize = false;
            this.UnitsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UnitsButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.UnitsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UnitsButton.Name = "UnitsButton";
            this.UnitsButton.Size = new System.Drawing.Size(25, 20);
            this.UnitsButton.Text = "mm";
            this.UnitsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.UnitsButton.ToolTipText = "Units";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 28);
            // 
            // m_selectionFadeLabel
            // 
            this.m_selectionFadeLabel.Name = "m_selectionFadeLabel";
            this.m_selectionFadeLabel.Size = new System.Drawing.Size(73, 25);
            this.m_selectionFadeLabel.Text = "Net Visibility";
            // 
            // m_netFadeToolStripItem
            // 
            this.m_netFadeToolStripItem.AutoSize = false;
            this.m_netFadeToolStripItem.LargeChange = 10;
            this.m_netFadeToolStripItem.Maximum = 100;
            this.m_netFadeToolStripItem.Minimum = 0;
            this.m_netFadeToolStripItem.Name = "m_netFadeToolStripItem";
            this.m_netFadeToolStripItem.Size = new System.Drawing.Size(104, 25);
            this.m_netFadeToolStripItem.SmallChange = 1;
            this.m_netFadeToolStripItem.Text = "Net Fade";
            this.m_netFadeToolStripItem.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_netFadeToolStripItem.TrackbarAutoSize = false;
            this.m_netFadeToolStripItem.TrackBarSize = new System.Drawing.Size(104, 25);
            this.m_netFadeToolStripItem.Value = 50;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 28);
            // 
            // m_netSelectionFadeLabel
            // 
            this.m_netSelectionFadeLabel.Name = "m_netSelectionFadeLabel";
            this.m_netSelectionFadeLabel.Size = new System.Drawing.Size(118, 25);
            this.m_netSelectionFadeLabel.Text = "Component Visibility";
            // 
            // m_componentFadeToolStripItem
            // 
            this.m_componentFadeToolStripItem.AutoSize = false;
            this.m_componentFadeToolStripItem.LargeChange = 10;
            this.m_componentFadeToolStripItem.Maximum = 100;
            this.m_componentFadeToolStripItem.Minimum = 0;
            this.m_componentFadeToolStripItem.Name = "m_componentFadeToolStripItem";
            this.m_componentFadeToolStripItem.Size = new System.Drawing.Size(104, 25);
            this.m_componentFadeToolStripItem.SmallChange = 1;
            this.m_componentFadeToolStripItem.Text = "Component Fade";
            this.m_componentFadeToolStripItem.TickStyle = System.Windows.Forms.TickStyle.None;
            this.m_componentFadeToolStripItem.TrackbarAutoSize = false;
            this.m_componentFadeToolStripItem.TrackBarSize = new System.Drawing.Size(104, 25);
            this.m_componentFadeToolStripItem.Value = 50;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_splitContainer);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 85);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1222, 441);
            this.panel1.TabIndex = 6;
            // 
            // m_bannerPanel
            // 
            this.m_bannerPanel.AutoSize = true;
            this.m_bannerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_bannerPanel.Location = new System.Drawing.Point(0, 24);
            this.m_bannerPanel.Name = "m_bannerPanel";
            this.m_bannerPanel.Size = new System.Drawing.Size(1222, 33);
            this.m_bannerPanel.TabIndex = 3;
            this.m_bannerPanel.Text = "Banner text...";
            this.m_bannerPanel.Visible = false;
            // 
            // LayoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1222, 553);
            this.ContextMenuStrip = this.m_rightClickMenu;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.clickThruToolStrip1);
            this.Controls.Add(this.m_bannerPanel);
            this.Controls.Add(this.m_mainStatusStrip);
            this.Controls.Add(this.menuStripMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStripMain;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "LayoutForm";
            this.Text = "Layout Viewer";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.xjPanel1.ContentPanel.ResumeLayout(false);
            this.xjPanel1.ResumeLayout(false);
            this.xjPanel2.ContentPanel.ResumeLayout(false);
            this.xjPanel2.ResumeLayout(false);
            this.m_tabControlSelector.ResumeLayout(false);
            this.m_tabPageNets.ResumeLayout(false);
            this.m_tabPageDevices.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.m_pluginTable.ResumeLayout(false);
            this.m_pluginTable.PerformLayout();
            this.m_mainStatusStrip.ResumeLayout(false);
            this.m_mainStatusStrip.PerformLayout();
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.m_rightClickMenu.ResumeLayout(false);
            this.clickThruToolStrip1.ResumeLayout(false);
            this.clickThruToolStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
