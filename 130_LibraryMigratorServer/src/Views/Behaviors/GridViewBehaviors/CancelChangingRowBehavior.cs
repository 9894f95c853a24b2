/*
 * Attaches to a grid table view and blocks focus from moving onto one row. While attached, it
 * handles FocusedRowChangingEx and cancels any change whose new row handle equals
 * ExcludedRowHandle. The handler is removed on detach.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using LibraryMigrator.Server.Views.Controls;

namespace LibraryMigrator.Server.Views.Behaviors.GridViewBehaviors
{
	public class CancelChangingRowBehavior : Behavior<GridTableViewEx>
	{
		private GridControl Grid
		{
			get { return AssociatedObject.Grid; }
		}

		private GridTableViewEx View
		{
			get { return AssociatedObject; }
		}

		/// <summary>
		/// When unset, this defaults to 0, so the row with handle 0 is blocked.
		/// </summary>
		public int ExcludedRowHandle { get; set; }

		protected override void OnAttached()
		{
			base.OnAttached();

			View.FocusedRowChangingEx += View_FocusedRowChanging;
		}

		protected override void OnDetaching()
		{
			View.FocusedRowChangingEx -= View_FocusedRowChanging;

			base.OnDetaching();
		}

		private void View_FocusedRowChanging(object sender, GridFocusedRowChangingArgs args)
		{
			if (args.NewRowHandle == ExcludedRowHandle)
			{
				args.Cancel = true;
			}
		}
	}
}
