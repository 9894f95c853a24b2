/*
 * Binds a parameter model to a font weight: changed values show ultra-bold, and everything else,
 * including a null model, shows normal. Only one-way conversion is supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using SimModel.Models.Parameters;
namespace SimModel.Converters
{
    internal class ParameterFontWeightConverter : IValueConverter
    {
        public static FontWeight GetFontWeight(ParameterModel model)
        {
            // A null model makes the ?? yield false, which selects NormalParameterFontWeight.
            return model?.IsValueChanged ?? false ? ChangedParameterFontWeight : NormalParameterFontWeight;
        }

        public static FontWeight NormalParameterFontWeight { get; } = FontWeights.Normal;
        public static FontWeight ChangedParameterFontWeight { get; } = FontWeights.UltraBold;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetFontWeight((ParameterModel)value);
        }
    }
}
