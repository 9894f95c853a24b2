/*
 * Coerces a loosely typed property value into the type described by property metadata. Convert
 * unwraps enum entries, rebuilds collections element by element, passes single values to
 * TryChangeType and supplies defaults for missing required values. TryChangeType tries
 * special-cased target types first, then type converters, then Convert.ChangeType. The
 * throwException flag chooses between a FormatException and a null result when conversion fails.
 */
namespace Melnotro.ExtensibleLibraries
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using Melnotro.Data.Dimensional;
    using TypeDescriptor = System.ComponentModel.TypeDescriptor;

    public class PropertyValueConverter
    {
        /// <summary>
        /// A value already assignable to PropertyType is returned unchanged. When a single value
        /// cannot be converted, AllowFreeText keeps its ToString text; otherwise throwException
        /// decides between throwing and returning null.
        /// </summary>
        public static object Convert(object value, IPropertyMetadata propertyMetadata, bool throwException = true)
        {
            if (value != null)
            {
                // An IEnumValue is replaced by its Value before any type check, so entries from an
                // enum value list are stored as their raw values.
                var enumValue = value as IEnumValue;
                if (enumValue != null)
                    value = enumValue.Value;

                Type valueType = value.GetType();

                if (!propertyMetadata.PropertyType.IsAssignableFrom(valueType))
                {
                    if (propertyMetadata.IsCollection)
                    {
                        IEnumerable values = value as IEnumerable;
                        if (values != null)
                        {
                            // For collection properties PropertyType is the element type. An
                            // IEnumerable already implementing ISet<T> or ICollection<T> of that
                            // element type is returned as is; otherwise a new HashSet<T> or
                            // List<T> is filled with each element converted by a recursive call.
                            // Example: an int[] {1, 2} for a set of int is an ICollection<int> but
                            // not an ISet<int>, so it becomes a HashSet<int> {1, 2}. A value that
                            // is not IEnumerable falls through to single-value conversion.
                            Type valuesType = propertyMetadata.IsSet
                                ? typeof(ISet<>).MakeGenericType(propertyMetadata.PropertyType)
                                : typeof(ICollection<>).MakeGenericType(propertyMetadata.PropertyType);
                            if (!valuesType.IsAssignableFrom(valueType))
                            {
                                Type newValuesType = propertyMetadata.IsSet
                                    ? typeof(HashSet<>).MakeGenericType(propertyMetadata.PropertyType)
                                    : typeof(List<>).MakeGenericType(propertyMetadata.PropertyType);
                                object newValues = Activator.CreateInstance(newValuesType);
                                var addMethod = newValuesType.GetMethod("Add", new[] {propertyMetadata.PropertyType});

                                foreach (object singleValue in values)
                                {
                                    object convertedValue = Convert(singleValue, propertyMetadata, throwException);
                                    addMethod.Invoke(newValues, new[] {convertedValue});
                                }

                                value = newValues;
                            }

                            return value;
                        }
                    }

                    if (valueType.IsGenericType && valueType.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        valueType = Nullable.GetUnderlyingType(valueType);
                        value = System.Convert.ChangeType(value, valueType);
                    }

                    // Single-value path, reached when the value is still not assignable after any
                    // unwrapping.
                    if (!propertyMetadata.PropertyType.IsAssignableFrom(valueType))
                    {
                        object convertedValue;
                        if (TryChangeType(value, propertyMetadata, out convertedValue))
                        {
                            value = convertedValue;
                        }
                        else
                        {
                            if (propertyMetadata.AllowFreeText)
                                value = value.ToString();
                            else if (throwException)
                                throw new FormatException(
                                    $"Can not convert property '{propertyMetadata.DisplayName}' value '{value}' to type '{propertyMetadata.PropertyType}'");
                            else
                                value = null;
                        }
                    }
                }
            }
            else if (!propertyMetadata.IsOptional)
            {
                // A null value for a required property takes DefaultValue as is, without
                // conversion; optional properties keep null.
                if (propertyMetadata.DefaultValue != null)
                    value = propertyMetadata.DefaultValue;
                else if (throwException)
                    throw new FormatException(
                        $"Required property '{propertyMetadata.DisplayName}' is not set and has no default value");
                else
                    value = null;
            }

            return value;
        }

        /// <summary>
        /// Order matters: string, enum, Guid, EntityReference and DimValue targets are handled
        /// explicitly and return at once, success or not, so the generic converters below never see
        /// those target types.
        /// </summary>
        static bool TryChangeType(object value, IPropertyMetadata propertyMetadata, out object convertedValue)
        {
            Type propertyType = propertyMetadata.PropertyType;

            if (propertyType == typeof(string))
            {
                // Invariant culture keeps the text independent of locale, so 1.5 becomes "1.5"
                // rather than "1,5".
                convertedValue = System.Convert.ToString(value, CultureInfo.InvariantCulture);
                return true;
            }

            if (propertyType.IsEnum)
            {
                try
                {
                    // Enum.Parse accepts a member name or a numeric string and is case-sensitive
                    // here, so "red" fails for a member named Red.
                    convertedValue = Enum.Parse(propertyType, value.ToString());
                    return true;
                }
                catch
                {
                    convertedValue = null;
                    return false;
                }
            }

            if (propertyType == typeof(Guid))
            {
                Guid g;
                bool r = Guid.TryParse(value.ToString(), out g);
                if (r)
                {
                    convertedValue = g;
                    return r;
                }

                convertedValue = null;
                return r;
            }

            if (propertyType == typeof(EntityReference))
            {
                EntityReference er;
                // Accepts 'guid' or 'guid:name' text.
                bool r = EntityReference.TryParseFromSerializationString(value.ToString(), out er);
                if (r)
                {
                    convertedValue = er;
                    return r;
                }

                convertedValue = null;
                return r;
            }

            if (propertyType == typeof(DimValue))
            {
                DimValue imperialValue;
                // With a Dimension in the metadata the text is parsed against it; otherwise the
                // overload without a dimension is used.
                bool parsed = propertyMetadata.Dimension != null
                    ? DimValue.TryParse(value.ToString(), propertyMetadata.Dimension.Value, out imperialValue)
                    : DimValue.TryParse(value.ToString(), out imperialValue);

                convertedValue = parsed ? (object) imperialValue : null;
                return parsed;
            }

            // First the source value's own converter is asked to produce the target type; its
            // exceptions are swallowed so the next strategy runs.
            TypeConverter converter = TypeDescriptor.GetConverter(value);
            if (converter != null)
            {
                if (converter.CanConvertTo(propertyType))
                {
                    try
                    {
                        convertedValue = converter.ConvertTo(value, propertyType);
                        return true;
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            // Then the target type's converter is tried, first from the value's type and then from
            // its ToString text; for example, the string "42" for an int property is turned into
            // 42 by the Int32 converter.
            converter = TypeDescriptor.GetConverter(propertyType);
            if (converter != null)
            {
                if (converter.CanConvertFrom(value.GetType()))
                {
                    try
                    {
                        convertedValue = converter.ConvertFrom(value);
                        return true;
                    }
                    catch
                    {
                        // ignored
                    }
                }

                if (converter.CanConvertFrom(typeof(string)))
                {
                    try
                    {
                        convertedValue = converter.ConvertFrom(value.ToString());
                        return true;
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            try
            {
                // Last resort; any exception is swallowed and reported as failure.
                convertedValue = System.Convert.ChangeType(value, propertyType);
                return true;
            }
            catch
            {
                // ignored
            }


            // Reached only when every strategy failed; the out parameter still has to be assigned.
            convertedValue = null;
            return false;
        }
    }
}
