/*
 * Registers SerialisedFileDebugConfig as a simple type on the protobuf-net runtime type model.
 */
using ProtoBuf.Meta;
using MELMELIA.FileDebug;
using MELMELIA.Serialization;

namespace MELMELIA.XJEase
{
    class XJEaseSerializerModule : ISerializerModule
    {
        public void Configure(RuntimeTypeModel model)
        {
            model.ConfigureSimpleType<SerialisedFileDebugConfig>();
        }
    }
}
