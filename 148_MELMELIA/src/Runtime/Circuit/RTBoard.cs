/*
 * Runtime view of one board in a circuit: name, type, extra information, retouch attempts and a
 * cache of simple nets created on demand. It is serialized by protobuf as a reference; the owning
 * circuit is not serialized, so PostDeserialize must be called afterwards to restore it.
 */
namespace MELMELIA.Runtime.Circuit
{
    using System;
    using System.Collections.Generic;

    using MELMELIA.NetClasses;
    using MELMELIA.Runtime.ExternalHardware;

    using ProtoBuf;

    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, AsReferenceDefault = true)]
    public class RTBoard
    {
        /// <summary>
        /// Excluded from serialization; null after deserialization until PostDeserialize runs.
        /// </summary>
        [ProtoIgnore]
        private RTCircuit m_circuit;

        public RTCircuit Circuit
        {
            get
            {
                return m_circuit;
            }
        }

        public readonly string Name;

        public readonly bool OnlyBoard;

        public readonly BoardType Type;
        public readonly IBoardInformation ExtraInformation;

        /// <summary>
        /// Returns true if the board is external hardware.
        /// </summary>
        public bool IsExternalHardware
        {
            get
            {
                const BoardType SCOPE_TYPE = BoardType.ExternalHardware;
                // Type is tested as a flags value, so any type that includes the ExternalHardware
                // bit counts.
                return (Type & SCOPE_TYPE) != 0;
            }
        }

        public IExternalHardware ExternalHardware { get; set; }

        public readonly Dictionary<String, RTSimpleNet> Nets = new Dictionary<String, RTSimpleNet>();


        public int FlyingProbeRetouchAttempts { get; set; }

        public RTBoard(RTCircuit circuit, NCBoard board)
        {
            m_circuit = circuit;
            Name = board.Name;
            // True only when the source circuit has exactly one board.
            OnlyBoard = (board.Circuit.Boards.Count == 1);
            Type = board.Type;
            ExtraInformation = board.ExtraInformation;
            this.FlyingProbeRetouchAttempts = board.FlyingProbeRetouchAttempts;
        }

        /// <summary>
        /// Used by the deserializer, which fills the fields from stored data.
        /// </summary>
        private RTBoard() { }

        internal void PostDeserialize(RTCircuit circuit)
        {
            m_circuit = circuit;
        }

        public RTSimpleNet GetSimpleNet(NCNet origNet)
        {
            RTSimpleNet result;
            // Nets are cached by name, so each name yields one shared RTSimpleNet; the
            // UnderlyingDontTouch flag comes from whichever NCNet asked first.
            if (!Nets.TryGetValue(origNet.Name, out result))
            {
                result = new RTSimpleNet(this, origNet.Name, origNet.UnderlyingDontTouch);
                Nets[origNet.Name] = result;
            }
            return result;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
