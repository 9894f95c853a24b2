/*
 * Serializable straight segment between two integer board points, with an integer width.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    using ProtoBuf;

    [ProtoContract]
    public class BoardGeometryItemPartTrack
    {
        [ProtoMember(1)]
        public BoardPoint PointFrom { get; set; }

        [ProtoMember(2)]
        public BoardPoint PointTo { get; set; }

        /// <summary>
        /// RegionsHelper halves this with integer division, so a width of 5 gives a clearance
        /// radius of 2.
        /// </summary>
        [ProtoMember(3)]
        public int Width { get; set; }
    }
}
