/*
 * Code-behind for the part request properties dialog. It exposes grid cell validation and window
 * closing as commands, and the OK button closes the dialog with a true result. Both commands hand
 * their decision to the PartRequestPropertiesViewModel in DataContext, and they do nothing when
 * DataContext holds some other object.
 */
using System.ComponentModel;

using Melnotro.Controls.Wpf;

using VaultExplorer.Common.Classes;
using VaultExplorer.Common.Wpf.Utils;

namespace Plugins.PartRequests.Wpf
{
    public partial class PartRequestPropertiesView : Window
    {
        public PartRequestPropertiesView()
        {
            InitializeComponent();
            this.ApplyDialogsTheme();

            ValidateParameterCommand = new RelayCommand<DevExpress.Xpf.Grid.GridCellValidationEventArgs>(DoValidateGridCellData);
            ClosingCommand = new RelayCommand<CancelEventArgs>(DoClosing);

            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return true.
            OkButton.Click += (s, e) => DialogResult = true;
        }

        public System.Windows.Input.ICommand ValidateParameterCommand { get; }
        public System.Windows.Input.ICommand ClosingCommand { get; }

        private void DoValidateGridCellData(DevExpress.Xpf.Grid.GridCellValidationEventArgs e)
        {
            // Only rows of type StringItemWithID are checked. Cells of any other row type stay
            // valid.
            if (!(e.Row is StringItemWithID newItem))
                return;
            var vModel = DataContext as PartRequestPropertiesViewModel;
            if (vModel == null)
                return;

            // The view model returns null when the edit is acceptable, or a message naming the
            // duplicate parameter ID.
            string validationError = vModel.ValidateNewItemValue(newItem, e.Cell.Property, (string)e.Value);
            if (validationError != null)
            {
                e.IsValid = false;
                e.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                e.ErrorContent = validationError;
            }
        }

        private void DoClosing(CancelEventArgs e)
        {
            PartRequestPropertiesViewModel vModel = DataContext as PartRequestPropertiesViewModel;
            // The close is refused while the view model reports an attachment transfer in
            // progress. With no view model, closing goes ahead.
            if (vModel != null && !vModel.CanClose)
                e.Cancel = true;
        }
    }
}
