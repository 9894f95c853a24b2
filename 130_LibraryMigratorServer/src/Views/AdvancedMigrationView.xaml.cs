/*
 * Hosts the advanced migration content, raises ViewLoaded the first time the control loads, and
 * then moves keyboard focus to its first focusable element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using LibraryMigrator.Server.ViewModels.Interfaces.Views;

namespace LibraryMigrator.Server.Views
{
	public partial class AdvancedMigrationView : UserControl, IAdvancedMigrationView
	{
		public AdvancedMigrationView()
		{
			InitializeComponent();

			Loaded += AdvancedMigrationView_Loaded;
		}

		public event EventHandler<EventArgs> ViewLoaded;

		private void AdvancedMigrationView_Loaded(object sender, RoutedEventArgs e)
		{
			ViewLoaded?.Invoke(this, EventArgs.Empty);
			// Unsubscribing makes ViewLoaded fire only once, although WPF raises Loaded again
			// whenever the control is reattached to a tree.
			Loaded -= AdvancedMigrationView_Loaded;
			SetInitialFocus();
		}

		private void SetInitialFocus()
		{
			Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
			{
				MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
			}));
		}

		#region IBaseView

		object IBaseView.DataContext
		{
			get { return DataContext; }
			set { DataContext = value; }
		}

		#endregion
	}
}
