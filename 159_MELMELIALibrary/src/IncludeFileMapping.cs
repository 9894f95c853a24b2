/*
 * Records that a device file uses an include file at a given position, and converts this into the
 * database mapping entity.
 */
using MELMELIA.Library.DataAccess;

namespace MELMELIA.Library
{
	public class IncludeFileMapping
	{
		public long DeviceFileId { get; }
		public long IncludeFileId { get; }
		public short Order { get; }

		public IncludeFileMapping(long deviceFileId, long includeFileId, int order)
		{
			DeviceFileId = deviceFileId;
			IncludeFileId = includeFileId;
			// The int order is cast to short to match the stored field.
			Order = (short)order;
		}

		internal IncludeMappingEntity ToEntity()
		{
			return new IncludeMappingEntity
			{
				DeviceId = DeviceFileId,
				IncludeId = IncludeFileId,
				Order = Order,
			};
		}
	}
}
