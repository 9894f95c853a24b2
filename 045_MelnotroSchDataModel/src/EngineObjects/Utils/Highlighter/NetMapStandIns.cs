// Stand-in: the net map and blanket-item queries the highlighter makes; this data model holds no compiled net map, so they report none.
using System.Collections.Generic;
using RT_SchDataModel;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.Highlighter
{
    /// <summary>
    /// Items a blanket covers are filled in by net compilation, which this data model does not
    /// run; a blanket therefore reports no items.
    /// </summary>
    public static class BlanketItemExtensions
    {
        public static int GetState_Count(this ISchBlanket blanket) => 0;

        public static string GetState_Items(this ISchBlanket blanket, int index) => string.Empty;

        public static IDMObject DM_Items(this ISchBlanket blanket, int index) => null;
    }

    /// <summary>
    /// Net map of a compiled net: its lines as data objects, and the segment and vertex records
    /// they index. Without a compiled net map there are no lines and no indexes.
    /// </summary>
    public static class NetMapExtensions
    {
        public static ISchDataObject DM_GetNetMapEx(this INet net) => null;

        public static int DM_GetIndexForVertex(this INet net, ISegment segment, int vertex) => -1;

        public static INetMapSegment DM_Segments(this INet net, int index) => null;

        public static INetMapVertex DM_Vertices(this INet net, int index) => null;
    }

    public interface INetMapSegment
    {
        string DM_SegmentHandle();
    }

    public interface INetMapVertex
    {
        string DM_VertexHandle();
    }
}

namespace Melnotro.Sch.DataModel.EngineObjects.Iterator
{
    public partial class SchIterator
    {
        /// <summary>
        /// Iterates the children of the container whose value of the attribute is one of the
        /// given strings (only the first count of them are meant; the set holds exactly those).
        /// The attribute is read as the object's handle, which is what the net map line item
        /// handle attribute names.
        /// </summary>
        public SchIterator(ISchDataObject container, Rt_Schematic.TObjectAttribute attribute, int count, HashSet<string> values)
            : this(container)
        {
            AddFilter(new HandleInSetFilter(values ?? new HashSet<string>()));
        }

        private sealed class HandleInSetFilter : ISchDataIteratorFilter
        {
            private readonly HashSet<string> handles;

            public HandleInSetFilter(HashSet<string> handles) => this.handles = handles;

            public bool ObjectPassFilter(ISchDataObject dataObject) => dataObject != null && handles.Contains(dataObject.GetHandle());
        }
    }
}
