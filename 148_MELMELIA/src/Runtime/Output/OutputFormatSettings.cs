/*
 * Describes text formatting (font name, size, colour and bold) as a protobuf-serialisable value
 * with value equality. ParseString turns a comma-separated key=value string into settings,
 * checking colour and size, and uses the shared cache so a repeated string returns the same
 * instance. Settings can be written back as a format string, or rendered as inline CSS or an HTML
 * span.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ProtoBuf;
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.Runtime.Output
{
    [ProtoContract]
    public class OutputFormatSettings : IEquatable<OutputFormatSettings>
    {
        /// <summary>
        /// One cache is shared by every ParseString call, so the instances it returns are shared
        /// too.
        /// </summary>
        public static OutputFormatCache Cache { get; } = new OutputFormatCache();

        [ProtoMember(1)]
        public String FontName { get; private set; }

        [ProtoMember(2)]
        public String FontSize { get; private set; }

        [ProtoMember(3)]
        public String TextColour { get; private set; }

        [ProtoMember(4)]
        public bool Bold { get; private set; }

        public static OutputFormatSettings ParseString(String formatString)
        {
            // Null, empty or whitespace-only input means no formatting and gives null, not Empty.
            if (formatString == null || formatString.Trim().Length == 0)
            {
                return null;
            }

            // The key is the exact string, so "bold=true" and "bold = true" are cached separately.
            OutputFormatSettings cached = Cache.Get(formatString);
            if (cached != null)
            {
                return cached;
            }

            // Each part must be a single key=value pair, e.g. "font=Arial, size=10 pt, colour=red"
            // gives three parts.
            String[] parts = formatString.Split(new []{ ',' });

            OutputFormatSettings settings = new OutputFormatSettings();
            // The lazy first group stops at the first '=', so the key is what comes before it and
            // the value what comes after.
            Regex keyAndValue = new Regex(@"(.+?)\s*=\s*(.+?)$");

            foreach (String part in parts)
            {
                Match match = keyAndValue.Match(part.Trim());
                if (match.Success)
                {
                    String type = match.Groups[1].Value.Trim();
                    // The value is escaped with EscapeText before it is checked and stored.
                    String value = match.Groups[2].Value.Trim().EscapeText();

                    if (String.Equals(type, "colour", StringComparison.OrdinalIgnoreCase) ||
                        String.Equals(type, "color", StringComparison.OrdinalIgnoreCase))
                    {
                        // Accepts a name made only of letters, or exactly six hex digits after
                        // '#', such as #ff8000; a short form like #f80 is rejected.
                        if (!Regex.IsMatch(value, "^[a-zA-Z]+$") && !Regex.IsMatch(value, "^#[a-fA-F0-9]{6}$"))
                        {
                            throw new ParseException(String.Format("Error parsing font colour: \"{0}\"", value));
                        }
                        settings.TextColour = value;
                    }
                    else if (String.Equals(type, "font", StringComparison.OrdinalIgnoreCase))
                    {
                        settings.FontName = value;
                    }
                    else if (String.Equals(type, "bold", StringComparison.OrdinalIgnoreCase))
                    {
                        // Only the exact lowercase "true" sets bold; "True" or any other value
                        // leaves it false.
                        settings.Bold = value.Equals("true");
                    }
                    else if (String.Equals(type, "size", StringComparison.OrdinalIgnoreCase))
                    {
                        // Digits and dots followed by %, pt or px, with optional spaces before the
                        // unit.
                        if(!Regex.IsMatch(value, "^[0-9.]+\\s*(%|pt|px)$"))
                        {
                            throw new ParseException(String.Format("Error parsing font size: \"{0}\"", value));
                        }
                        // Whitespace is removed, so "10 pt" is stored as "10pt".
                        settings.FontSize = Regex.Replace(value, @"\s+", "");
                    }
                    else
                    {
                        // An unknown key throws, so one bad part rejects the whole string.
                        throw new ParseException(String.Format("Unrecognised format type: \"{0}\"", type));
                    }
                }
                else
                {
                    // A part with no '=' or with nothing on one side of it throws, including the
                    // empty part left by a trailing comma.
                    throw new ParseException(String.Format("Unrecognised format specification: \"{0}\"", part));
                }
            }

            // Only strings that parse fully are cached; a throw above leaves the cache unchanged.
            Cache.Add(formatString, settings);

            return settings;
        }

        public static OutputFormatSettings GetColour(System.Drawing.Color colour)
        {
            // Alpha is ignored, e.g. R=255, G=128, B=0 gives "#ff8000".
            return new OutputFormatSettings { TextColour = String.Format("#{0:x2}{1:x2}{2:x2}", colour.R, colour.G, colour.B) };
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as OutputFormatSettings);
        }

        /// <summary>
        /// String properties compare ordinally, so font names differing only in case are unequal.
        /// </summary>
        public virtual bool Equals(OutputFormatSettings other)
        {
            if (other == null)
            {
                return false;
            }

            if (FontName != other.FontName)
            {
                return false;
            }

            if (FontSize != other.FontSize)
            {
                return false;
            }

            if (TextColour != other.TextColour)
            {
                return false;
            }

            if (Bold != other.Bold)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Two nulls are equal, and exactly one null is unequal.
        /// </summary>
        public static bool Equals(OutputFormatSettings x, OutputFormatSettings y)
        {
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            return x.Equals(y);
        }

        /// <summary>
        /// Hashes the same four properties that Equals compares, so equal settings hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(FontName);
            hashCode.Add(FontSize);
            hashCode.Add(TextColour);
            hashCode.Add(Bold);

            return hashCode.ToHashCode();
        }

        /// <summary>
        /// Writes only the properties that are set, in the order font, size, colour, bold, e.g.
        /// "colour=red, bold=true".
        /// </summary>
        public override String ToString()
        {
            StringBuilder builder = new StringBuilder();

            if (FontName != null)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.AppendFormat("font={0}", FontName);
            }

            if (FontSize != null)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.AppendFormat("size={0}", FontSize);
            }

            if (TextColour != null)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.AppendFormat("colour={0}", TextColour);
            }

            if (Bold)
            {
                if (builder.Length > 0)
                {
                    builder.Append(", ");
                }
                builder.AppendFormat("bold=true");
            }

            return builder.ToString();
        }

        /// <summary>
        /// Emits a declaration for each set property, e.g. size 10pt and bold give
        /// "font-size:10pt;font-weight: bold;". With nothing set it returns an empty string.
        /// </summary>
        public String CreateHtmlStyle()
        {
            var style = new StringBuilder();
            if (!String.IsNullOrEmpty(FontName))
            {
                style.Append("font-family:").Append(FontName).Append(";");
            }

            if (!String.IsNullOrEmpty(FontSize))
            {
                style.Append("font-size:").Append(FontSize).Append(";");
            }

            if (!String.IsNullOrEmpty(TextColour))
            {
                style.Append("color:").Append(TextColour).Append(";");
            }

            if (Bold)
            {
                style.Append("font-weight: bold;");
            }

            return style.ToString();
        }

        public String CreateSpan(String text)
        {
            String style = CreateHtmlStyle();
            String styleSpec = style.Length == 0 ? "" : String.Format(" style=\"{0}\"", style);
            // Only the text is escaped here; style values are inserted as stored, and an empty
            // style leaves out the style attribute.
            return String.Format("<span{0}>{1}</span>", styleSpec, text.EscapeText());
        }

        /// <summary>
        /// Settings with no property set; its CreateHtmlStyle returns an empty string.
        /// </summary>
        public static OutputFormatSettings Empty = new OutputFormatSettings();
    }
}
