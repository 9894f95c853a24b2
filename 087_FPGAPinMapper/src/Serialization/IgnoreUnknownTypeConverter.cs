using System;
using FPGA.PinMapper.Serialization.Binders;
using Newtonsoft.Json;

namespace FPGA.PinMapper.Serialization
{
    /// <summary>
    /// Skips the objects whose "$type" the binder could not take (read as UnknownType), so that
    /// data written by another version loads without them.
    /// </summary>
    internal class IgnoreUnknownTypeConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(UnknownType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            reader.Skip();
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
