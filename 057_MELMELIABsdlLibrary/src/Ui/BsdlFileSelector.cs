using System;
using System.ComponentModel;

using MELMELIA.BsdlLibrary.Controllers;
using MELMELIA.Controls.Lists;

namespace MELMELIA.BsdlLibrary.Ui
{
	/// <summary>
	/// BSDL File Selector dialog.
	/// </summary>
	/// <seealso cref="BsdlDialogBase" />
	public class BsdlFileSelector : BsdlDialogBase
	{
		/// <summary>
		/// Gets the selected bsdl file.
		/// </summary>
		/// <value>The selected bsdl file path.</value>
		public string SelectedBsdlFile { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="BsdlFileSelector" /> class.
		/// </summary>
		/// <param name="filename">The library filename.</param>
		public BsdlFileSelector(string filename) : base(filename)
		{
			// The base constructor already built the shared controls; this adds the selector's own
			// size, title and button setup on top.
			Initialise();
		}

		internal BsdlFileSelector(IBsdlLibraryController library, IBsdlDialogController controller)
			: base(library, controller)
		{
			Initialise();
		}

		private void Initialise()
		{
			InitializeComponent();

			ShowSelectButton = true;

			Text = "BSDL File Library Browser";
			m_buttonClose.Text = "Cancel";
		}

		/// <summary>
		/// Changes the button access.
		/// </summary>
		protected override void ChangeButtonAccess()
		{
			// Select is enabled only when exactly one device is selected and that item is not
			// flagged.
			SelectButtonEnabled = true;

			if (m_listBsdlFiles.SelectedItems.Count != 1)
			{
				SelectButtonEnabled = false;
				return;
			}

			var selectedFile = (MELMELIAListViewItem)m_listBsdlFiles.SelectedItems[0];
			if (selectedFile.IsFlagged)
			{
				SelectButtonEnabled = false;
			}
		}

		/// <summary>
		/// Handles the Click event of the SelectButton control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		protected override void SelectButton_Click(object sender, EventArgs e)
		{
			// Reads the Path column (sub-item 2) of the first selected item. ChangeButtonAccess
			// keeps Select disabled unless exactly one unflagged item is selected. The button's
			// DialogResult is OK, so the caller sees OK and then reads SelectedBsdlFile.
			SelectedBsdlFile = m_listBsdlFiles.SelectedItems[0].SubItems[2].Text;
			Close();
		}

		#region Designer code

		// Required designer variable.
		private IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			//
			// BsdlFileSelector
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(881, 478);
			MinimumSize = new System.Drawing.Size(500, 300);
			Name = "BsdlFileSelector";
			Text = "SelectBsdlFile";
			ResumeLayout(false);
		}

		#endregion

	}
}
