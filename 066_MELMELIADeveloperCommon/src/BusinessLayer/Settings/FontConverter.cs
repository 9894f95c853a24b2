/*
 * Converts a Font to and from a Base64 string using binary serialization. Both directions swallow
 * every exception and return null, so callers must treat null as failure. When reading, a nested
 * binder limits deserialization to the font type and its two enum types.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MELMELIA.DeveloperCommon.BusinessLayer.Settings;

internal static class FontConverter
{
    public static string? ToBase64String(Font font)
    {
        try
        {
            using var ms = new MemoryStream();
            var bf = new BinaryFormatter();
            bf.Serialize(ms, font);

            return Convert.ToBase64String(ms.ToArray());
        }
        catch
        {
        }

        return null;
    }

    public static Font? FromBase64String(string font)
    {
        try
        {
            using var ms = new MemoryStream(Convert.FromBase64String(font));
            var bf = new BinaryFormatter();
            // The binder is set before Deserialize so that each type named in the data is checked
            // first. Any unlisted type throws, and the catch turns that into a null result.
            bf.Binder = new FontOnlyBinder();
            return (Font)bf.Deserialize(ms);
        }
        catch
        {
        }

        return null;
    }

    private sealed class FontOnlyBinder : SerializationBinder
    {
        private static readonly Type[] AllowedTypes = { typeof(Font), typeof(FontStyle), typeof(GraphicsUnit) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (var allowed in AllowedTypes)
            {
                var allowedAssembly = allowed.Assembly.GetName().Name;
                // The assembly name may be bare or may carry version and key parts after a comma,
                // and both forms are accepted. A null assembly name never matches.
                if (allowed.FullName == typeName && assemblyName != null &&
                    (assemblyName == allowedAssembly || assemblyName.StartsWith(allowedAssembly + ",", StringComparison.Ordinal)))
                {
                    return allowed;
                }
            }

            throw new SerializationException("Unexpected type in serialized font data: " + typeName);
        }
    }
}
