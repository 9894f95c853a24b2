/*
 * Turns the first multi-binding value into display text. An entity gives its short display name.
 * An entity reference is resolved through the provider in the second value when it can be, and
 * otherwise shows its stored name. Any other value uses ToString.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.ExtensibleLibraries.Wpf.Converters
{
    public class EntityPropertyValueDisplayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if(values.Length < 1)
                return DependencyProperty.UnsetValue;
            EntityReference? er = values[0] as EntityReference?;
            var entity = values[0] as IEntity;
            // The lookup by reference Id runs only when the first value is not already an entity
            // and a second value is present to act as the provider.
            if(entity == null && er != null && values.Length > 1)
            {
                var prov = values[1] as IEntityLibraryUIProvider;
                entity = prov?.Library.GetEntity(er.Value.Id);
            }
            if(entity != null)
            {
                return entity.ShortDisplayName;
            }
            if(er != null)
            {
                return er?.Name;
            }
            return values[0]?.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
