/*
 * Whenever the grid raises PropertyChanged for any property while nothing is selected, focuses the
 * view's first row; once an item is selected, notifications change nothing.
 */
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using System.ComponentModel;

namespace Melnotro.VersionControl.Wpf.Behaviors
{
    public class SelectFirstRowBehavior : Behavior<Grid>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PropertyChanged += AssociatedObject_PropertyChanged;
        }

        private void AssociatedObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (AssociatedObject.SelectedItem != null)
            {
                return;
            }

            // Focuses row handle 0, the first data row.
            AssociatedObject.View.FocusedRowHandle = 0;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PropertyChanged -= AssociatedObject_PropertyChanged;
        }
    }
}
