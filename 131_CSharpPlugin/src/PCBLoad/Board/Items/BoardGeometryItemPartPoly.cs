/*
 * Serializable polygon part made of a vertex list and an integer index list. RegionsHelper treats
 * a clipped result as empty when Indices is null or has no entries.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class BoardGeometryItemPartPoly
    {
        /// <summary>
        /// RegionsHelper averages these vertices to find a center, and returns -1 when the list is
        /// empty.
        /// </summary>
        [ProtoMember(1)]
        public List<BoardGeometryPointF> Vertices { get; set; }

        [ProtoMember(2)]
        public List<int> Indices { get; set; }

        [ProtoMember(3)]
        public int IsCore { get; set; }

        [ProtoMember(4)]
        public int Outline { get; set; }

        [ProtoMember(5)]
        public int ArgLowZ { get; set; }

        [ProtoMember(6)]
        public int ArgHighZ { get; set; }
    }
}
