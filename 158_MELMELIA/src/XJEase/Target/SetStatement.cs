/*
 * Describes one set access aimed either at a bus, with an optional bit range, or at a PIO pin by
 * number. A null Bus is what marks a PIO access. Write and Input count as writes, and Read and
 * InputRead count as reads.
 */
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Runtime;

namespace MELMELIA.XJEase.Target
{
    public class SetStatement
    {
        public SetAccessType Type { get; }
        public RuntimeBus Bus { get; }
        public BitRange? Range { get; }
        public IntValue Value { get; }
        public uint PioPin { get; }

        /// <summary>
        /// The four Is* combinations test the target kind (Bus null or not) together with the
        /// access kind.
        /// </summary>
        public bool IsPioWrite => Bus == null && (Type == SetAccessType.Write || Type == SetAccessType.Input);
        public bool IsPioRead => Bus == null && (Type == SetAccessType.Read || Type == SetAccessType.InputRead);

        public bool IsBusWrite => Bus != null && (Type == SetAccessType.Write || Type == SetAccessType.Input);
        public bool IsBusRead => Bus != null && (Type == SetAccessType.Read || Type == SetAccessType.InputRead);

        public bool IsRead => Type == SetAccessType.Read || Type == SetAccessType.InputRead;

        public bool IsPio => Bus == null;
        public bool IsJtagOrExternal => Bus != null;

        public SetStatement(SetAccessType type, BusRef bus)
        {
            // Going through the bus constructors leaves PioPin at 0, and Range is only ever taken
            // from the BusRef.
            Type = type;
            Bus = bus.Bus;
            Range = bus.Range;
        }

        public SetStatement(SetAccessType type, BusRef bus, IntValue value)
            : this(type, bus)
        {
            Value = value;
        }

        public SetStatement(SetAccessType type, uint pioPin)
        {
            // Bus stays null here, which makes IsPio true.
            Type = type;
            PioPin = pioPin;
        }

        public SetStatement(SetAccessType type, uint pioPin, IntValue value)
            : this(type, pioPin)
        {
            Value = value;
        }

        public override string ToString()
        {
            string valueDesc = "";
            // The value is printed only when its width is nonzero. For example, "Write: Pio 3 = v"
            // with a value, or just "Read: Pio 3" without.
            if (Value.Width > 0)
            {
                valueDesc = $" = {Value}";
            }
            if (Bus != null)
            {
                return $"{Type}: {Bus}{valueDesc}";
            }
            else
            {
                return $"{Type}: Pio {PioPin}{valueDesc}";
            }
        }
    }
}
