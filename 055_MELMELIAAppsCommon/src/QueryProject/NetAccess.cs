/*
 * Describes the read and write access of a net as Access flags combined in an immutable NetAccess
 * pair, and renders that pair as text. JTAG, Logic and External are combinable bits; Null, Partial
 * and Mixed are summary markers from BusAccess. Labels come from the EnumString attributes.
 */
using System;
using System.Linq;
using System.Text;
using MELMELIA.Common;
using MELMELIA.Collections;

namespace MELMELIA.AppsCommon.QueryProject
{
    [Flags]
    public enum Access
    {
        None        = 0x0,
        [EnumString("direct")]
        JTAG        = 0x1,
        [EnumString("logic")]
        Logic       = 0x2,
        [EnumString("NJTE")]
        External    = 0x4,

        /// <summary>
        /// An empty label, so a Null flag adds nothing visible to a joined description.
        /// </summary>
        [EnumString("")]
        Null        = 0x20,
        [EnumString("Partial Access")]
        Partial     = 0x40,
        [EnumString("Mixed")]
        Mixed       = 0x80,
    }

    public struct NetAccess
    {
        public Access ReadAccess
        { get { return m_readAccess; } }
        private readonly Access m_readAccess;

        public Access WriteAccess
        { get { return m_writeAccess; } }
        private readonly Access m_writeAccess;

        public NetAccess(Access readAccess, Access writeAccess)
        {
            m_readAccess = readAccess;
            m_writeAccess = writeAccess;
        }

        /// <summary>
        /// Produces "No Access", "Partial Access" or "Read…/Write…" text. Example: read
        /// JTAG|External with write JTAG gives "Read (direct+NJTE)/Write".
        /// </summary>
        public string GetDescription()
        {
            if ((ReadAccess == Access.None && WriteAccess == Access.None)
                || (ReadAccess == Access.Null && WriteAccess == Access.Null))
            {
                return "No Access";
            }
            else if (ReadAccess == Access.Partial && WriteAccess == Access.Partial)
            {
                return "Partial Access";
            }
            else
            {
                StringBuilder builder = new StringBuilder();

                if (ReadAccess != Access.None)
                {
                    builder.Append("Read");
                    builder.Append(GetDescription(ReadAccess));
                }

                // The slash appears only when both halves are present, so read-only access gives
                // just "Read (…)".
                if (ReadAccess != Access.None && WriteAccess != Access.None)
                {
                    builder.Append("/");
                }

                if (WriteAccess != Access.None)
                {
                    builder.Append("Write");
                    builder.Append(GetDescription(WriteAccess));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Pure JTAG access gets no suffix. Any other value lists the label of every flag it
        /// contains, in enum value order, joined by "+" inside parentheses.
        /// </summary>
        private string GetDescription(Access access)
        {
            // If access is direct through JTAG, no need to elaborate
            if (access == Access.JTAG)
            {
                return "";
            }
            else
            {
                Array values = Enum.GetValues(typeof(Access));

                return String.Format(" ({0})", values
                    .Cast<Access>()
                    .Where(e => e != Access.None
                            && access.HasFlag(e))
                    .Select(s => EnumStringAttribute.ToString(s))
                    .StringJoin("+"));
            }
        }

        /// <summary>
        /// Combines two results by ORing read with read and write with write.
        /// </summary>
        public static NetAccess operator | (NetAccess a, NetAccess b)
        {
            return new NetAccess(a.ReadAccess | b.ReadAccess, a.WriteAccess | b.WriteAccess);
        }

        public static bool operator == (NetAccess a, NetAccess b)
        {
            return a.ReadAccess == b.ReadAccess && a.WriteAccess == b.WriteAccess;
        }

        public static bool operator != (NetAccess a, NetAccess b)
        {
            return a.ReadAccess != b.ReadAccess || a.WriteAccess != b.WriteAccess;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is NetAccess))
            {
                return false;
            }
            else
            {
                return this == (NetAccess)obj;
            }
        }

        public override int GetHashCode()
        {
            // Multiplying the read hash before the XOR makes swapped read and write values
            // generally hash differently.
            return this.ReadAccess.GetHashCode() * HashingPrime ^ this.WriteAccess.GetHashCode();
        }

        private const int HashingPrime = 16777619;
    }
}
