/*
 * Lets a DevExpress TableView run a bindable command when a row is double-clicked. OnAttached
 * subscribes to the view's RowDoubleClick event and OnDetaching removes the same handler, so the
 * two calls must pair up. The handler then executes RowDoubleClickCommand with
 * RowDoubleClickCommandParameter.
 */
namespace Melnotro.SimData.DocumentViews.Behaviors {
	using DevExpress.Xpf.Grid;
	using DevExpress.Mvvm.UI.Interactivity;
	using System.Windows;
	using System.Windows.Input;

	public class GridRowDoubleClickBehavior : Behavior<TableView> {
		public static readonly DependencyProperty RowDoubleClickCommandProperty =
			DependencyProperty.Register("RowDoubleClickCommand", typeof(ICommand),
				typeof(GridRowDoubleClickBehavior));

		public static readonly DependencyProperty RowDoubleClickCommandParameterProperty =
			DependencyProperty.Register("RowDoubleClickCommandParameter", typeof(object),
				typeof(GridRowDoubleClickBehavior));

		public ICommand RowDoubleClickCommand {
			get => (ICommand)this.GetValue(RowDoubleClickCommandProperty);
			set => this.SetValue(RowDoubleClickCommandProperty, value);
		}

		public object RowDoubleClickCommandParameter {
			get => this.GetValue(RowDoubleClickCommandParameterProperty);
			set => this.SetValue(RowDoubleClickCommandParameterProperty, value);
		}

		protected override void OnAttached() {
			this.AssociatedObject.RowDoubleClick += this.AssociatedObject_RowDoubleClick;
		}

		protected override void OnDetaching() {
			this.AssociatedObject.RowDoubleClick -= this.AssociatedObject_RowDoubleClick;
		}

		/// <summary>
		/// When no command is bound, nothing runs and the event stays unhandled. Otherwise the
		/// command gets the bound parameter, not the clicked row, so the binding must supply any
		/// row context.
		/// </summary>
		protected void AssociatedObject_RowDoubleClick(object sender, RowDoubleClickEventArgs e) {
			if (this.RowDoubleClickCommand != null) {
				this.RowDoubleClickCommand.Execute(this.RowDoubleClickCommandParameter);
				// Marks the double-click as consumed only after the command has run.
				e.Handled = true;
			}
		}
	}
}
