/*
 * Keeps a grid column's Width in step with its ActualWidth. On attach, a private dependency
 * property is bound to the column's ActualWidth, and each change of that property writes the new
 * value into the column's Width.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Melnotro.Edp.ComponentSearch.View.Behaviors
{
	public class TwoWaysWidthBindingBehavior : Behavior<GridColumn>
    {
        protected static readonly DependencyProperty ColumnActualWidthProperty =
            DependencyProperty.Register("ColumnActualWidth", typeof(double), typeof(TwoWaysWidthBindingBehavior),
            new PropertyMetadata(0.0, new PropertyChangedCallback((d, e) =>
            {
                (((TwoWaysWidthBindingBehavior)d).AssociatedObject).SetValue(GridColumn.WidthProperty, (double)e.NewValue);                
                return;
            })));

        protected double ColumnActualWidth
        {
            get { return (double)GetValue(ColumnActualWidthProperty); }
            set { SetValue(ColumnActualWidthProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // The binding Source is the column itself, so every ActualWidth change fires the
            // property-changed callback above and copies the value into Width.
            BindingOperations.SetBinding(this, ColumnActualWidthProperty, new Binding("ActualWidth") { Source = AssociatedObject });
        }

        protected override void OnDetaching()
        {
            // ClearValue removes the binding as well as the value, so a detached behavior stops
            // copying widths.
            this.ClearValue(ColumnActualWidthProperty);
            base.OnDetaching();
        }
    }
}
