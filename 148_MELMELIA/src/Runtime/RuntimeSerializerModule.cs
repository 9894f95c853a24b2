using MELMELIA.Common;
using MELMELIA.Runtime.Circuit;
using MELMELIA.Serialization;

namespace MELMELIA.Runtime
{
    public class RuntimeSerializerModule : ISerializerModule
    {
        #region ISerializerModule Members

        /// <summary>
        /// Registers the key/value pair types used by the runtime circuit's keyed collections so
        /// protobuf-net can serialize them.
        /// </summary>
        void ISerializerModule.Configure(ProtoBuf.Meta.RuntimeTypeModel model)
        {
            model.RegisterKeyValuePair<string, RTComponent>();
            model.RegisterKeyValuePair<string, RTNet>();
            model.RegisterKeyValuePair<string, RTPin>();
            model.RegisterKeyValuePair<string, RTSimpleNet>();
            // Logic blocks are keyed by int, unlike the string-keyed components, nets, pins and
            // simple nets.
            model.RegisterKeyValuePair<int, RTLogicBlock>();
            // A component's cell list has nulls for unused bits (set here: protobuf-net 2.4's ProtoMember has no SupportNull).
            model[typeof(RTComponent)][2].SupportNull = true;
        }

        #endregion
    }
}
