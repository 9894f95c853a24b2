/*
 * Hosts a BSDL library browser: a category tree, a list of the device files in the selected
 * category, and an info list for the selected device, with Select, Close and Help buttons. Either
 * non-default constructor stores a library controller and a dialog controller and runs Initialise,
 * which binds them to the controls, unless the designer is running. Selecting a tree node passes
 * its Tag id to the dialog controller's device model and category listing. Selecting a device row
 * loads that device's info, but this is skipped while a category is still loading. Subclasses fill
 * in the empty virtual handlers (drag and drop, label edit, key, Select, ChangeButtonAccess) to
 * add behaviour.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Lists;
using MELMELIA.Controls.Settings;
using MELMELIA.Controls.Trees;
using MELMELIA.Help;
using MELMELIA.IO;
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.BsdlLibrary.Library;
using MELMELIAListView = MELMELIA.Controls.Lists.MELMELIAListView;
using ModelListView = MELMELIA.Controls.Lists.ModelListView;

namespace MELMELIA.BsdlLibrary.Ui
{
	[TypeDescriptionProvider(typeof(ConcreteClassProvider))]
	[ConcreteClass(typeof(ConcreteBsdlDialog))]
	[HelpTopic(HelpFile = @"BsdlLibrary.belritix", Topic = "/maindialog.html")]
	public abstract partial class BsdlDialogBase : XJDialog
	{
		internal IBsdlLibraryController m_controller;
		internal IBsdlDialogController m_dialogController;
		/// <summary>
		/// True only when the filename constructor built the controller itself, so Dispose disposes
		/// only a controller this dialog created; a passed-in controller is left to its owner.
		/// </summary>
		private readonly bool m_disposeController;
		private Action<string> m_editor;

		/// <summary>
		/// Builds the controls only; no controllers are set and Initialise is not run, so on its
		/// own it gives an empty dialog.
		/// </summary>
		protected BsdlDialogBase() : base(new NullFormLayoutSettings())
		{
			InitializeComponent();
		}

		internal BsdlDialogBase(string filename)
			: this()
		{
			// In design mode the controllers stay null and nothing is loaded, so the form can be
			// shown without a library.
			if (!Melmelia.InDesignMode)
			{
				var context = new BaseIoContext(String.Empty);
				var library = new BsdlLibraryConnection();

				m_controller = new BsdlLibraryController(filename, context, library);
				m_dialogController = new BsdlDialogController(m_controller);
				m_disposeController = true;

				Initialise();
			}
		}

		internal BsdlDialogBase(IBsdlLibraryController controller, IBsdlDialogController dialogController)
			: this()
		{
			if (!Melmelia.InDesignMode)
			{
				m_controller = controller;
				m_dialogController = dialogController;
				m_disposeController = false;

				Initialise();
			}
		}

		/// <summary>
		/// The device list's Model is bound here to DeviceModel; RefreshCategoryDevices later
		/// narrows that model with SetCategory instead of replacing it.
		/// </summary>
		private void Initialise()
		{
			m_listInfo.SetController(m_controller);
			m_listInfo.ValidCustomCellClicked += m_listInfo_ValidCustomCellClicked;
			m_listInfo.InvalidCustomCellClicked += m_listInfo_InvalidCustomCellClicked;
			m_listInfo.LinkClicked += m_listInfo_LinkClicked;

			LoadTreeView();

			m_listBsdlFiles.Model = m_dialogController.DeviceModel;
		}

		protected bool ShowSelectButton
		{
			get { return m_buttonSelect.Visible; }
			set { m_buttonSelect.Visible = value; }
		}

		protected bool SelectButtonEnabled
		{
			get { return m_buttonSelect.Enabled; }
			set { m_buttonSelect.Enabled = value; }
		}

		public Action<string> Editor
		{
			// A null editor falls back to DefaultEditor, so setting Editor to null restores the
			// default.
			get { return m_editor ?? DefaultEditor; }
			set { m_editor = value; }
		}

		/// <summary>
		/// Sizes the column to its content, then to its header, and returns the larger width. The
		/// column is left at header width, so callers must assign the result. Example: content 140
		/// and header 90 gives 140.
		/// </summary>
		private int AutoResizeColumn(ColumnHeader column)
		{
			column.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
			var contentWidth = column.Width;

			column.AutoResize(ColumnHeaderAutoResizeStyle.HeaderSize);
			var headerWidth = column.Width;

			return Math.Max(contentWidth, headerWidth);
		}

		private void m_treeCategories_AfterSelect(object sender, TreeViewEventArgs e)
		{
			RefreshCategoryDevices();
		}

		/// <summary>
		/// Set only inside RefreshCategoryDevices, so BsdlFilesListView_SelectedIndexChanged skips
		/// reloading device info while the device list is being refilled.
		/// </summary>
		private bool m_populatingCategory;

		/// <summary>
		/// Wraps the clicked definition as a single cell for the dialog. On OK it reloads info for
		/// the first selected device row and saves the library; any other result reverts. A device
		/// row must be selected.
		/// </summary>
		private void m_listInfo_ValidCustomCellClicked(object sender, CustomCellClickedEventArgs e)
		{
			var cell = new CustomCell(e.CellDefinition);
			var dialogResult = m_dialogController.OpenCustomCellDialog(e.DeviceIdNo, new[] { cell });

			if (dialogResult == DialogResult.OK)
			{
				var item = m_listBsdlFiles.SelectedItems[0];
				m_listInfo.Model = m_dialogController.DeviceInfo.GetDeviceInfo(item);
				m_controller.SaveLibraryChanges();
			}
			else
			{
				m_controller.RevertLibraryChanges();
			}
		}

		private void m_listInfo_InvalidCustomCellClicked(object sender, CustomCellClickedEventArgs e)
		{
			var messageDialogResult =
				DialogBoxHelper.Show(
					() =>
					MessageBox.Show(this,
						"Custom Cell package file cannot be found. Would you like to locate the package file " +
						"containing the cell type information?", "Error", MessageBoxButtons.YesNo,
						MessageBoxIcon.Hand));

			if (messageDialogResult == DialogResult.Yes)
			{
				// The stale definition is removed first. The replacement cells are then read from
				// the BSDL file in the selected row's Path column, resolved against the library
				// I/O root.
				m_controller.RemoveCustomCellDefinition(e.CellDefinition);

				// SubItems[2] is the Path column, the third column added to m_listBsdlFiles.
				var path = m_listBsdlFiles.SelectedItems[0].SubItems[2].Text;
				var file = new MelmeliaFile(path, MelmeliaFileType.BsdlFile, m_controller.LibraryIoContext.Root);

				var fileData = BsdlFile.GetDeviceFromFile(file, null);
				var dialogResult = m_dialogController.OpenCustomCellDialog(e.DeviceIdNo, fileData.CustomCells);

				if (dialogResult == DialogResult.Cancel)
				{
					m_controller.RevertLibraryChanges();
				}

				m_controller.SaveLibraryChanges();
			}
		}

		protected void LoadTreeView()
		{
			m_treeCategories.Model = m_dialogController.CategoryModel.GetCategories();
			m_treeCategories.ExpandAll();
		}

		protected virtual void RefreshCategoryDevices()
		{
			// Clearing comes before the node check, so with no node selected the info panel stays
			// empty and ChangeButtonAccess still runs.
			m_panelInfo.HeaderText = String.Empty;
			m_listInfo.Items.Clear();

			var node = m_treeCategories.SelectedNode;
			if (node != null)
			{
				m_populatingCategory = true;

				try
				{
					// The node Tag must hold a boxed long category id; any other type throws
					// InvalidCastException here.
					var nodeId = (long)node.Tag;

					m_dialogController.DeviceModel.SetCategory(nodeId);
					m_listInfo.Model = m_dialogController.DeviceInfo.GetCategoryListing(nodeId);

					foreach (ColumnHeader column in m_listInfo.Columns)
					{
						column.Width = AutoResizeColumn(column);
					}

					foreach (ColumnHeader column in m_listBsdlFiles.Columns)
					{
						// The Path column is skipped so it keeps its fixed width of 180.
						if (column.Text != "Path")
						{
							column.Width = AutoResizeColumn(column);
						}
					}
				}
				finally
				{
					m_populatingCategory = false;
				}
			}

			ChangeButtonAccess();
		}

		protected virtual void BsdlFilesListView_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Also runs ChangeButtonAccess when skipped, so button state follows every selection
			// change.
			if (!Melmelia.InDesignMode && !m_populatingCategory)
			{
				m_listInfo.Items.Clear();
				m_panelInfo.HeaderText = "";

				if (m_listBsdlFiles.SelectedItems.Count > 0)
				{
					// Declared outside the try so the catch can use the file name as the message
					// box title.
					string filename = null;
					var item = m_listBsdlFiles.SelectedItems[0];

					try
					{
						filename = item.SubItems[2].Text;

						m_panelInfo.HeaderText = filename;
						m_listInfo.Model = m_dialogController.DeviceInfo.GetDeviceInfo(item);

						foreach (ColumnHeader columnHeader in m_listInfo.Columns)
						{
							columnHeader.Width = AutoResizeColumn(columnHeader);
						}
					}
					catch (BsdlLibraryException libe)
					{
						// Only BsdlLibraryException is caught and shown; other exceptions
						// propagate.
						DialogBoxHelper.Show(() => MessageBox.Show(this, libe.Message, Path.GetFileName(filename), MessageBoxButtons.OK, MessageBoxIcon.Hand));
					}
				}
			}

			ChangeButtonAccess();
		}

		protected void AddToolStripToPanel(ToolStrip c)
		{
			mainSplit.Panel1.Controls.Add(c);
		}

		protected void AddContextMenuStripToCategories(ContextMenuStrip menu)
		{
			m_treeCategories.ContextMenuStrip = menu;
		}

		protected void AddContextMenuStripToDevices(ContextMenuStrip menu)
		{
			m_listBsdlFiles.ContextMenuStrip = menu;
		}

		/// <summary>
		/// Empty hooks for subclasses; InitializeComponent wires them to the tree's events.
		/// </summary>
		protected virtual void CategoryTreeView_ItemDrag(object sender, ItemDragEventArgs e)
		{
		}

		protected virtual void CategoryTreeView_DragEnter(object sender, DragEventArgs e)
		{
		}

		protected virtual void CategoryTreeView_DragDrop(object sender, DragEventArgs e)
		{
		}

		protected virtual void CategoryTreeView_DragOver(object sender, DragEventArgs e)
		{
		}

		protected virtual void CategoryTreeView_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
		}

		/// <summary>
		/// Reloads the devices for the selected node once a label edit completes.
		/// </summary>
		protected virtual void CategoryTreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			RefreshCategoryDevices();
		}

		protected virtual void CategoryTreeView_KeyDown(object sender, KeyEventArgs e)
		{
		}

		protected virtual void BsdlFilesListView_ItemDrag(object sender, ItemDragEventArgs e)
		{
		}

		protected virtual void SelectButton_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing here. It is called after each category refresh, each device selection
		/// change and on entering the device list, so overrides can enable or disable buttons.
		/// </summary>
		protected virtual void ChangeButtonAccess()
		{
		}

		private void m_listBsdlFiles_Enter(object sender, EventArgs e)
		{
			ChangeButtonAccess();
		}

		private void m_buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The controller is nulled whether or not it was owned, and base.Dispose runs even if the
		/// controller's Dispose throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing)
				{
					if (m_disposeController && m_controller != null)
					{
						m_controller.Dispose();
					}
					m_controller = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		private void m_buttonHelp_Click(object sender, EventArgs e)
		{
			this.HandleHelp();
		}

		#region Designer code

		private ColumnHeader id;
		private ColumnHeader deviceType;
		private ColumnHeader path;
		private ColumnHeader noPins;
		private ColumnHeader version;
		private ColumnHeader manufacturer;
		private BsdlInfoListView m_listInfo;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private SplitContainer mainSplit;
		/// <summary>
		/// The protected split containers, tree, list and Close button are exposed so subclasses
		/// can add toolbars, menus and change captions.
		/// </summary>
		protected SplitContainer verticalSplit;
		protected SplitContainer horizontalSplit;
		protected ModelTreeView m_treeCategories;
		protected ModelListView m_listBsdlFiles;
		private Button m_buttonSelect;
		protected Button m_buttonClose;
		private Button m_buttonHelp;
		private XJPanel m_panelInfo;

		private void InitializeComponent()
		{
			verticalSplit = new SplitContainer();
			m_treeCategories = new ModelTreeView();
			horizontalSplit = new SplitContainer();
			m_listBsdlFiles = new ModelListView();
			id = new ColumnHeader();
			deviceType = new ColumnHeader();
			path = new ColumnHeader();
			noPins = new ColumnHeader();
			version = new ColumnHeader();
			manufacturer = new ColumnHeader();
			m_panelInfo = new XJPanel();
			mainSplit = new SplitContainer();
			m_buttonHelp = new Button();
			m_buttonSelect = new Button();
			m_buttonClose = new Button();
			m_listInfo = new BsdlInfoListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			((ISupportInitialize)verticalSplit).BeginInit();
			verticalSplit.Panel1.SuspendLayout();
			verticalSplit.Panel2.SuspendLayout();
			verticalSplit.SuspendLayout();
			((ISupportInitialize)horizontalSplit).BeginInit();
			horizontalSplit.Panel1.SuspendLayout();
			horizontalSplit.Panel2.SuspendLayout();
			horizontalSplit.SuspendLayout();
			m_panelInfo.ContentPanel.SuspendLayout();
			m_panelInfo.SuspendLayout();
			((ISupportInitialize)mainSplit).BeginInit();
			mainSplit.Panel1.SuspendLayout();
			mainSplit.Panel2.SuspendLayout();
			mainSplit.SuspendLayout();
			SuspendLayout();
			//
			// verticalSplit
			//
			verticalSplit.Dock = DockStyle.Fill;
			verticalSplit.Location = new System.Drawing.Point(0, 0);
			verticalSplit.Name = "verticalSplit";
			verticalSplit.Panel1.Controls.Add(m_treeCategories);
			verticalSplit.Panel2.Controls.Add(horizontalSplit);
			verticalSplit.Size = new System.Drawing.Size(885, 480);
			verticalSplit.SplitterDistance = 261;
			verticalSplit.TabIndex = 3;
			//
			// m_treeCategories
			//
			m_treeCategories.Dock = DockStyle.Fill;
			m_treeCategories.Location = new System.Drawing.Point(0, 0);
			m_treeCategories.Name = "m_treeCategories";
			m_treeCategories.Size = new System.Drawing.Size(261, 480);
			m_treeCategories.TabIndex = 0;
			m_treeCategories.BeforeLabelEdit += CategoryTreeView_BeforeLabelEdit;
			m_treeCategories.AfterLabelEdit += CategoryTreeView_AfterLabelEdit;
			m_treeCategories.ItemDrag += CategoryTreeView_ItemDrag;
			m_treeCategories.AfterSelect += m_treeCategories_AfterSelect;
			m_treeCategories.DragDrop += CategoryTreeView_DragDrop;
			m_treeCategories.DragEnter += CategoryTreeView_DragEnter;
			m_treeCategories.DragOver += CategoryTreeView_DragOver;
			m_treeCategories.KeyDown += CategoryTreeView_KeyDown;
			//
			// horizontalSplit
			//
			horizontalSplit.Dock = DockStyle.Fill;
			horizontalSplit.Location = new System.Drawing.Point(0, 0);
			horizontalSplit.Name = "horizontalSplit";
			horizontalSplit.Orientation = Orientation.Horizontal;
			horizontalSplit.Panel1.Controls.Add(m_listBsdlFiles);
			horizontalSplit.Panel2.Controls.Add(m_panelInfo);
			horizontalSplit.Size = new System.Drawing.Size(620, 480);
			horizontalSplit.SplitterDistance = 195;
			horizontalSplit.TabIndex = 0;
			//
			// m_listBsdlFiles
			//
			m_listBsdlFiles.Columns.AddRange(new ColumnHeader[] { id, deviceType, path, noPins, version, manufacturer });
			m_listBsdlFiles.Cursor = Cursors.Default;
			m_listBsdlFiles.CursorState = MELMELIAListView.ListViewCursorState.Default;
			m_listBsdlFiles.Dock = DockStyle.Fill;
			m_listBsdlFiles.FullRowSelect = true;
			m_listBsdlFiles.HideSelection = false;
			m_listBsdlFiles.Location = new System.Drawing.Point(0, 0);
			m_listBsdlFiles.Name = "m_listBsdlFiles";
			m_listBsdlFiles.OwnerDraw = true;
			m_listBsdlFiles.ReSelectOnAddRemove = false;
			m_listBsdlFiles.Size = new System.Drawing.Size(620, 195);
			m_listBsdlFiles.TabIndex = 1;
			m_listBsdlFiles.UseCompatibleStateImageBehavior = false;
			m_listBsdlFiles.View = View.Details;
			m_listBsdlFiles.ItemDrag += BsdlFilesListView_ItemDrag;
			m_listBsdlFiles.SelectedIndexChanged += BsdlFilesListView_SelectedIndexChanged;
			m_listBsdlFiles.Enter += m_listBsdlFiles_Enter;
			//
			// columns
			//
			id.Text = "ID Code";
			deviceType.Text = "Device Type";
			path.Text = "Path";
			path.Width = 180;
			noPins.Text = "No Of Pins";
			version.Text = "Version";
			manufacturer.Text = "Manufacturer";
			//
			// m_panelInfo
			//
			m_panelInfo.ContentPanel.Controls.Add(m_listInfo);
			m_panelInfo.ContentPanel.Dock = DockStyle.Fill;
			m_panelInfo.ContentPanel.Location = new System.Drawing.Point(0, 25);
			m_panelInfo.ContentPanel.Name = "ContentPanel";
			m_panelInfo.ContentPanel.Size = new System.Drawing.Size(620, 256);
			m_panelInfo.ContentPanel.TabIndex = 1;
			m_panelInfo.Dock = DockStyle.Fill;
			m_panelInfo.HeaderStyle = HeaderStripStyle.Small;
			m_panelInfo.HeaderText = "bsdlPath";
			m_panelInfo.Location = new System.Drawing.Point(0, 0);
			m_panelInfo.Name = "m_panelInfo";
			m_panelInfo.Size = new System.Drawing.Size(620, 281);
			m_panelInfo.TabIndex = 0;
			//
			// mainSplit
			//
			mainSplit.Dock = DockStyle.Fill;
			mainSplit.FixedPanel = FixedPanel.Panel2;
			mainSplit.IsSplitterFixed = true;
			mainSplit.Location = new System.Drawing.Point(0, 0);
			mainSplit.Name = "mainSplit";
			mainSplit.Orientation = Orientation.Horizontal;
			mainSplit.Panel1.Controls.Add(verticalSplit);
			mainSplit.Panel2.Controls.Add(m_buttonHelp);
			mainSplit.Panel2.Controls.Add(m_buttonSelect);
			mainSplit.Panel2.Controls.Add(m_buttonClose);
			mainSplit.Size = new System.Drawing.Size(885, 524);
			mainSplit.SplitterDistance = 480;
			mainSplit.TabIndex = 4;
			//
			// m_buttonHelp
			//
			m_buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			m_buttonHelp.Location = new System.Drawing.Point(12, 8);
			m_buttonHelp.Name = "m_buttonHelp";
			m_buttonHelp.Size = new System.Drawing.Size(75, 23);
			m_buttonHelp.TabIndex = 3;
			m_buttonHelp.Text = "&Help";
			m_buttonHelp.UseVisualStyleBackColor = true;
			m_buttonHelp.Click += m_buttonHelp_Click;
			//
			// m_buttonSelect
			//
			m_buttonSelect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_buttonSelect.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			m_buttonSelect.DialogResult = DialogResult.OK;
			m_buttonSelect.Location = new System.Drawing.Point(717, 8);
			m_buttonSelect.Name = "m_buttonSelect";
			m_buttonSelect.Size = new System.Drawing.Size(75, 23);
			m_buttonSelect.TabIndex = 4;
			m_buttonSelect.Text = "Select";
			m_buttonSelect.UseVisualStyleBackColor = true;
			m_buttonSelect.Visible = false;
			m_buttonSelect.Click += SelectButton_Click;
			//
			// m_buttonClose
			//
			m_buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_buttonClose.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			m_buttonClose.DialogResult = DialogResult.Cancel;
			m_buttonClose.Location = new System.Drawing.Point(798, 8);
			m_buttonClose.Name = "m_buttonClose";
			m_buttonClose.Size = new System.Drawing.Size(75, 23);
			m_buttonClose.TabIndex = 5;
			m_buttonClose.Text = "Close";
			m_buttonClose.UseVisualStyleBackColor = true;
			m_buttonClose.Click += m_buttonClose_Click;
			//
			// m_listInfo
			//
			m_listInfo.Activation = ItemActivation.OneClick;
			m_listInfo.Columns.AddRange(new ColumnHeader[] { columnHeader1, columnHeader2 });
			m_listInfo.Cursor = Cursors.Default;
			m_listInfo.CursorState = MELMELIAListView.ListViewCursorState.Default;
			m_listInfo.Dock = DockStyle.Fill;
			m_listInfo.FullRowSelect = true;
			m_listInfo.HeaderStyle = ColumnHeaderStyle.None;
			m_listInfo.HideSelection = false;
			m_listInfo.Location = new System.Drawing.Point(0, 0);
			m_listInfo.MultiSelect = false;
			m_listInfo.Name = "m_listInfo";
			m_listInfo.OwnerDraw = true;
			m_listInfo.ReSelectOnAddRemove = false;
			m_listInfo.Size = new System.Drawing.Size(620, 256);
			m_listInfo.TabIndex = 2;
			m_listInfo.UseCompatibleStateImageBehavior = false;
			m_listInfo.View = View.Details;
			//
			// BsdlDialogBase
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			ClientSize = new System.Drawing.Size(885, 524);
			Controls.Add(mainSplit);
			Name = "BsdlDialogBase";
			verticalSplit.Panel1.ResumeLayout(false);
			verticalSplit.Panel2.ResumeLayout(false);
			((ISupportInitialize)verticalSplit).EndInit();
			verticalSplit.ResumeLayout(false);
			horizontalSplit.Panel1.ResumeLayout(false);
			horizontalSplit.Panel2.ResumeLayout(false);
			((ISupportInitialize)horizontalSplit).EndInit();
			horizontalSplit.ResumeLayout(false);
			m_panelInfo.ContentPanel.ResumeLayout(false);
			m_panelInfo.ResumeLayout(false);
			mainSplit.Panel1.ResumeLayout(false);
			mainSplit.Panel2.ResumeLayout(false);
			((ISupportInitialize)mainSplit).EndInit();
			mainSplit.ResumeLayout(false);
			ResumeLayout(false);
		}

		#endregion
	}

	/// <summary>
	/// Empty non-abstract subclass, named by the ConcreteClass attribute on BsdlDialogBase for use
	/// by ConcreteClassProvider.
	/// </summary>
	internal class ConcreteBsdlDialog : BsdlDialogBase
	{
	}
}
