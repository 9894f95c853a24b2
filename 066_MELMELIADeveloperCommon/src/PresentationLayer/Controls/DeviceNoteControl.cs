/*
 * Combines a multiline note box with a drop-down of recently used notes. Once autowiring supplies
 * the note manager, the drop-down is filled from its notes and left unselected so its cue banner
 * shows. Picking an entry copies it into the note box and clears the selection again. Ctrl+Enter
 * raises SaveDeviceNote, and note edits are forwarded through TextChanged.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DI;
using MELMELIA.Win32;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Controls
{
	public partial class DeviceNoteControl : UserControl
	{
		[Autowire]
		private readonly IMruNoteManager m_mruNoteManager;

		public event EventHandler SaveDeviceNote;
		public event EventHandler TextChanged;

		public string Note
		{
			get { return m_textBoxDeviceNote.Text; }
			set { m_textBoxDeviceNote.Text = value; }
		}

		public DeviceNoteControl()
		{
			InitializeComponent();
		}

		public void SetTextboxAsActiveControl()
		{
			ActiveControl = m_textBoxDeviceNote;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == (Keys.Control | Keys.Enter))
			{
				SaveDeviceNote?.Invoke(this, new EventArgs());
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		[PostAutowire]
		private void OnAutowire()
		{
			// A null MruNotes list binds an empty array instead.
			m_comboBoxRecentNotes.DataSource = m_mruNoteManager.MruNotes?.ToArray() ?? Array.Empty<string>();
			// Binding a non-empty source selects its first item; -1 clears that.
			m_comboBoxRecentNotes.SelectedIndex = -1;
			User.SendMessage(
				m_comboBoxRecentNotes.Handle,
				WindowsMessage.CB_SETCUEBANNER,
				0,
				"Recently used notes..."
			);
		}

		private void m_comboBoxRecentNotes_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (m_comboBoxRecentNotes.SelectedItem == null)
			{
				return;
			}

			var selectedItemAsText = m_comboBoxRecentNotes.SelectedItem.ToString();
			m_textBoxDeviceNote.Text = selectedItemAsText;
			// Clearing the selection restores the cue banner.
			m_comboBoxRecentNotes.SelectedIndex = -1;
		}

		private void m_textBoxDeviceNote_TextChanged(object sender, EventArgs e)
		{
			TextChanged?.Invoke(this, e);
		}
	}
}
