using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace Melnotro.Infrastructure.Extensions
{
    public static class XmlExtensions
    {
        /// <summary>Reads an attribute of the current element, or gives the default when it is absent.</summary>
        public static T ReadOptionalAttribute<T>(this XmlReader reader, string name, Func<string, T> parse, T defaultValue = default(T))
        {
            var text = reader.GetAttribute(name);
            return text == null ? defaultValue : parse(text);
        }

        /// <summary>Reads an attribute converted by the type converter of T, or gives the default.</summary>
        public static T ReadOptionalAttribute<T>(this XmlReader reader, string name, T defaultValue = default(T))
        {
            var text = reader.GetAttribute(name);
            if (text == null)
                return defaultValue;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }

        /// <summary>
        /// Calls the action once for each child element of the current element, with the reader
        /// on that child; the action must consume the child (read or skip it). Leaves the reader
        /// after the end of the current element.
        /// </summary>
        public static void ReadChildElements(this XmlReader reader, Action readChild)
        {
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType != XmlNodeType.EndElement && !reader.EOF)
            {
                if (reader.NodeType == XmlNodeType.Element)
                    readChild();
                else
                    reader.Read();
                reader.MoveToContent();
            }
            if (reader.NodeType == XmlNodeType.EndElement)
                reader.ReadEndElement();
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>The value of the named public property of the object; null when it has none.</summary>
        public static object GetPropertyValue(this object value, string propertyName) =>
            value?.GetType().GetProperty(propertyName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)?.GetValue(value);

        /// <summary>The text of the [Description] of an enum value, else its name.</summary>
        public static string GetEnumDescription(this object value)
        {
            if (value == null)
                return null;
            var field = value.GetType().GetField(value.ToString(), BindingFlags.Public | BindingFlags.Static);
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description?.Description ?? value.ToString();
        }
    }
}
