/*
 * Multi-binding converter that turns a list of datasheets into menu items. Every item gets the
 * same command, its URI string as the command parameter, and a content-type tag taken from its
 * file name. List entries may be DatasheetItemViewModel objects or plain URI strings; any other
 * entry type throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public class DatasheetsToMenuItemConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // values[0] is the list and values[1] the command; UnsetValue, seen while a binding is
            // still unresolved, becomes null, and a null list produces no menu at all.
            IList datasheets = values[0] == DependencyProperty.UnsetValue ? null : (IList)values[0];
            ICommand command = values[1] == DependencyProperty.UnsetValue ? null : (ICommand)values[1];

            if (datasheets == null)
            {
                return null;
            }
            
            List<MenuItem> items = new List<MenuItem>();
            foreach (var datasheetItem in datasheets)
            {
                string uri;
                string displayName;
                string fileName;

                switch (datasheetItem)
                {
                    case DatasheetItemViewModel ds:
                        displayName = ds.DisplayName;
                        uri = ds.Uri?.AbsoluteUri;
                        // A view model with no Uri leaves both uri and fileName null, which still
                        // yields a Default tag.
                        fileName = ds.Uri?.Segments.Last();
                        break;
                    case string str:
                        uri = str;
                        fileName = Uri.TryCreate(uri, UriKind.Absolute, out var uriDs) ? uriDs.Segments.Last() : string.Empty;
                        displayName = fileName;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                items.Add(new MenuItem { Header = displayName, Command = command, CommandParameter = uri, Tag = ContentTypeConverter.GetReferenceContentType(fileName) });
            }

            return items;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[]{DependencyProperty.UnsetValue };
        }
    }
}
