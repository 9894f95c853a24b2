/*
 * Holds the TDI, TDO, TMS, TCK and optional TRST pins of a JTAG port as an immutable value. Modify
 * returns changed copies, and Equals compares all five pins.
 */
using System;
using MELMELIA.NetClasses;

#nullable enable

namespace MELMELIA.ProjectClasses
{
    public class JtagPinNumbers : IEquatable<JtagPinNumbers>
    {
        /// <summary>
        /// Shared instance with empty pins and no TRST.
        /// </summary>
        public static readonly JtagPinNumbers Null = new JtagPinNumbers("", "", "", "", null);

        public string Tdi { get; }
        public string Tdo { get; }
        public string Tms { get; }
        public string Tck { get; }
        public string? Trst { get; }

        /// <summary>
        /// The four main pins reject null; TRST may be null when absent.
        /// </summary>
        public JtagPinNumbers(string tdi = "", string tdo = "", string tms = "", string tck = "", string? trst = null)
        {
            Tdi = tdi ?? throw new ArgumentNullException(nameof(tdi));
            Tdo = tdo ?? throw new ArgumentNullException(nameof(tdo));
            Tms = tms ?? throw new ArgumentNullException(nameof(tms));
            Tck = tck ?? throw new ArgumentNullException(nameof(tck));
            Trst = trst;
        }

        /// <summary>
        /// BSDL ports that are null become empty strings, except TRST, which stays null.
        /// </summary>
        public JtagPinNumbers(ComponentBsdlInfo bsdl)
            : this(bsdl.PortTdi ?? "", bsdl.PortTdo ?? "", bsdl.PortTms ?? "", bsdl.PortTck ?? "", bsdl.PortTrst) { }

        /// <summary>
        /// A null argument keeps the current value, so Modify cannot clear Trst. For example,
        /// Modify(tdi: "5") changes only Tdi.
        /// </summary>
        public JtagPinNumbers Modify(string? tdi = null, string? tdo = null, string? tms = null, string? tck = null, string? trst = null)
            => new JtagPinNumbers(
                tdi ?? Tdi,
                tdo ?? Tdo,
                tms ?? Tms,
                tck ?? Tck,
                trst ?? Trst);

        public override string ToString()
        {
            var res = $"Tdi={Tdi},Tdo={Tdo},Tms={Tms},Tck={Tck}";
            if (Trst != null)
                res += $",Trst={Trst}";
            return res;
        }

        public override bool Equals(object? obj) => Equals(obj as JtagPinNumbers);

        public bool Equals(JtagPinNumbers? other)
        {
            if (other == null)
                return false;
            return (Tdi == other.Tdi &&
                    Tdo == other.Tdo &&
                    Tms == other.Tms &&
                    Tck == other.Tck &&
                    Trst == other.Trst);
        }

        /// <summary>
        /// Hashes only Tdi and Tdo, which agrees with Equals because equal values share those two
        /// pins.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(Tdi, Tdo);
    }
}
