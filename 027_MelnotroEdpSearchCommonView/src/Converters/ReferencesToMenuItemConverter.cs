/*
 * Builds context menu items from a list of reference view models, one per reference. Every item
 * shares the same open command and passes its own reference as the command parameter. The item's
 * Tag holds the reference's content type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public class ReferencesToMenuItemConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The reference list must be at index 0 and the command at index 1. An array with
            // fewer than two values throws IndexOutOfRangeException. A value of another type
            // becomes null instead of failing.
            var references = values[0] as IList<ReferenceViewModel>;
            var openReferenceCommand = values[1] as ICommand;

            // Input that is not a reference list yields null, so no menu is built. An empty list
            // yields an empty item list.
            if (references != null)
            {
                var result = new List<MenuItem>();

                foreach (var referenceViewModel in references)
                {
                    result.Add(new MenuItem
                    {
                        Header = referenceViewModel.Caption,
                        Command = openReferenceCommand,
                        CommandParameter = referenceViewModel,
                        Tag = referenceViewModel.ContentType
                    });
                }

                return result;
            }

            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding is one-way only. ConvertBack reports no value instead of throwing.
            return new object[] { DependencyProperty.UnsetValue };
        }

        #endregion
    }
}
