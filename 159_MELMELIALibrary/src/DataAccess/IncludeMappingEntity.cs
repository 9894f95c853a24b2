/*
 * Maps an IncludeMapping row: DeviceId is the including file and IncludeId the included one, as
 * GetIncludeFiles joins them.
 */
using Dapper.Contrib.Extensions;

namespace MELMELIA.Library.DataAccess
{
    [Table("IncludeMapping")]
    class IncludeMappingEntity
    {
        public long DeviceId { get; set; }

        public long IncludeId { get; set; }

        public short Order { get; set; }

        public override string ToString()
        {
            return $"File #{DeviceId} -> File #{IncludeId}";
        }
    }
}
