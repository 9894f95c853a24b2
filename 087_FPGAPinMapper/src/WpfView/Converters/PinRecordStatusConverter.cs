/*
 * Maps a pin record's sync status to an icon resource for display in the grid. The dictionary of
 * icons is loaded once and shared by every converter instance.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using FPGA.PinMapper.ViewModel;
using FPGA.PinMapper.ViewModel.Comparers;

namespace FPGA.PinMapper.WpfView.Converters
{
    public class PinRecordStatusConverter : IValueConverter
    {
        /// <summary>
        /// This is static, so the Icons.xaml dictionary is built when the class is first used. A
        /// key that is missing from it fails only when that status is converted.
        /// </summary>
        private static ResourceDictionary parameterIcons = new ResourceDictionary {Source = new Uri("/FPGA.PinMapper;component/WpfView/Resources/Icons.xaml", UriKind.Relative)};

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This nullable cast yields null for a null value or any other type, so such cells
            // show no icon rather than throwing.
            PinRecordStatusDetails? details = value as PinRecordStatusDetails?;

            if (details == null)
            {
                return null;
            }

            switch (details.Value.Status)
            {
                case PinRecordStatus.ToLeft:
                    return parameterIcons["Ico_Left"];
                case PinRecordStatus.ToRight:
                    return parameterIcons["Ico_Right"];
                case PinRecordStatus.WarningYellow:
                    return parameterIcons["Ico_AttentionYellow"];
                case PinRecordStatus.WarningRed:
                    return parameterIcons["Ico_AttentionRed"];
                case PinRecordStatus.Ignore:
                    return parameterIcons["Ico_Ignore"];
                case PinRecordStatus.Ok:
                    return parameterIcons["Ico_OK"];
                // A status with no icon mapping shows an empty cell.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The status column is display-only, and writing back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
