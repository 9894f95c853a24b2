/*
 * Splits a symbol name such as rect20x10_90 into a name prefix, x-separated fields and an optional
 * _angle rotation, then hands the fields out one at a time through a cursor. Parse resets the
 * cursor and the field range. The Next* methods consume fields left to right, convert lengths with
 * the given units, and throw OdbException for a missing or malformed field.
 */
using System.Drawing;
using System.Globalization;

namespace MELMELIA.Odb.Features
{
    internal class SymbolNameParser
    {
        private string m_value = "";
        private int m_valuePos;
        private int m_valueEnd;

        public string Parse(string value)
        {
            m_value = Common.Guard.AgainstNullOrEmptyString(value, nameof(value));
            m_valuePos = 0;

            var symbolNameEnd = 1; // skip first character, which is part of the symbol name
            // The prefix runs up to the first digit, index 4 in rect20x10_90; a name without
            // digits, such as null, is all prefix and has no fields.
            for (; symbolNameEnd < value.Length; symbolNameEnd++)
                if (value[symbolNameEnd] >= '0' && value[symbolNameEnd] <= '9')
                    break;

            m_valuePos = symbolNameEnd;

            Rotation = 0;
            // The rotation underscore is searched for only from the first field onward, so
            // underscores inside a prefix like donut_r do not count. For rect20x10_90 the field
            // range ends at index 9 and the rotation is 90.
            m_valueEnd = Scan('_', m_value.Length);
            if (m_valueEnd < m_value.Length)
            {
                var floatString = m_value.Substring(m_valueEnd + 1, m_value.Length - m_valueEnd - 1);
                var f = TryParseFloat(floatString);
                // A suffix that is not a number, e.g. _abc, stays inside the field range instead
                // of being taken as a rotation.
                if (f.HasValue)
                    Rotation = f.Value;
                else
                    m_valueEnd = m_value.Length;
            }

            var name = symbolNameEnd < value.Length ? value.Remove(symbolNameEnd) : value;
            return name;
        }

        public float Rotation { get; private set; }
        /// <summary>
        /// Fields end where the rotation suffix begins, so the rotation is never read as a field.
        /// </summary>
        public bool HasMoreFields => m_valuePos < m_valueEnd;

        public float NextFloat() => ParseFloat(NextString());

        public ushort NextUShort()
        {
            var integerString = NextString();
            if (ushort.TryParse(integerString, out var result))
                return result;
            throw new OdbException($"Invalid integer value '{integerString}' in symbol name '{m_value}'.");
        }

        /// <summary>
        /// Consumes a single lowercase letter and no separator, so whatever follows the letter
        /// starts the next field.
        /// </summary>
        public char NextFlag()
        {
            if (!HasMoreFields)
                throw new OdbException("Invalid symbol: there is at least one expected field missing.");
            // 'flag is a  character within one of the value sets defined in table below, which defines various aspects of a symbol type.'
            var c = m_value[m_valuePos];
            if (c >= 'a' && c <= 'z')
            {
                m_valuePos++;
                return c;
            }
            throw new OdbException($"Invalid flag value: '{m_value[m_valuePos]}'.");
        }

        public string NextString()
        {
            if (!HasMoreFields)
                throw new OdbException("Invalid symbol: there is at least one expected field missing.");
            // Stops at the next x or at the end of the field range and moves the cursor past the
            // x: from 20x10 it returns 20 and leaves the cursor on 10.
            var stringEnd = Scan('x', m_valueEnd);
            var floatString = m_value.Substring(m_valuePos, stringEnd - m_valuePos);
            m_valuePos = stringEnd + 1;
            return floatString;
        }

        public float NextFeatureLength(Units units)
        {
            var x = NextFloat();
            return UnitConversion.SymbolLengthToMm(x, units);
        }

        public SizeF NextFeatureSize(Units units)
        {
            return new SizeF(NextFeatureLength(units), NextFeatureLength(units));
        }

        public PointF NextFeaturePoint(Units units)
        {
            return new PointF(NextFeatureLength(units), NextFeatureLength(units));
        }

        /// <summary>
        /// Corner digits 1 to 4 map to TopRight, TopLeft, BottomLeft and BottomRight and combine,
        /// so 12 means both top corners; with no corner field every corner is set.
        /// </summary>
        public (float r, Corner corner) ParseCorners(Units units)
        {
            var r = NextFeatureLength(units);
            Corner corner;
            if (HasMoreFields)
            {
                var cornerString = NextString();
                corner = Corner.None;
                foreach (var c in cornerString)
                {
                    switch (c)
                    {
                        case '1':
                            corner |= Corner.TopRight;
                            break;
                        case '2':
                            corner |= Corner.TopLeft;
                            break;
                        case '3':
                            corner |= Corner.BottomLeft;
                            break;
                        case '4':
                            corner |= Corner.BottomRight;
                            break;
                        default:
                            throw new OdbException($"Invalid corner value: '{cornerString}'.");
                    }
                }
            }
            else
            {
                corner = Corner.All;
            }
            return (r, corner);
        }

        private float ParseFloat(string floatString) =>
            TryParseFloat(floatString) ?? throw new OdbException($"Invalid float value '{floatString}' in symbol name '{m_value}'.");

        /// <summary>
        /// Invariant culture keeps the dot as the decimal separator whatever the machine's locale.
        /// </summary>
        private float? TryParseFloat(string floatString)
        {
            if (float.TryParse(floatString, NumberStyles.Float, CultureInfo.InvariantCulture, out var result))
                return result;
            return null;
        }

        private int Scan(char ch, int end)
        {
            for (var i = m_valuePos; i < end; i++)
                if (m_value[i] == ch)
                    return i;
            return end;
        }
    }
}
