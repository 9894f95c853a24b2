/*
 * Typed table of changelog rows; a row is found by its file Id and version pair, and
 * AddChangelogRow takes the parent file row rather than an Id.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.Library
{
    internal interface IChangelogDataTable : ITableBase, IEnumerable<IChangelogRow>
    {
        IChangelogRow AddChangelogRow(IFileRow parentFileRowByFileChangelog, string Version, string Description);
        void AddChangelogRow(IChangelogRow row);
        IChangelogRow NewChangelogRow();
        IChangelogRow FindByFileIdVersion(long FileId, string Version);
        void RemoveChangelogRow(IChangelogRow row);
        IChangelogRow this[int index] { get; }
    }

}
