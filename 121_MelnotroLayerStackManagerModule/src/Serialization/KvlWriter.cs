/*
 * Collects typed values as invariant string pairs and writes them as a |key=value sequence only on
 * Dispose, in the format KvlReader parses. Nothing reaches the TextWriter before Dispose, and the
 * writer itself is not closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using Melnotro.Data.Dimensional;

namespace Melnotro.LayerStackManager.Module.Serialization
{
    internal class KvlWriter : IDisposable
    {
        private readonly TextWriter writer;
        private List<KeyValuePair<string, string>> properties = new List<KeyValuePair<string, string>>();

        public KvlWriter(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Dispose()
        {
            this.Flush();
        }

        public virtual void WriteProperty(String key, Object value)
        {
            string convertedValue = null;

            if (value != null)
            {
                var type = value.GetType();

                if (type == typeof(String))
                {
                    convertedValue = (String)value;
                }
                else
                {
                    // hack to handle Nullable
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        type = Nullable.GetUnderlyingType(type);
                        value = Convert.ChangeType(value, type);
                    }

                    if (type == typeof(Guid))
                    {
                        // Guids use the braced "B" format in upper case.
                        convertedValue = ((Guid)value).ToString("B").ToUpperInvariant();
                    }
                    else if (type.IsEnum)
                    {
                        // Enums are stored as their integer value, which Enum.Parse in KvlReader
                        // accepts back.
                        convertedValue = Convert.ToInt32(value).ToString();
                    }
                    else if (value is IDimValue dim)
                    {
                        convertedValue = dim.ToInvariantAsIsString();
                    }
                    else
                    {
                        convertedValue = Convert.ToString(value, CultureInfo.InvariantCulture);
                    }
                }
            }

            // Null values and empty strings are skipped entirely, so on reading, such keys fall
            // back to their defaults.
            if (!String.IsNullOrEmpty(convertedValue))
            {
                this.properties.Add(new KeyValuePair<string, string>(key, convertedValue));
            }
        }

        private void Flush()
        {
            foreach (var pair in this.properties)
            {
                // Each pair is prefixed with '|', so the output starts with a separator, which the
                // reader skips because the key before it is empty.
                this.writer.Write("|" + pair.Key + "=" + pair.Value);
            }
        }
    }
}
