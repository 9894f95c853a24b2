using System;

using MELMELIA.Common;
using MELMELIA.Hwif;

namespace MELMELIA.Controls.Tck
{
    /// <summary>
    /// Parses numbers given as string into TCK frequencies
    /// </summary>
    public class TckParser
    {
        /// <summary>
        /// The type of XJLink(s) being used in this context.
        /// </summary>
        public XJLinkType XJLinkType { get; set; }

        /// <summary>
        /// Whether to be quite lenient at parsing
        /// </summary>
        public bool AllowPartial { get; set; }

        /// <summary>
        /// The result of the parse
        /// </summary>
        public Frequency Value { get; private set; }

        /// <summary>
        /// User-readable error message that is set on failure
        /// </summary>
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        public TckParser()
        {
            XJLinkType = XJLinkType.JtagUltraTwo;
        }

        /// <summary>
        /// Parses a number, indicating success with the return value.
        /// Use the property Value for the result.
        /// </summary>
        /// <param name="value">
        /// Number to parse, with an valid unit, as described on page 
        /// <a href="frequency-formats.html">Frequency Formats</a>
        /// </param>
        /// <returns>true if successful</returns>
        /// <exception cref="ArgumentNullException">if value is null</exception>
        public bool Parse(string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Value and ErrorMessage are reset on every call, so a failed parse never leaves an
            // earlier result behind.
            Value = Frequency.Zero;
            ErrorMessage = null;

            var verifier = new TckVerifier(XJLinkType);

            var toparse = value;
            if (AllowPartial)
            {
                // The leading "0" lets partial input parse: "" becomes "0" and ".5" becomes "0.5",
                // while "12" becomes "012" with the same value.
                toparse = "0" + value;
            }

            // first try MHz
            if (uint.TryParse(toparse, out var u) && u > 0)
            {
                var freq = Frequency.FromMHz((int)u);

                if (verifier.Verify(freq))
                {
                    Value = freq;
                    return true;
                }

                ErrorMessage = verifier.ErrorMessage;
                return false;
            }

            // then a floating point for KHz:
            if (double.TryParse(toparse, out var d) && d > 0)
            {
                // The value is converted to kHz and truncated: "2.5" gives 2500 kHz, and "0.0005"
                // gives 0 kHz, which the verifier then checks against its minimum.
                var dKhz = d * 1000;
                var freq = Frequency.FromKHz((int)dKhz);

                if (verifier.Verify(freq))
                {
                    Value = freq;
                    return true;
                }

                ErrorMessage = verifier.ErrorMessage;
                return false;
            }

            // but we allow empty input to mean valid
            if (AllowPartial)
            {
                // Empty input succeeds only when AllowPartial is set, and Value stays Zero.
                if (value.Length == 0)
                {
                    return true;
                }

                // An explicit zero such as "0" or "0.0" is accepted only when partial, again
                // leaving Value as Zero.
                if (double.TryParse(toparse, out d) && d == 0)
                {
                    return true;
                }
            }

            if (ErrorMessage == null)
            {
                ErrorMessage = string.Format("Invalid value: \"{0}\"", value);
            }

            return false;
        }
    }
}
