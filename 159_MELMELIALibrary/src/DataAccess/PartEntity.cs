/*
 * Maps a Part row tying a part name to a file through FileId.
 */
using Dapper.Contrib.Extensions;

namespace MELMELIA.Library.DataAccess
{
    [Table("Part")]
    class PartEntity
    {
        public long FileId { get; set; }

        public string PartName { get; set; }

        public override string ToString()
        {
            return $"File #{FileId} {PartName}";
        }
    }
}
