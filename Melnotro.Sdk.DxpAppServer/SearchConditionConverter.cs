using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Melnotro.Sdk.DxpAppServer
{
    /// <summary>Writes a search condition (or another record of a class family) with its kind ("$kind": class name) so it reads back as the same class.</summary>
    internal class SearchConditionConverter<TBase> : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(TBase).IsAssignableFrom(objectType);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("$kind");
            writer.WriteValue(value.GetType().Name);
            foreach (var property in value.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var propertyValue = property.GetValue(value);
                if (propertyValue != null)
                {
                    writer.WritePropertyName(property.Name);
                    serializer.Serialize(writer, propertyValue);
                }
            }

            writer.WriteEndObject();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            var json = JObject.Load(reader);
            var kind = (string)json["$kind"];
            var type = kind == null ? objectType : typeof(TBase).Assembly.GetType(typeof(TBase).Namespace + "." + kind);
            if (type == null || type.IsAbstract || !typeof(TBase).IsAssignableFrom(type))
            {
                throw new JsonSerializationException("Unknown search condition kind: " + kind);
            }

            var condition = Activator.CreateInstance(type);
            using (var subReader = json.CreateReader())
            {
                serializer.Populate(subReader, condition);
            }

            return condition;
        }
    }
}
