using System.IO;
using System.Runtime.Serialization;
using ProtoBuf.Meta;

namespace MELMELIA.Serialization
{
    /// <summary>
    /// ISerializable support through a protobuf model: the object's protobuf bytes are kept in the
    /// SerializationInfo under one entry.
    /// </summary>
    public static class RuntimeTypeModelSerializationInfoExtensions
    {
        private const string ProtoEntry = "proto";

        public static void Serialize<T>(this RuntimeTypeModel model, SerializationInfo info, StreamingContext context, T obj)
            where T : class, ISerializable
        {
            using (var stream = new MemoryStream())
            {
                model.Serialize(stream, obj);
                info.AddValue(ProtoEntry, stream.ToArray());
            }
        }

        public static void Merge<T>(this RuntimeTypeModel model, SerializationInfo info, StreamingContext context, T obj)
            where T : class, ISerializable
        {
            var bytes = (byte[])info.GetValue(ProtoEntry, typeof(byte[]));
            using (var stream = new MemoryStream(bytes))
                model.Deserialize(stream, obj, obj.GetType());
        }
    }
}
