using System.Windows.Forms;
using MELMELIA.Test.Ui;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Asks for a folder. <see cref="FileName"/> is the folder the dialog starts in and, after OK, the
	/// folder chosen. It is shown as a file dialog (through <see cref="IFileDialog"/>), so tests can
	/// answer it as they answer file dialogs.
	/// </summary>
	public class FolderSelectDialog
	{
		public string Title { get; set; }

		public string FileName { get; set; }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			using (var dialog = new FolderBrowserDialog { Description = Title, SelectedPath = FileName ?? "", ShowNewFolderButton = true })
			{
				DialogResult result = dialog.ShowDialog(owner);
				if (result == DialogResult.OK)
					FileName = dialog.SelectedPath;
				return result;
			}
		}

		public static implicit operator IFileDialog(FolderSelectDialog dialog) => new Adaptor(dialog);

		private sealed class Adaptor : IFileDialog
		{
			private readonly FolderSelectDialog m_dialog;

			public Adaptor(FolderSelectDialog dialog)
			{
				m_dialog = dialog;
			}

			public override string FileName
			{
				get => m_dialog.FileName;
				set => m_dialog.FileName = value;
			}

			public override string InitialDirectory => m_dialog.FileName;
			public override string Title => m_dialog.Title;
			public override string Filter => "";
			public override bool Multiselect => false;

			public override DialogResult ShowDialog(IWin32Window owner) => m_dialog.ShowDialog(owner);

			public override string ToString() => m_dialog.Title;
		}
	}
}
