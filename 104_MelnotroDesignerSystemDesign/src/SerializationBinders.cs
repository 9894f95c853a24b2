using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders
{
    /// <summary>Names a logical data class in the saved JSON ("$type"), independent of the CLR type name.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class LogicalItemTypeSerializationAttribute : Attribute
    {
        public LogicalItemTypeSerializationAttribute(string typeName)
        {
            TypeName = typeName;
        }

        public string TypeName { get; }
    }

    /// <summary>Names a drawing item data class in the saved JSON by its item type.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class DrawingItemTypeSerializationAttribute : Attribute
    {
        public DrawingItemTypeSerializationAttribute(DrawingDocumentItemType itemType)
        {
            ItemType = itemType;
        }

        public DrawingDocumentItemType ItemType { get; }

        public string TypeName => ItemType.ToString();
    }

    /// <summary>
    /// Writes and reads "$type" as the name given by the serialization attributes of this assembly's data
    /// classes; logical and drawing names are kept apart ("Logical.Module", "Drawing.Module").
    /// </summary>
    public class DataTypeSerializationBinder : ISerializationBinder
    {
        private static readonly Lazy<Dictionary<string, Type>> NameToType = new Lazy<Dictionary<string, Type>>(BuildMap);

        public static DataTypeSerializationBinder Instance { get; } = new DataTypeSerializationBinder();

        public void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            assemblyName = null;
            typeName = GetName(serializedType) ?? serializedType.FullName;
        }

        public Type BindToType(string assemblyName, string typeName)
        {
            if (NameToType.Value.TryGetValue(typeName, out var type))
                return type;
            throw new JsonSerializationException($"Unknown data type '{typeName}'.");
        }

        private static string GetName(Type type)
        {
            var logical = type.GetCustomAttribute<LogicalItemTypeSerializationAttribute>(false);
            if (logical != null)
                return "Logical." + logical.TypeName;
            var drawing = type.GetCustomAttribute<DrawingItemTypeSerializationAttribute>(false);
            return drawing != null ? "Drawing." + drawing.TypeName : null;
        }

        private static Dictionary<string, Type> BuildMap()
        {
            var map = new Dictionary<string, Type>();
            foreach (var type in typeof(DataTypeSerializationBinder).Assembly.GetTypes())
            {
                var name = GetName(type);
                if (name != null)
                    map[name] = type;
            }
            return map;
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Services.Serialization
{
    /// <summary>The JSON settings of the .SdDoc entries.</summary>
    public static class SerializationDefaults
    {
        /// <param name="withTypeNames">Write/read "$type" for abstract members (items of a page, logical objects).</param>
        public static JsonSerializerSettings GetSerializerSettings(bool withTypeNames)
        {
            return new JsonSerializerSettings
            {
                TypeNameHandling = withTypeNames ? TypeNameHandling.Auto : TypeNameHandling.None,
                SerializationBinder = DataTypeSerializationBinder.Instance,
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore,
            };
        }
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation.Extensions
{
    /// <summary>Marks a drawing item property whose changes are notified and recorded for undo.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ObservablePropertyAttribute : Attribute
    {
    }
}

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping
{
    /// <summary>The mapping configurations the mapper factory builds.</summary>
    public enum MapperDestination
    {
        PrimitiveDefaults,
        Serialization,
        Dialog,
        Templates,
        // The loader's and the sheet-template names for the serialization and template maps.
        DataLib = Serialization,
        TemplatePrimitiveToDocumentPrimitive = Templates
    }
}
