/*
 * Typed table of part rows; a row is identified by its file Id and part name pair, and AddPartRow
 * takes the parent file row.
 */
using System.Collections.Generic;

namespace MELMELIA.Library
{
    internal interface IPartDataTable : ITableBase, IEnumerable<IPartRow>
    {
        IPartRow AddPartRow(IFileRow parentFileRowByFilePart1, string PartName);
        void AddPartRow(IPartRow row);
        IPartRow FindByFileIdPartName(long FileId, string PartName);
        IPartRow NewPartRow();
        void RemovePartRow(IPartRow row);
        IPartRow this[int index] { get; }
    }

}
