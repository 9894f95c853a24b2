/*
 * Progress window that implements the dialog view interface by forwarding ShowDialog, Close,
 * DialogResult and DataContext to the base window members of the same name.
 */
using Melnotro.Controls.Wpf;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;

namespace LibraryMigrator.Server.Views
{
	public partial class MigrationProgressView : Window, IDialogView
	{
		public MigrationProgressView()
		{
			InitializeComponent();
		}

		#region IDialogView

		bool? IDialogView.ShowDialog()
		{
			return base.ShowDialog();
		}

		void IDialogView.Close()
		{
			base.Close();
		}

		bool? IDialogView.DialogResult
		{
			get { return base.DialogResult; }
			set { base.DialogResult = value; }
		}

		#endregion

		#region IBaseView

		object IBaseView.DataContext
		{
			get { return base.DataContext; }
			set { base.DataContext = value; }
		}

		#endregion
	}
}
