/*
 * Turns an FpgaInfo display mode into the caption shown in the view. The binding is one-way only,
 * and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using FPGA.PinMapper.ViewModel;
using FpgaInfo = FPGA.PinMapper.ViewModel.FpgaInfo;

namespace FPGA.PinMapper.WpfView.Converters
{
    public class FpgaInfoModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast throws if the bound value is not an FpgaInfoMode. A mode without a
            // case here also throws, so any new enum member needs a caption added.
            switch ((FpgaInfo.FpgaInfoMode) value)
            {
                case FpgaInfo.FpgaInfoMode.None:
                    return "None";
                case FpgaInfo.FpgaInfoMode.BankNumber:
                    return "Bank Number";
                case FpgaInfo.FpgaInfoMode.IOPins:
                    return "IO Pins";
                case FpgaInfo.FpgaInfoMode.DiffPairPins:
                    return "Diff Pair Pins";
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Any binding that writes back through this converter fails here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
