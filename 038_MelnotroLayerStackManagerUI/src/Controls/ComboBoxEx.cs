/*
 * A combo box that can stop a change of ItemsSource from disturbing its bound selection, opted
 * into through a bool dependency property. When the property is on, the SelectedItem and
 * SelectedValue bindings are stored and removed before the base handler runs, and then whichever
 * existed is reattached. As a result, the selection reset that comes with the new items is not
 * written back to the bound source.
 */
using Melnotro.Controls.Wpf;
using System.Collections;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;


namespace Melnotro.LayerStackManager.UI.Controls
{
    public class ComboBoxEx : ComboBox
    {
        /// <summary>
        /// Defaults to false, so unless this is set the control behaves like a plain ComboBox.
        /// </summary>
        public static readonly DependencyProperty
            PreventSelectedItemSourceUpdateOnItemsSourceChangeProperty = DependencyProperty.Register(
                "PreventSelectedItemSourceUpdateOnItemsSourceChange", typeof (bool), typeof (ComboBoxEx),
                new FrameworkPropertyMetadata(false));

        public bool PreventSelectedItemSourceUpdateOnItemsSourceChange {
            get { return (bool) GetValue(PreventSelectedItemSourceUpdateOnItemsSourceChangeProperty); }
            set { SetValue(PreventSelectedItemSourceUpdateOnItemsSourceChangeProperty, value); }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue) {
            Binding tempSelectedItemBinding = null;
            Binding tempSelectedValueBinding = null;
            // Each binding is read before it is cleared. A property with no binding yields null
            // and is skipped when restoring.
            if (PreventSelectedItemSourceUpdateOnItemsSourceChange) {
                tempSelectedItemBinding = BindingOperations.GetBinding(this, SelectedItemProperty);
                BindingOperations.ClearBinding(this, SelectedItemProperty);
                tempSelectedValueBinding = BindingOperations.GetBinding(this, SelectedValueProperty);
                BindingOperations.ClearBinding(this, SelectedValueProperty);
            }

            base.OnItemsSourceChanged(oldValue, newValue);

            if (PreventSelectedItemSourceUpdateOnItemsSourceChange) {
                if (tempSelectedItemBinding != null) {
                    BindingOperations.SetBinding(this, SelectedItemProperty, tempSelectedItemBinding);
                }
                if (tempSelectedValueBinding != null) {
                    BindingOperations.SetBinding(this, SelectedValueProperty, tempSelectedValueBinding);
                }
            }
        }
    }
}
