/*
 * Reads a part's reference, value and description from a bill-of-materials row and, for resistors
 * and capacitors, works out a numeric value in ohms or farads. The constructor uses
 * BomDeviceFilters to mark the part unfitted and to choose the resistor or capacitor matcher set
 * by reference. ExtractValueFromBomInfo runs ParseValue on the value text, then on the description
 * if that failed. ParseValue tries every BomValueMatcher against each piece of the text and keeps
 * the best-scoring match, whose text then replaces the value string. Results are printed through
 * GetStandardForm with SI prefixes, and the field data are held in a BomFieldDataCollection keyed
 * by name.
 */
namespace MELMELIA.NetClasses
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using MELMELIA.Common;

    public class BomDetails
    {
        /// <summary>
        /// Blank reference and no field data, so no reference pattern matches, nothing is
        /// extracted, and the default unfitted test finds no field to flag.
        /// </summary>
        public static readonly BomDetails Empty = new BomDetails(
            reference: "",
            bomFieldData: Enumerable.Empty<BomFieldData>(),
            bomDeviceFilters: BomDeviceFilters.Default,
            extractFromDesc: true);

        /// <summary>
        /// The micro sign and the Greek small mu are both accepted as the micro prefix in capacitor
        /// values; GetStandardForm prints the Greek one.
        /// </summary>
        private const char MuLatin = 'µ';
        private const char MuUnicode = '\u03bc';
        private const char Omega = 'Ω';
        /// <summary>
        /// Favoured-letter patterns: ParseValue counts these letters in each candidate match and
        /// prefers the candidate with the most of them.
        /// </summary>
        private const string ResistorMatchLetters = "[kKrRM]";
        private const string CapacitorMatchLetters = "[PpNnUuMmFfµ\\u03BC]";

        /// <summary>
        /// Cached default filter set, used when a constructor receives null;
        /// BomDeviceFilters.Default builds a new instance on every read.
        /// </summary>
        private static readonly BomDeviceFilters DefaultDeviceRegex = BomDeviceFilters.Default;

        /// <summary>
        /// Resistor patterns, all compiled with IgnoreCase and IgnorePatternWhitespace, so spaces
        /// in them are layout only and K also matches k. Each extractor returns ohms, or null to
        /// reject the match. The order matters, because ParseValue keeps the earlier result on a
        /// full tie.
        /// </summary>
        private static readonly BomValueMatcher[] ResistorMatchers = new BomValueMatcher[]
        {
            new BomValueMatcher(" ([0-9]+) K ([0-9]+) R ",
                    m =>
                    {
                        // Mixed kilo notation, e.g. "1K5R": 1 * 1000 + 5 * 100 = 1500.
                        decimal value = Convert.ToDecimal(m.Groups[1].Value) * 1000;
                        value += Convert.ToDecimal(m.Groups[2].Value) * 100;
                        return value;
                    }),
            new BomValueMatcher(" ([0-9]+) M ([0-9]+) K ",
                    m =>
                    {
                        // Mixed mega notation, e.g. "2M2K": 2 * 1000000 + 2 * 100000 = 2200000.
                        decimal value = Convert.ToDecimal(m.Groups[1].Value) * 1000000;
                        value += Convert.ToDecimal(m.Groups[2].Value) * 100000;
                        return value;
                    }),
            new BomValueMatcher(" ([0-9]+) R ([0-9]*) (?!ES)",
                    m =>
                    {
                        // R as decimal point: "4R7" gives power -1 and multiplier 7 * 0.1 = 0.7,
                        // so 4.7 ohms; "10R" leaves group 2 empty, giving power 0, multiplier 0
                        // and a result of 10.
                        int power = -m.Groups[2].Length;
                        var multiplier = power == 0 ? 0 : Convert.ToDouble(m.Groups[2].Value) * Math.Pow(10, power);
                        // Rejects more than three digits after the R or more than three before it.
                        // The negative lookahead in the pattern also keeps text such as "10RES"
                        // from matching.
                        if (power < -3 || multiplier > 10000 || m.Groups[1].Length > 3)
                        {
                            return null;
                        }

                        return Convert.ToDecimal(Convert.ToDouble(m.Groups[1].Value) + multiplier);
                    }),
            new BomValueMatcher(" ([0-9]*) ( (?<=[^A-Z]|^) [KM]) ([0-9]+) ",
                    m =>
                    {
                        // K or M as decimal point, allowed only where no letter comes before it:
                        // "4K7" gives 4 + 7 * 0.1 = 4.7, scaled by 10^3 to 4700; "K47" has an
                        // empty integer part, giving 0.47 * 1000 = 470.
                        var power = -m.Groups[3].Length;
                        if (power < -3 || m.Groups[1].Length > 3)
                        {
                            return null;
                        }

                        var originalVal = m.Groups[1].Value.Length == 0 ? 0 : Convert.ToDouble(m.Groups[1].Value);
                        var newVal = originalVal + (Convert.ToDouble(m.Groups[3].Value) * Math.Pow(10, power));
                        // The letter group keeps its case, and GetResPower reads lower-case m as
                        // milli but M as mega, so "4m7" gives 0.0047.
                        return MultiplyResByPower(newVal, m.Groups[2].Value);
                    }),
            new BomValueMatcher(" (,*|\\.*) ([0-9]*) (\\.|(?<=\\d),) ([0-9]+) \\s* ([RKM]+(?!W)) ",
                    m =>
                    {
                        // A leading point rejects the match, and so does a leading comma repeated
                        // as the separator, as in ",4,7K".
                        if (m.Groups[1].Value == m.Groups[3].Value || m.Groups[1].Value == ".")
                        {
                            return null;
                        }

                        if (m.Groups[3].Value == ",")
                        {
                            // With a comma separator, three or more digits on either side drop the
                            // match, so "1,000K" is not read as 1.0 kilohm.
                            if (m.Groups[2].Length >= 3 || m.Groups[4].Length >= 3)
                            {
                                return null;
                            }
                        }

                        // Worked example "2.2K": power -1, 2 + 2 * 0.1 = 2.2, then
                        // MultiplyResByPower scales it by 10^3 to 2200. The W lookahead in the
                        // pattern skips text such as "0.5KW".
                        var power = -m.Groups[4].Length;

                        var originalVal = m.Groups[2].Value.Length == 0 ? 0 : Convert.ToDouble(m.Groups[2].Value);
                        var newVal = originalVal + (Convert.ToDouble(m.Groups[4].Value) * Math.Pow(10, power));
                        return MultiplyResByPower(newVal, m.Groups[5].Value);
                    }),
            new BomValueMatcher(" ([0-9]+) \\s* ([RKM]+)(?!W|ES)",
                    m =>
                    {
                        // Plain integer with letters, e.g. "10K" → 10 * 10^3 = 10000. Four or more
                        // digits are rejected, and letter runs GetResPower doesn't list, such as
                        // "RK", give null.
                        if (m.Groups[1].Length >= 4)
                        {
                            return null;
                        }

                        var originalVal = Convert.ToDouble(m.Groups[1].Value);
                        return MultiplyResByPower(originalVal, m.Groups[2].Value);
                    }),
            new BomValueMatcher("^ ( ([0-9]+) (\\.)? ([0-9]*) )  (\\s|,|$) ",
                    m =>
                    {
                        // Bare number at the start of the trimmed piece, e.g. "47" → 47 ohms. The
                        // invariant culture makes the point the decimal separator.
                        var originalVal = Convert.ToDouble(m.Groups[1].Value.Replace(',', '.'), CultureInfo.InvariantCulture);
                        // Rejected above 10000, with four or more integer digits, or with three or
                        // more decimals.
                        if (originalVal > 10000 || m.Groups[2].Length >= 4 || m.Groups[4].Length >= 3)
                        {
                            return null;
                        }

                        // A whole number of one or two digits followed by a space is rejected, so
                        // "47 5%" gives nothing here, while "47" on its own is accepted.
                        if (m.Groups[4].Length == 0 && m.Groups[2].Length <= 2 && m.Groups[5].Value == " ")
                        {
                            return null;
                        }

                        return Convert.ToDecimal(originalVal);
                    }),
            new BomValueMatcher("\\b ([0-9]+) \\s* ohm",
                    m =>
                    {
                        // Integer followed by "ohm", e.g. "220 ohm" → 220; the word boundary keeps
                        // the number from starting in the middle of a word.
                        var originalVal = Convert.ToDouble(m.Groups[1].Value);
                        return (decimal?)originalVal;
                    }),
            new BomValueMatcher(" (,*|\\.*) ([0-9]*) (\\.|(?<=\\d),)+ ([0-9]+) \\s* ohm",
                    m =>
                    {
                        // Same rejection rules as the decimal matcher with letters: a leading
                        // point, or a leading separator that repeats as the decimal separator.
                        if (m.Groups[1].Value == "." || m.Groups[3].Value == m.Groups[1].Value)
                        {
                            return null;
                        }

                        if (m.Groups[3].Value == ",")
                        {
                            if (m.Groups[2].Length >= 3 || m.Groups[4].Length >= 3)
                            {
                                return null;
                            }
                        }

                        var power = -m.Groups[4].Length;

                        var originalVal = m.Groups[2].Value.Length == 0 ? 0 : Convert.ToDouble(m.Groups[2].Value);

                        // Worked example "4.7ohm": 4 + 7 * 10^-1 = 4.7 ohms, returned unscaled.
                        var newVal = originalVal + (Convert.ToDouble(m.Groups[4].Value) * Math.Pow(10, power));
                        return (decimal?)newVal;
                    }),
        };

        /// <summary>
        /// Capacitor patterns, compiled the same way. Extractors return farads through
        /// MultiplyCapByPower, which scales by the prefix letter.
        /// </summary>
        private static readonly BomValueMatcher[] CapacitorMatchers = new BomValueMatcher[]
        {
            new BomValueMatcher(" ([0-9]*) (\\u03BC|[MNPUµ]) [fF]* ([0-9]+)",
                    m =>
                    {
                        // Prefix letter as decimal point: "4n7" gives 4 + 7 * 0.1 = 4.7, times
                        // 10^-9; an empty integer part, as in "n47", counts as 0.
                        var power = -m.Groups[3].Length;

                        var originalVal = m.Groups[1].Value.Length == 0 ? 0 : Convert.ToDouble(m.Groups[1].Value);
                        var newVal = originalVal + (Convert.ToDouble(m.Groups[3].Value) * Math.Pow(10, power));
                        return MultiplyCapByPower(newVal, m.Groups[2].Value);
                    }),
            new BomValueMatcher(" (\\.|\\s*) ([0-9]*) (\\.|(?<=\\d),)+ ([0-9]+) \\s* (\\u03BC|[MNPUµ]|[fF]) [fF]* ",
                    m =>
                    {
                        // A leading point rejects the match; otherwise "0.1uF" gives 0 + 1 * 0.1 =
                        // 0.1, times 10^-6. The unit group may be F alone, which leaves the value
                        // in farads.
                        if (m.Groups[1].Value == "." || m.Groups[1].Value == m.Groups[3].Value)
                        {
                            return null;
                        }

                        var power = -m.Groups[4].Length;

                        var originalVal = m.Groups[2].Value.Length == 0 ? 0 : Convert.ToDouble(m.Groups[2].Value);
                        var newVal = originalVal + (Convert.ToDouble(m.Groups[4].Value) * Math.Pow(10, power));
                        return MultiplyCapByPower(newVal, m.Groups[5].Value);
                    }),
            new BomValueMatcher(" ([0-9]+)  \\s*  ( (\\u03BC|[MNPUµ])|[fF])  [fF]? ",
                    m =>
                    {
                        // Integer then a prefix or F, e.g. "100nF" → 100 * 10^-9; six or more
                        // digits are rejected. When only F matched, group 3 is empty and
                        // GetCapPower gives power 0.
                        if (m.Groups[1].Length >= 6)
                        {
                            return null;
                        }

                        var originalVal = Convert.ToDouble(m.Groups[1].Value);
                        return MultiplyCapByPower(originalVal, m.Groups[3].Value);
                    }),
            new BomValueMatcher(" (?:^|\\s)  ( ([0-9]+) (\\.)? ([0-9]*) )  (?:$|\\s|,)",
                    m =>
                    {
                        // Bare number between the start or whitespace and the end, whitespace or a
                        // comma, returned unscaled. Four or more integer digits or three or more
                        // decimals reject it.
                        if (m.Groups[2].Length >= 4 || m.Groups[4].Length >= 3)
                        {
                            return null;
                        }

                        return Convert.ToDecimal(m.Groups[1].Value, CultureInfo.InvariantCulture);
                    }),
            new BomValueMatcher(" ([0-9]+) (\\u03BC|[MNPUµ]) ([0-9]+) [fF]*",
                    m =>
                    {
                        // Joins the digits on either side of the prefix letter with a point, so
                        // "4n7" becomes 4.7 times 10^-9. For that text this equals the first
                        // matcher's result, and ParseValue keeps the earlier one on the tie.
                        var originalVal = Convert.ToDouble(string.Format("{0}.{1}", m.Groups[1].Value, m.Groups[3].Value), CultureInfo.InvariantCulture);
                        return MultiplyCapByPower(originalVal, m.Groups[2].Value);
                    }),
        };

        /// <summary>
        /// GetMatchString splits a value string on commas, and spaces and commas are trimmed from
        /// the matched text before it is ranked.
        /// </summary>
        private static readonly char[] m_valueStringSplitChars = new char[] { ',' };
        private static readonly char[] m_trimChars = new char[] { ' ', ',' };

        /// <summary>
        /// Capacitance in farads, set only when the reference matched the capacitor pattern and a
        /// value was found.
        /// </summary>
        public decimal? CapacitanceValue { get; }

        /// <summary>
        /// Resistance in ohms, set only for references that match a resistor or resistor-pack
        /// pattern.
        /// </summary>
        public BomResistanceValue ResistanceValue { get; }

        public string Description => this.GetFieldValue(BomField.Description);

        public string ValueString => this.GetFieldValue(BomField.Value);

        public BomFieldDataCollection BomFieldData { get; }

        /// <summary>
        /// True when either value was extracted; the constructor uses it to decide whether to add a
        /// Value field.
        /// </summary>
        public bool ExtractedValue => this.CapacitanceValue.HasValue || this.ResistanceValue.HasValue;

        /// <summary>
        /// Result of the filters' unfitted test, taken at construction.
        /// </summary>
        public bool NotFitted { get; }

        /// <summary>
        /// The Value text followed by the extracted value in standard form, e.g. "4K7 (4.7 kΩ)" or
        /// "4n7 (4.7 nF)". Capacitance is checked first, and when no value was extracted the text
        /// is returned alone.
        /// </summary>
        public string ValueOutput
        {
            get
            {
                var origValue = this.GetFieldValue(BomField.Value);
                if (this.CapacitanceValue.HasValue)
                {
                    return origValue + " (" + GetStandardForm(this.CapacitanceValue.Value) + "F)";
                }

                if (this.ResistanceValue.HasValue)
                {
                    return string.Format("{0} ({1}{2})", origValue, GetStandardForm(this.ResistanceValue.Value), Omega);
                }

                return origValue;
            }
        }

        /// <summary>
        /// Standard form plus the ohm sign, e.g. 4700 → "4.7 kΩ", or empty when no resistance was
        /// extracted.
        /// </summary>
        public string ResistanceOutput
        {
            get
            {
                if (!this.ResistanceValue.HasValue)
                {
                    return string.Empty;
                }

                return GetStandardForm(this.ResistanceValue.Value) + "Ω";
            }
        }

        /// <summary>
        /// Null filters or field data fall back to the defaults or to an empty sequence. The field
        /// data are kept as given, except that an empty or missing Value field is replaced by the
        /// text matched in the description.
        /// </summary>
        public BomDetails(string reference, IEnumerable<BomFieldData> bomFieldData, BomDeviceFilters bomDeviceFilters = null, bool extractFromDesc = true)
        {
            bomDeviceFilters = bomDeviceFilters ?? DefaultDeviceRegex;
            bomFieldData = bomFieldData ?? Enumerable.Empty<BomFieldData>();

            this.NotFitted = bomDeviceFilters.IsUnfitted(reference, bomFieldData);

            // Value and description are found by data type rather than by name, so a column with
            // another name still feeds extraction.
            var hasValueField = bomFieldData.FirstOrDefault(bfd => bfd.Field.DataType == BomDataType.Value);
            var value = hasValueField.Value ?? string.Empty;
            var desc = bomFieldData.FirstOrDefault(bfd => bfd.Field.DataType == BomDataType.Description).Value ?? string.Empty;

            // The resistor test comes first, so a reference that matches both resistor and
            // capacitor patterns gets only a resistance.
            if (MatchesPattern(reference, bomDeviceFilters.ResistorRefRegex) || MatchesPattern(reference, bomDeviceFilters.ResistorPackRefRegex))
            {
                // value is passed by reference: on success it holds the matched text, e.g. "4K7".
                // After a fallback it holds the description, or the text matched there.
                this.ResistanceValue = (BomResistanceValue)this.ExtractValueFromBomInfo(ref value, desc, ResistorMatchers, ResistorMatchLetters, extractFromDesc);
            }
            else if (MatchesPattern(reference, bomDeviceFilters.CapacitorRefRegex))
            {
                this.CapacitanceValue = this.ExtractValueFromBomInfo(ref value, desc, CapacitorMatchers, CapacitorMatchLetters, extractFromDesc);
            }

            // Worked example: Value "" and description "RES 10K 1%". The value parse returns null
            // at once, the description yields 10000 from "10K", and a Value field holding "10K" is
            // added.
            if (string.IsNullOrEmpty(hasValueField.Value) && this.ExtractedValue)
            {
                var extractedValue = new BomFieldData(BomField.Value, value);
                if (hasValueField.Field != null)
                {
                    // Drops the empty entry found by data type, whose name may differ from
                    // BomField.Value's, before the new entry is appended.
                    bomFieldData = bomFieldData.Except(new[] { hasValueField });
                }

                bomFieldData = bomFieldData.Concat(new[] { extractedValue });
            }

            // The collection keys entries by name, ignoring case, so a later entry with the same
            // name replaces an earlier one.
            this.BomFieldData = new BomFieldDataCollection(bomFieldData);
        }

        public BomDetails(string reference, string description, string value)
            : this(reference, description, value, null)
        {
        }

        /// <summary>
        /// Wraps the two strings as Description and Value fields and always allows the fallback to
        /// the description.
        /// </summary>
        public BomDetails(string reference, string description, string value, BomDeviceFilters bomDeviceFilters = null)
                    : this(
                    reference,
                    new[]
                    {
                        new BomFieldData(BomField.Description, description),
                        new BomFieldData(BomField.Value, value),
                    },
                    bomDeviceFilters,
                    extractFromDesc: true)
        {
        }

        /// <summary>
        /// Same as ResistanceOutput, but reports "Unknown" instead of an empty string.
        /// </summary>
        public string GetResistanceDescription()
        {
            if (!this.ResistanceValue.HasValue)
            {
                return "Unknown";
            }

            return this.ResistanceOutput;
        }

        /// <summary>
        /// Looks the name up in BomFieldData, ignoring case; a null Value becomes an empty string.
        /// </summary>
        public string GetFieldValue(string fieldName) => this.BomFieldData[fieldName].Value ?? string.Empty;

        public string GetFieldValue(BomField field) => this.BomFieldData[field.Name].Value ?? string.Empty;

        /// <summary>
        /// Re-parses the stored Value text as a resistance whatever the reference, falling back to
        /// the description, and returns -1 when nothing matches. The matched text written to the
        /// local copy is discarded.
        /// </summary>
        public decimal ParseValueAsResistance()
        {
            var str = this.ValueString;
            return this.ExtractValueFromBomInfo(ref str, this.Description, ResistorMatchers, ResistorMatchLetters, true) ?? -1;
        }

        /// <summary>
        /// Capacitor counterpart of ParseValueAsResistance, in farads, with -1 when nothing
        /// matches.
        /// </summary>
        public decimal ParseValueAsCapacitance()
        {
            var str = this.ValueString;
            return this.ExtractValueFromBomInfo(ref str, this.Description, CapacitorMatchers, CapacitorMatchLetters, true) ?? -1;
        }

        /// <summary>
        /// Scales a mantissa by the power that GetResPower gives for the letters, and returns null
        /// for letter runs it doesn't know. new decimal(double) keeps at most 15 significant
        /// digits, which drops floating-point noise left by Math.Pow.
        /// </summary>
        private static decimal? MultiplyResByPower(double originalVal, string powerString)
        {
            if (GetResPower(powerString, out var resPower))
            {
                originalVal *= Math.Pow(10, resPower);
                return new decimal(originalVal);
            }

            return null;
        }

        /// <summary>
        /// The switch is case-sensitive even though the matchers ignore case: "m" is milli and "M"
        /// is mega. An empty string or R means ohms, and the KR and MK combinations take the power
        /// of their first letter.
        /// </summary>
        private static bool GetResPower(string str, out int resPower)
        {
            switch (str)
            {
                case "":
                    resPower = 0;
                    return true;
                case "m":
                    resPower = -3;
                    return true;
                case "R":
                case "r":
                    resPower = 0;
                    return true;
                case "K":
                case "k":
                    resPower = 3;
                    return true;
                case "KR":
                case "kr":
                case "kR":
                case "Kr":
                    resPower = 3;
                    return true;
                case "M":
                    resPower = 6;
                    return true;
                case "MK":
                case "Mk":
                    resPower = 6;
                    return true;
                default:
                    resPower = 0;
                    return false;
            }
        }

        /// <summary>
        /// Same scaling for capacitors, using the powers from GetCapPower.
        /// </summary>
        private static decimal? MultiplyCapByPower(double originalVal, string powerString)
        {
            if (GetCapPower(powerString, out var capPower))
            {
                originalVal *= Math.Pow(10, capPower);
                return new decimal(originalVal);
            }

            return null;
        }

        /// <summary>
        /// char.Parse needs exactly one character, and each capacitor extractor passes a one-letter
        /// capture or an empty one; empty means farads. Here M and m both mean milli.
        /// </summary>
        private static bool GetCapPower(string str, out int capPower)
        {
            if (str.Length == 0)
            {
                capPower = 0;
                return true;
            }

            switch (char.Parse(str))
            {
                case 'P':
                case 'p':
                    capPower = -12;
                    return true;
                case 'N':
                case 'n':
                    capPower = -9;
                    return true;
                case MuLatin:
                case MuUnicode:
                    capPower = -6;
                    return true;
                case 'U':
                case 'u':
                    capPower = -6;
                    return true;
                case 'M':
                case 'm':
                    capPower = -3;
                    return true;
                case 'F':
                case 'f':
                    capPower = 0;
                    return true;
                default:
                    capPower = 0;
                    return false;
            }
        }

        /// <summary>
        /// Splits on commas only when some comma isn't between two digits. "10K, 1%" has one comma
        /// and no decimal comma, so it becomes "10K" and " 1%", while "4,7K" stays whole. Empty
        /// pieces are dropped.
        /// </summary>
        private static IEnumerable<string> GetMatchString(string valueStr)
        {
            var commaCount = valueStr.Count(c => c == ',');
            var decimalCommaCount = Regex.Matches(valueStr, @"\d,\d").Count;
            if (commaCount != decimalCommaCount)
            {
                return valueStr.Split(m_valueStringSplitChars, StringSplitOptions.RemoveEmptyEntries);
            }

            return new[] { valueStr };
        }

        /// <summary>
        /// Ranks every successful match of every matcher on every piece. A candidate wins if it has
        /// more favoured letters than the best so far, or the same count and longer trimmed text;
        /// on a full tie the earlier one stays. For "4K7", the match "4K7" (4700) beats "4K" (4000)
        /// on length.
        /// </summary>
        private static decimal? ParseValue(ref string valueString, BomValueMatcher[] matchers, string favouredLetterRegex = "[A-Za-z]")
        {
            // Empty text returns null without touching valueString, so the caller can fall back to
            // the description.
            if (valueString.Length == 0)
            {
                return null;
            }

            int matchLen = 0;
            decimal? value = null;
            int prefLetterCount = 0;
            string matchValue = "";

            var strings = GetMatchString(valueString);

            foreach (string str in strings)
            {
                foreach (var valueMatcher in matchers)
                {
                    var matches = valueMatcher.Match(str.Trim()).AllMatches();
                    foreach (var match in matches)
                    {
                        var newValue = valueMatcher.ExtractValue(match);
                        if (newValue.HasValue)
                        {
                            var newMatchVal = match.Groups[0].Value.Trim(m_trimChars);
                            var favouredLetters =
                                Regex.Matches(newMatchVal, favouredLetterRegex);

                            bool newHasMoreFavLetters = favouredLetters.Count > prefLetterCount;

                            bool newHasSameLettersButLonger = favouredLetters.Count == prefLetterCount && newMatchVal.Length > matchLen;

                            bool isNewMatch = newHasMoreFavLetters || newHasSameLettersButLonger;

                            if (isNewMatch)
                            {
                                matchLen = newMatchVal.Length;
                                prefLetterCount = favouredLetters.Count;
                                value = newValue;
                                matchValue = newMatchVal;
                            }
                        }
                    }
                }
            }

            // The input is replaced with the winning text only on success; on failure the caller's
            // string is left as it was.
            if (value.HasValue)
            {
                valueString = matchValue;
            }

            return value;
        }

        /// <summary>
        /// Scales in steps of 1000 and appends an SI prefix, always ending with a space or a prefix
        /// so a unit can follow: 2200000 → "2.2 M", 0.0000001 → "100 n", 47 → "47 ", 0 → "0 ".
        /// Negative values throw.
        /// </summary>
        public static string GetStandardForm(decimal value)
        {
            if (value < decimal.Zero)
            {
                throw new ArgumentOutOfRangeException("dec", "Negative value");
            }

            if (value == decimal.Zero)
            {
                return "0 ";
            }

            string power = string.Empty;
            if (value > decimal.One)
            {
                // Stops dividing once the value is under 1000, and there is no prefix above mega,
                // so 5000000000 prints as "5000 M".
                foreach (var p in "kM")
                {
                    if (value < 1000)
                    {
                        break;
                    }

                    value /= 1000;
                    power = p.ToString();
                }
            }
            else if (value < decimal.One)
            {
                var powerchars = string.Format("m{0}np", MuUnicode);

                // Multiplies only while the value is still under 1, at most four times. Below pico
                // the number stays under 1, and "0.##" can round it to "0 p".
                foreach (var p in powerchars)
                {
                    if (value < decimal.One)
                    {
                        value *= 1000;
                        power = p.ToString();
                    }
                }
            }

            if (power.Length > 0)
            {
                return string.Format("{0:0.##} {1}", value, power);
            }
            else
            {
                return string.Format("{0:0.##} ", value);
            }
        }

        /// <summary>
        /// Tries the value text first, then the description when that is allowed and differs from
        /// the value text. A failed first parse leaves valueString unchanged, so the comparison is
        /// with the original value. The fallback leaves valueString set to the description even
        /// when nothing is found there.
        /// </summary>
        private decimal? ExtractValueFromBomInfo(ref string valueString, string description, BomValueMatcher[] matchers, string preferredLetters, bool extractFromDesc)
        {
            var val = ParseValue(ref valueString, matchers, preferredLetters);
            if (val.HasValue == false && extractFromDesc && valueString != description)
            {
                valueString = description;
                val = ParseValue(ref valueString, matchers, preferredLetters);
            }

            return val;
        }

        /// <summary>
        /// Ignores case and the whitespace in the pattern, so "r12" matches "^R[0-9]+".
        /// </summary>
        internal static bool MatchesPattern(string value, string pattern) => Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Pairs a compiled pattern with an extractor that turns a match into a value, or into null
        /// to reject it; ToString gives the pattern.
        /// </summary>
        private class BomValueMatcher
        {
            private readonly Regex m_regex;
            private readonly Func<Match, decimal?> m_extractValue;

            public BomValueMatcher(string regex, Func<Match, decimal?> extractValue)
            {
                this.m_regex = new Regex(regex, RegexOptions.IgnoreCase | RegexOptions.IgnorePatternWhitespace);
                this.m_extractValue = extractValue;
            }

            public Match Match(string str) => this.m_regex.Match(str);

            public decimal? ExtractValue(Match match) => this.m_extractValue(match);

            public override string ToString()
            {
                return this.m_regex.ToString();
            }
        }
    }
}
