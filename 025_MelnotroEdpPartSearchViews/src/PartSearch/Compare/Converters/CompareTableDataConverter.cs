/*
 * Multi-value binding converter that looks up one cell of the comparison table. values[0] must be
 * the part row and values[1] the parameter column, and the result is that part's value for the
 * parameter's name. Conversion works one way only.
 */
using System;
using System.Globalization;
using Melnotro.Edp.PartSearch.Views.Common;
using Melnotro.Edp.PartSearch.Views.PartSearch.Compare.ViewModels;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;
using Melnotro.Edp.SupplyChain.Contracts.Dto;

namespace Melnotro.Edp.PartSearch.Views.PartSearch.Compare.Converters
{
    using System.Windows.Data;

    public class CompareTableDataConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var currentItem = values[0] as FoundPartViewModel;
            var parameterDescription = values[1] as ParameterViewModel;
            // A binding value of the wrong type, or one not yet set, yields null, leaving the cell
            // without a value.
            if (currentItem == null || parameterDescription == null)
            {
                return null;
            }
            string value;
            if (currentItem.Data.Parameters.TryGetValue(parameterDescription.Name, out value))
            {
                return value;
            }
            else
            {
                // A part lacking the parameter shows an empty string, unlike the null returned for
                // missing inputs.
                return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
