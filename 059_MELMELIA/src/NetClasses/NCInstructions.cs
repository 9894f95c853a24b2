/*
 * Classifies JTAG instruction kinds and describes one instruction of a device by name, opcode and
 * data register length. The extension methods sort NCInstruction values into three groups: those
 * needing a preload, the default set, and those reported by Is2013. NCJtagInstruction keeps its
 * name upper-cased and marks a name given only as text as User. Protobuf serializes all of its
 * fields directly and skips its constructors.
 */
using System.Globalization;
using System;
using ProtoBuf;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.NetClasses
{
    public static class NCInstructionExtensions
    {
        /// <summary>
        /// Only the five listed values give true; every other value, including User, falls through
        /// to false.
        /// </summary>
        public static bool RequiresPreload(this NCInstruction ins)
        {
            switch (ins)
            {
                case NCInstruction.EXTEST:
                case NCInstruction.EXTEST_PULSE:
                case NCInstruction.EXTEST_TRAIN:
                case NCInstruction.CLAMP:
                case NCInstruction.INTEST:
                    return true;
            }

            return false;
        }

        public static bool IsDefaultInstruction(this NCInstruction ins)
        {
            switch (ins)
            {
                case NCInstruction.EXTEST:
                case NCInstruction.BYPASS:
                case NCInstruction.IDCODE:
                case NCInstruction.SAMPLE:
                case NCInstruction.HIGHZ:
                case NCInstruction.CLAMP:
                    return true;
            }

            return false;
        }

        public static bool Is2013(this NCInstruction ins)
        {
            switch (ins)
            {
                case NCInstruction.CLAMP_HOLD:
                case NCInstruction.CLAMP_RELEASE:
                case NCInstruction.ECIDCODE:
                case NCInstruction.IC_RESET:
                case NCInstruction.TMP_STATUS:
                case NCInstruction.INIT_RUN:
                case NCInstruction.INIT_SETUP:
                case NCInstruction.INIT_SETUP_CLAMP:
                    return true;
            }

            return false;
        }
    }

    [ProtoContract(ImplicitFields = ImplicitFields.AllFields, SkipConstructor = true)]
    public class NCJtagInstruction : IComparable<NCJtagInstruction>
    {
        /// <summary>
        /// Protobuf writes and reads this field directly, so a deserialized name does not pass
        /// through the upper-casing setter.
        /// </summary>
        private string m_name;

        public IntValue Opcode { get; set; }

        public uint DrLength { get; set; }

        public NCInstruction Instr { get; private set; }

        public string Name
        {
            get
            {
                return m_name;
            }
            private set
            {
                // Invariant culture keeps the result independent of the current locale, for
                // example "idcode" is stored as "IDCODE".
                m_name = value.ToUpper(CultureInfo.InvariantCulture);
            }
        }

        public NCJtagInstruction(string name)
        {
            Name = name;
            // A name given as text counts as a user instruction even when it spells a standard
            // one.
            Instr = NCInstruction.User;
        }

        public NCJtagInstruction(NCInstruction instr)
        {
            Name = instr.ToString();
            Instr = instr;
        }

        public override string ToString()
        {
            // With a zero opcode only the name is shown; otherwise the opcode follows in
            // parentheses, written in base 16 after "0x".
            if (Opcode.IsZero)
            {
                return Name.ToUpperInvariant();
            }

            return $"{Name.ToUpperInvariant()} (0x{Opcode.ToString(16)})";
        }

        public int CompareTo(NCJtagInstruction other)
        {
            // Ordering ignores case and culture, and other must not be null.
            return string.Compare(Name, other.Name, StringComparison.OrdinalIgnoreCase);
        }
    }
}
