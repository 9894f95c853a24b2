/*
 * Declares a hook that configures a protobuf-net RuntimeTypeModel it is given.
 */
using ProtoBuf.Meta;

namespace MELMELIA.Common.Serialization
{
	public interface ISerializerModule
	{
		void Configure(RuntimeTypeModel model);
	}
}
