/*
 * Serializable part described by a float position, direction, size and radius, with integer z
 * bounds.
 */
namespace CSharpPlugin.PCBLoad.Board.Items
{
    using ProtoBuf;

    [ProtoContract]
    public class BoardGeometryItemPartUni
    {
        [ProtoMember(1)]
        public float ArgPosX { get; set; }
        
        [ProtoMember(2)]
        public float ArgPosY { get; set; }

        /// <summary>
        /// RegionsHelper forms four corners as position ± half of (size − 2·radius) along (DirX,
        /// DirY) and along its perpendicular (DirY, −DirX); for example, SizeX 10 with radius 2
        /// gives a half-extent of 3 along the direction.
        /// </summary>
        [ProtoMember(3)]
        public float ArgDirX { get; set; }
        
        [ProtoMember(4)]
        public float ArgDirY { get; set; }

        [ProtoMember(5)]
        public float ArgSizeX { get; set; }

        [ProtoMember(6)]
        public float ArgSizeY { get; set; }

        [ProtoMember(7)]
        public float ArgRadius { get; set; }

        [ProtoMember(8)]
        public int ArgLowZ { get; set; }

        [ProtoMember(9)]
        public int ArgHighZ { get; set; }
    }
}
