using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELMELIA.BsdlLibrary.Ui
{
	/// <summary>
	/// Edits an open BSDL library: the user picks BSDL files, which are added to it (their ID codes and
	/// packages are read as they are added).
	/// </summary>
	public class BsdlLibraryEditor : Form
	{
		private readonly IBsdlLibrary m_library;
		private readonly ListBox m_added = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

		public BsdlLibraryEditor(IBsdlLibrary library)
		{
			m_library = library;

			Text = "BSDL Library - " + library.Path;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = ShowInTaskbar = false;
			ClientSize = new Size(460, 280);

			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
			var add = new Button { Text = "&Add Files...", AutoSize = true };
			add.Click += Add_Click;
			buttons.Controls.Add(close);
			buttons.Controls.Add(add);
			CancelButton = close;

			Controls.Add(m_added);
			Controls.Add(new Label { Dock = DockStyle.Top, Height = 24, Text = "BSDL files added to the library:", TextAlign = ContentAlignment.MiddleLeft });
			Controls.Add(buttons);
		}

		private void Add_Click(object sender, EventArgs e)
		{
			using (var dialog = new OpenFileDialog { Title = "Add BSDL Files", Filter = "BSDL files (*.bsd;*.bsdl)|*.bsd;*.bsdl|All files (*.*)|*.*", Multiselect = true })
			{
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;

				foreach (string file in dialog.FileNames)
				{
					try
					{
						m_library.Add(file);
						m_added.Items.Add(file);
					}
					catch (BsdlLibraryException ex)
					{
						MessageBox.Show(this, ex.Message, "Add BSDL File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
		}
	}
}
