/*
 * Simple migration window that raises ViewLoaded on every Loaded event and forwards its
 * interfaces' dialog and data-context members to the base window. The DragEventArgs and Window
 * aliases resolve the name clash between the WPF and Windows Forms namespaces imported together.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Melnotro.Controls.Wpf;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;
using DragEventArgs = System.Windows.DragEventArgs;
using Window = Melnotro.Controls.Wpf.Window;

namespace LibraryMigrator.Server.Views
{
	public partial class SimpleMigrationView : Window, ISimpleMigrationView
	{
		public event EventHandler<EventArgs> ViewLoaded;

		public SimpleMigrationView()
		{
			InitializeComponent();

			Loaded += SimpleMigrationViewLoaded;
		}

		private void SimpleMigrationViewLoaded(object sender, RoutedEventArgs e)
		{
			ViewLoaded?.Invoke(this, new EventArgs());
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
