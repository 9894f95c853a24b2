/*
 * Turns component type flag sets into tests and display text. IsFlagged requires every bit of a
 * flag to be present and underpins the Is helpers and GetName. The description methods each build
 * text differently: GetDescription lists fully set flags with an article, GetSingleWordDescription
 * maps only exact values, and GetReportOutputDescription lists overlapping flags in
 * ReportOutputOrder in upper case. GetName and the report text both show MulticoreJtag as JTAG.
 */
using System;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using System.Text;

namespace MELMELIA.NetClasses
{
    public static class NCCompTypeExtensions
    {
        /// <summary>
        /// Fixes the order in which flags appear in report text, independent of enum value order.
        /// Apart from the MulticoreJtag shortcut, flags absent from this array never show in
        /// GetReportOutputDescription.
        /// </summary>
        private static readonly NCCompType[] ReportOutputOrder = new[] { NCCompType.JTAG, NCCompType.External, NCCompType.Test, NCCompType.Logic, NCCompType.Connect, NCCompType.ConnectPdd, NCCompType.Ignore, NCCompType.Unfitted, NCCompType.Exclude };

        public static bool IsFlagged(this NCCompType type, NCCompType flag)
        {
            // The message treats Invalid as the zero value. Testing against it would be true for
            // every type, since x & 0 equals 0, so it is rejected.
            if (flag == NCCompType.Invalid)
                throw new ArgumentException("Cannot use IsFlagged to test against 0 enumeration value");

            return (type & flag) == flag;
        }

        public static string GetName(this NCCompType type)
        {
            NCCompType displayType;
            // Replaces the MulticoreJtag bits with JTAG and keeps the other bits, so a multicore
            // JTAG type is named like a plain JTAG one.
            if (type.IsFlagged(NCCompType.MulticoreJtag))
                displayType = (type & ~NCCompType.MulticoreJtag) | NCCompType.JTAG;
            else
                displayType = type;

            return EnumStringAttribute.ToString(displayType);
        }

        public static string GetDescription(this NCCompType type)
        {
            bool first = true;
            StringBuilder buf = new StringBuilder();

            // Only the first matching flag supplies an article, and later matches are joined with
            // a slash, so JTAG plus Test gives "a JTAG/test". A type with none of the eight
            // checked flags fully set returns an empty string.
            if (type == NCCompType.Invalid)
                return "an uncategorised";

            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.JTAG, "a", "JTAG", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.Test, "a", "test", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.Connect, "a", "connection", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.ConnectPdd, "a", "passive", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.Logic, "a", "logic", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.Ignore, "an", "ignored", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.Unfitted, "an", "unfitted", ref first);
            CheckCompTypeAndAppendToBuf(buf, type, NCCompType.Exclude, "an", "excluded", ref first);
            return buf.ToString();
        }

        public static string GetSingleWordDescription(this NCCompType type)
        {
            // Matches exact values only, so combined flags fall through to the enum's own
            // ToString.
            switch (type)
            {
                case NCCompType.Ignore:
                    return "Ignored";

                case NCCompType.Connect:
                    return "Connection";

                case NCCompType.ConnectPdd:
                    return "Passive";
            }
            return type.ToString();
        }

        private static void CheckCompTypeAndAppendToBuf(StringBuilder buf, NCCompType type, NCCompType checkType, string article, string text, ref bool first)
        {
            // Requires all bits of checkType, the same rule as IsFlagged, but without its Invalid
            // guard.
            if ((type & checkType) == checkType)
            {
                if (first)
                    buf.Append(article + " ");
                else
                    buf.Append("/");

                buf.Append(text);
                first = false;
            }
        }

        public static string GetReportOutputDescription(this NCCompType type)
        {
            if (type == NCCompType.Invalid)
                return "UNCATEGORISED";

            // A multicore JTAG type reports just JTAG and drops any other flags it carries.
            if (type.IsFlagged(NCCompType.MulticoreJtag))
                return GetSingleReportOutputDescription(NCCompType.JTAG);

            // Unlike IsFlagged, this accepts any shared bit. A type overlapping Test and Connect
            // gives "TEST/CONNECTION", in ReportOutputOrder order.
            return ReportOutputOrder
                .Where(t => (type & t) != 0)
                .Select(t => GetSingleReportOutputDescription(t))
                .StringJoin("/");
        }

        private static string GetSingleReportOutputDescription(NCCompType type)
        {
            switch (type)
            {
                case NCCompType.Connect:
                    return "CONNECTION";

                case NCCompType.ConnectPdd:
                    return "PASSIVE";

                default:
                    return type.ToString().ToUpperInvariant();
            }
        }

        public static bool IsJtagComponent(this NCCompType type)
        {
            return type.IsFlagged(NCCompType.JTAG) || type.IsFlagged(NCCompType.MulticoreJtag);
        }

        public static bool IsMulticoreJtagComponent(this NCCompType type)
        {
            return type.IsFlagged(NCCompType.MulticoreJtag);
        }

        public static bool IsTestComponent(this NCCompType type)
        {
            return type.IsFlagged(NCCompType.Test);
        }

        public static bool IsJtagTestComponent(this NCCompType type)
        {
            // Both bits must be set, so JTAG alone or Test alone returns false.
            const NCCompType JtagTestFlag = NCCompType.JTAG | NCCompType.Test;
            return type.IsFlagged(JtagTestFlag);
        }
    }
}
