using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.BsdlLibrary.Controllers;

namespace MELMELIA.BsdlLibrary.Ui
{
	/// <summary>Edits a category's name, web address and comments; OK writes them to the library.</summary>
	internal class EditCategoryDialog : Form
	{
		private readonly IBsdlLibraryController m_controller;
		private readonly Category m_category;
		private readonly TextBox m_name;
		private readonly TextBox m_url;
		private readonly TextBox m_comments;

		public EditCategoryDialog(IBsdlLibraryController controller, Category category)
		{
			m_controller = controller;
			m_category = category;

			Text = "Edit Category";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(400, 220);

			m_name = new TextBox { Location = new Point(90, 12), Size = new Size(298, 20), Text = category.Name ?? "" };
			m_url = new TextBox { Location = new Point(90, 40), Size = new Size(298, 20), Text = category.URL ?? "" };
			m_comments = new TextBox { Location = new Point(90, 68), Size = new Size(298, 105), Multiline = true, ScrollBars = ScrollBars.Vertical, Text = category.Comments ?? "" };
			var ok = new Button { Text = "OK", Location = new Point(232, 185), Size = new Size(75, 23) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(313, 185), Size = new Size(75, 23) };
			Controls.AddRange(new Control[]
			{
				new Label { Text = "&Name:", Location = new Point(12, 15), AutoSize = true }, m_name,
				new Label { Text = "&URL:", Location = new Point(12, 43), AutoSize = true }, m_url,
				new Label { Text = "&Comments:", Location = new Point(12, 71), AutoSize = true }, m_comments,
				ok, cancel,
			});
			AcceptButton = ok;
			CancelButton = cancel;
			ok.Click += Ok_Click;
		}

		private void Ok_Click(object sender, EventArgs e)
		{
			if (string.IsNullOrWhiteSpace(m_name.Text))
			{
				DialogBoxHelper.Show(() => MessageBox.Show(this, "A category needs a name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation));
				return;
			}

			m_category.Name = m_name.Text.Trim();
			m_category.URL = m_url.Text;
			m_category.Comments = m_comments.Text;
			m_controller.EditCategory(m_category);
			m_controller.SaveLibraryChanges();
			DialogResult = DialogResult.OK;
		}
	}
}
