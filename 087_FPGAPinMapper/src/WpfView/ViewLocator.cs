/*
 * Opens the pin mapper modally, centred on screen, and returns true only when the dialog result is
 * true, treating a null result as false.
 */
using System.Windows;
using FPGA.PinMapper.ViewModel;

namespace FPGA.PinMapper.WpfView
{
    public static class ViewLocator
    {
        public static bool ShowPinMapper(PinMapperViewModel viewModel)
        {
            var dialog = new PinMapperDialog(viewModel) {WindowStartupLocation = WindowStartupLocation.CenterScreen};
            return dialog.ShowDialog() ?? false;
        }
    }
}
