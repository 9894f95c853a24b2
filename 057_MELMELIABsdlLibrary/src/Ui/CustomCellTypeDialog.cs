using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.Controls;

namespace MELMELIA.BsdlLibrary.Ui
{
	/// <summary>
	/// The packages that define a device's custom cell types: one branch per cell type, a leaf per
	/// package, the chosen one flagged. Packages are added, removed and chosen here; OK needs a
	/// package chosen for every cell type.
	/// </summary>
	internal class CustomCellTypeDialog : Form
	{
		private readonly ICustomCellDialogController m_controller;
		private readonly List<string> m_cellDefinitions;
		private readonly long m_deviceId;
		private readonly ModelTreeView m_tree;
		private readonly Button m_buttonOk;
		private readonly Button m_buttonRemove;
		private readonly Button m_buttonSelect;

		public CustomCellTypeDialog(IEnumerable<string> cellDefinitions, long deviceId, IBsdlLibraryController library)
			: this(new CustomCellDialogController(library, deviceId, cellDefinitions), cellDefinitions, deviceId)
		{
		}

		internal CustomCellTypeDialog(ICustomCellDialogController controller, IEnumerable<string> cellDefinitions, long deviceId)
		{
			m_controller = controller;
			m_cellDefinitions = cellDefinitions.ToList();
			m_deviceId = deviceId;

			Text = controller.DialogTitle ?? "Custom Cell Information";
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(520, 360);

			var label = new Label { Text = controller.DevicePath ?? "", Location = new Point(12, 9), Size = new Size(496, 20), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
			m_tree = new ModelTreeView { Location = new Point(12, 32), Size = new Size(496, 280), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, HideSelection = false };
			var add = new Button { Text = "&Add Package...", Location = new Point(12, 325), Size = new Size(100, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			m_buttonRemove = new Button { Text = "&Remove", Location = new Point(118, 325), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			m_buttonSelect = new Button { Text = "&Use", Location = new Point(199, 325), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
			m_buttonOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(352, 325), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(433, 325), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
			Controls.AddRange(new Control[] { label, m_tree, add, m_buttonRemove, m_buttonSelect, m_buttonOk, cancel });
			AcceptButton = m_buttonOk;
			CancelButton = cancel;

			add.Click += Add_Click;
			m_buttonRemove.Click += (s, e) => Change(leaf => m_controller.RemoveDefinition(CellDefinition(leaf), leaf.Text));
			m_buttonSelect.Click += (s, e) => Change(leaf => m_controller.SelectDefinition(leaf.Text, CellDefinition(leaf)));
			m_tree.NodeMouseDoubleClick += (s, e) => Change(leaf => m_controller.SelectDefinition(leaf.Text, CellDefinition(leaf)));
			m_tree.AfterSelect += (s, e) => UpdateButtons();

			Reload();
		}

		/// <summary>The cell type a node stands for: its own text for a branch, its parent's for a package.</summary>
		private static string CellDefinition(TreeNode node) => (node.Parent ?? node).Text;

		private void Add_Click(object sender, EventArgs e)
		{
			TreeNode node = m_tree.SelectedNode;
			string cellDefinition = node != null ? CellDefinition(node) : m_cellDefinitions.FirstOrDefault();
			if (cellDefinition == null)
				return;

			using (var dialog = new OpenFileDialog { Title = "Package defining " + cellDefinition, Filter = "Package files (*.pkg;*.bsd;*.bsdl)|*.pkg;*.bsd;*.bsdl|All files (*.*)|*.*", Multiselect = true })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					m_controller.AddDefinition(cellDefinition, dialog.FileNames);
					Reload();
				}
			}
		}

		/// <summary>Applies a change to the selected package, then shows the packages again.</summary>
		private void Change(Action<TreeNode> change)
		{
			TreeNode node = m_tree.SelectedNode;
			if (node?.Parent == null)
				return;
			change(node);
			Reload();
		}

		private void Reload()
		{
			m_tree.Model = m_controller.CustomCellTreeModel.Retrieve(m_cellDefinitions, m_deviceId);
			m_tree.ExpandAll();
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			bool packageSelected = m_tree.SelectedNode?.Parent != null;
			m_buttonRemove.Enabled = m_buttonSelect.Enabled = packageSelected;
			m_buttonOk.Enabled = m_controller.CustomCellTreeModel.SelectionsMade;
		}
	}
}
