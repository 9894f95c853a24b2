/*
 * Adds the File table's Content bytes to the FileEntity mapping.
 */
using Dapper.Contrib.Extensions;

namespace MELMELIA.Library.DataAccess
{
    [Table("File")]
    class FileWithContentEntity : FileEntity
    {
        public byte[] Content { get; set; }
    }
}
