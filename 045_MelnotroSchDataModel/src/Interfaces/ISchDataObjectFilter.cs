/*
 * A processor that also carries the lookup depth and filter list, and is passed back into
 * ProcessObject.
 */
namespace Melnotro.Sch.DataModel.Interfaces {
    using RT_SchDataModel;
    using Melnotro.Sch.DataModel.Iterator.Filters;

    public interface ISchDataObjectFilter : ISchDataObjectProcessor
    {
        TLookupDepth Depth { get; }
        SchDataIteratorFilterList FilterList { get; }
    }
}
