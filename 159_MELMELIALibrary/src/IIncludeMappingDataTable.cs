/*
 * Typed table of include mappings between two file rows with an Order; rows are looked up by the
 * DeviceId and IncludeId pair, matching IncludeMappingEntity's columns.
 */
using System.Collections.Generic;

namespace MELMELIA.Library
{
    internal interface IIncludeMappingDataTable : ITableBase, IEnumerable<IIncludeMappingRow>
    {
        IIncludeMappingRow AddIncludeMappingRow(IFileRow parentFileRowByFileIncludeMapping, IFileRow parentFileRowByFileIncludeMapping1, short Order);
        IIncludeMappingRow NewIncludeMappingRow();
        void AddIncludeMappingRow(IIncludeMappingRow row);
        IIncludeMappingRow FindByDeviceIdIncludeId(long DeviceId, long IncludeId);
        void RemoveIncludeMappingRow(IIncludeMappingRow row);
        IIncludeMappingRow this[int index] { get; }
    }
}
