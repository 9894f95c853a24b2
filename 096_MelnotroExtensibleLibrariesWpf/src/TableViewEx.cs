using System;
using System.Windows;
using DevExpress.Xpf.Grid;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;

namespace Melnotro.ExtensibleLibraries.Wpf
{
    /// <summary>
    /// A table view that tells when its edit form opens and closes, when the inline form is
    /// closed, and before the focused row changes (the change can be cancelled).
    /// </summary>
    public class TableViewEx : TableView
    {
        static TableViewEx()
        {
            FocusedRowHandleProperty.OverrideMetadata(typeof(TableViewEx), new FrameworkPropertyMetadata(DataControlBase.InvalidRowHandle, null, CoerceFocusedRowHandle));
        }

        public TableViewEx()
        {
            EditFormManager = new EditFormManagerEx(this);
            EditFormManager.InlineFormClosed += (s, e) => InlineFormClosed?.Invoke(this, e);
        }

        public EditFormManagerEx EditFormManager { get; }

        public event EventHandler EditFormOpened;
        public event EventHandler EditFormClosed;
        public event EventHandler<InlineFormClosedEventArgs> InlineFormClosed;
        public event EventHandler<CanceledEventArgs> FocusedRowChanging;

        public new void ShowEditForm()
        {
            base.ShowEditForm();
            EditFormOpened?.Invoke(this, EventArgs.Empty);
        }

        public new void HideEditForm()
        {
            base.HideEditForm();
            EditFormClosed?.Invoke(this, EventArgs.Empty);
        }

        private static object CoerceFocusedRowHandle(DependencyObject d, object value)
        {
            var view = (TableViewEx)d;
            if (Equals(value, view.FocusedRowHandle) || view.FocusedRowChanging == null)
            {
                return value;
            }
            var args = new CanceledEventArgs();
            view.FocusedRowChanging(view, args);
            return args.Cancel ? view.FocusedRowHandle : value;
        }
    }
}
