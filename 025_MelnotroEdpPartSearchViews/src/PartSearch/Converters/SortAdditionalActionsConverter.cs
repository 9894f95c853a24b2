/*
 * Moves every "Place"-group command to the end of a command collection when IsPlaceActionsLast is
 * set, returning a reordered copy. Any other value, an empty collection, or a cleared flag is
 * returned as is.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.PartRequest.ViewModels.CommonTemplates;
using Melnotro.Edp.PartSearch.Views.PartSearch.ViewModels.FoundPartsGrid;

// ReSharper disable once CheckNamespace
namespace Melnotro.Edp.PartSearch.Views.PartSearch.Converters
{
    public class SortAdditionalActionsConverter : IValueConverter
    {
        public bool IsPlaceActionsLast { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var collection = value as ObservableCollectionEx<PartRequestCommandViewModel>;
            if (IsPlaceActionsLast && collection != null && collection.Count > 0)
            {
                // The work is done on a copy, so the bound source collection keeps its order.
                var result = new ObservableCollectionEx<PartRequestCommandViewModel>(collection);
                // ToArray takes a snapshot before removal, because removing items while this query
                // enumerates them would throw. Relative order is kept: [PlaceA, Open, PlaceB,
                // Quote] becomes [Open, Quote, PlaceA, PlaceB].
                var placeActions = result.Where(x => x.GroupName == "Place").ToArray();
                foreach (var command in placeActions)
                {
                    result.Remove(command);
                }
                result.AddRange(placeActions);
                return result;
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return DependencyProperty.UnsetValue;
        }
    }
}
