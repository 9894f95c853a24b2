using System;

namespace MELMELIA.Runtime.Circuit
{
    /// <summary>
    /// Represents a net within a board i.e. its a collection of pins and feeders connected as a net.
    /// Cannot contain only pins
    /// </summary>
    [ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllFields, SkipConstructor = true, AsReferenceDefault = true)]
    public class RTSimpleNet : IEquatable<RTSimpleNet>
    {
        /// <summary>
        /// Board the net is on
        /// </summary>
        public readonly RTBoard Board;

        /// <summary>
        /// Name of the net
        /// </summary>
        public readonly string Name;

        /// <summary>
        /// IS this a dontTouch net
        /// </summary>
        public readonly bool DontTouch;

        /// <summary>
        /// SuperNet this net is a part of
        /// </summary>
        public RTNet SuperNet { get; internal set; }

        /// <summary>
        /// Net name, prefixed with "board." when there is more than one board
        /// </summary>
        public string DisplayName
        {
            get
            {
                // Identity follows this value, so two nets on different boards with the same name
                // compare equal when the board reports OnlyBoard. The result can also change if
                // OnlyBoard changes after the net has been used as a hash key.
                return Board.OnlyBoard ? Name : $"{Board.Name}.{Name}";
            }
        }

        /// <summary>
        /// RTNetLink to this net
        /// </summary>
        public RTNetLink RTNetLink => new RTNetLink(this);

        /// <summary>
        /// New simple net
        /// </summary>
        public RTSimpleNet(RTBoard board, string netName, bool isDontTouchNet = false)
        {
            // Board must be non-null, because DisplayName, GetHashCode and ToString all read from
            // it.
            Board = board;
            Name = netName;
            DontTouch = isDontTouchNet;
        }

        /// <summary>
        /// Is other equal to this
        /// </summary>
        public bool Equals(RTSimpleNet other)
        {
            // Equality and GetHashCode both use DisplayName, so they stay consistent with each
            // other. Board and DontTouch are compared only through that string.
            return other != null && DisplayName == other.DisplayName;
        }

        /// <summary>
        /// Is other equal to this
        /// </summary>
        public override bool Equals(object obj) => this.Equals(obj as RTSimpleNet);

        /// <summary>
        /// Hash of this
        /// </summary>
        public override int GetHashCode() => DisplayName.GetHashCode();

        /// <summary>
        /// This as a string
        /// </summary>
        public override string ToString()
        {
            // Unlike DisplayName, this always includes the board name. For example, net "GND" on
            // board "B1" gives "B1.GND" even when only one board exists.
            return string.Format("{0}.{1}", Board.Name, Name);
        }
    }
}
