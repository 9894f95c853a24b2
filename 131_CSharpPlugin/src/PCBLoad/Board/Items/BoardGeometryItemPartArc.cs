/*
 * Serializable arc part of a geometry item, with float center, angle, radius and width values and
 * integer z bounds. RegionsHelper places an arc by its center alone, truncating ArgCenterX and
 * ArgCenterY to int.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    using ProtoBuf;

    [ProtoContract]
    public class BoardGeometryItemPartArc
    {
        /// <summary>
        /// The ProtoMember numbers define the protobuf wire format, so renumbering them breaks
        /// reading data written earlier.
        /// </summary>
        [ProtoMember(1)]
        public float ArgCenterX { get; set; } 

        [ProtoMember(2)]
        public float ArgCenterY { get; set; } 

        [ProtoMember(3)]
        public float ArgngleStart { get; set; } 

        [ProtoMember(4)]
        public float ArgngleEnd { get; set; } 

        [ProtoMember(5)]
        public float ArgRadius { get; set; } 

        [ProtoMember(6)]
        public float ArgWidth { get; set; } 

        [ProtoMember(7)]
        public int ArgLowZ { get; set; } 

        [ProtoMember(8)]
        public int ArgHighZ { get; set; } 
    }
}
