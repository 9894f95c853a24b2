/*
 * Builds an RTF document piece by piece. Setting the current font, colours or character format
 * appends control words to the content buffer only when the value changes, so each change applies
 * to text appended after it. Fonts and colours get numeric indexes on first use; GetRtfString
 * writes the font and colour tables from them, wraps the content in a header and closing brace,
 * and can be called again as content grows.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MELMELIA.Collections;

namespace MELMELIA.Common
{
    public class RtfTextBuilder
    {
        public Font CurrentFont
        {
            get => m_font;

            set
            {
                if (value != m_font)
                {
                    m_font = value;
                    // Size is written in half-points, e.g. 10.5 pt gives \fs21.
                    m_rtfContent.Append($@"\f{GetFontNameIndex(m_font.Name)}\fs{(int)(m_font.SizeInPoints * 2)}\lang9 ");
                }
            }
        }

        public Color CurrentTextColour
        {
            get => m_textColour;

            set
            {
                if (value != m_textColour)
                {
                    m_textColour = value;
                    // Color.Empty maps to index 0, the empty first slot of the colour table, which
                    // stands for the automatic colour.
                    m_rtfContent.Append($@"\cf{GetColourIndex(m_textColour)} ");
                }
            }
        }

        public Color CurrentHighlightColour
        {
            get { return m_highlightColour; }
            set
            {
                if (value != m_highlightColour)
                {
                    m_highlightColour = value;
                    m_rtfContent.Append($@"\highlight{GetColourIndex(m_highlightColour)} ");
                }
            }
        }

        public Color CurrentUnderlineColour
        {
            get { return m_underlineColour; }
            set
            {
                if (value != m_underlineColour)
                {
                    m_underlineColour = value;
                    if (value == Color.Empty)
                    {
                        ClearCurrentCharFormatFlags(RtfCharFormat.Underline);
                    }
                    else
                    {
                        SetCurrentCharFormatFlags(RtfCharFormat.Underline);
                        m_rtfContent.Append($@"\ulc{GetColourIndex(m_underlineColour)} ");
                    }
                }
            }
        }

        public RtfCharFormat CurrentCharFormat
        {
            get => m_charFormat;

            set
            {
                RtfCharFormat newFormat = value;
                // GetValues includes Normal (0), but HasFlag(0) is true for any value, so both
                // tests fail for it and m_formatCodes, which has no Normal key, is never looked up
                // with it.
                foreach (RtfCharFormat format in System.Enum.GetValues(typeof(RtfCharFormat)))
                {
                    // Only bits that differ between old and new format emit codes; going from Bold
                    // to Bold|Italic appends just \i.
                    if (newFormat.HasFlag(format) && !m_charFormat.HasFlag(format))
                    {
                        m_rtfContent.Append(m_formatCodes[format].onCode);
                    }

                    if (!newFormat.HasFlag(format) && m_charFormat.HasFlag(format))
                    {
                        m_rtfContent.Append(m_formatCodes[format].offCode);
                    }
                }
                m_charFormat = newFormat;
            }
        }

        public RtfText Rtf => GetRtfString();

        public RtfTextBuilder(Font initialFont, Color initialColour, RtfCharFormat initialCharFormat = RtfCharFormat.Normal)
        {
            // The font is set first so it is registered as font 0, the \deff0 default. The text
            // colour starts as Color.Empty, so passing Color.Empty here appends nothing.
            this.CurrentFont = initialFont;
            this.CurrentTextColour = initialColour;
            m_languageCodeId = System.Globalization.CultureInfo.CurrentCulture.TextInfo.LCID;
            m_ansiCodePage = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage;
            m_encodingUnicode = Encoding.Unicode;
            m_encodingAnsi = Encoding.GetEncoding(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
            // m_charFormat starts as Normal, so only the flags asked for are emitted.
            this.CurrentCharFormat = initialCharFormat;
        }

        public RtfTextBuilder(Font initialFont, RtfCharFormat initialCharFormat = RtfCharFormat.Normal)
            : this(initialFont, SystemColors.ControlText, initialCharFormat)
        {
        }

        public void AppendText(string text)
        {
            Guard.AgainstNull(text, "text");

            // Backslashes and braces are escaped before line breaks become \par, so the backslash
            // of \par is not itself escaped.
            string rtfSafeText = Regex.Replace(text, @"([\\{}])", @"\$1");
            string escapedText = ConvertEmbeddedLineBreaksToRawRtf(rtfSafeText);
            foreach ((int utf32Code, string byteArray) in EnumCharsAsUnicodeAndAnsi(escapedText))
            {
                if (utf32Code > 127)
                {
                    if (byteArray.Length != m_ansiEquivalentByteCount)
                    {
                        m_ansiEquivalentByteCount = byteArray.Length;
                        m_rtfContent.Append($@"\uc{m_ansiEquivalentByteCount} ");
                    }
                    if (utf32Code > 0xFFFF)
                    {
                        string surrogates = char.ConvertFromUtf32(utf32Code);
                        m_rtfContent.Append($@"\u{(short)surrogates[0]} {byteArray}\u{(short)surrogates[1]} ");
                    }
                    else
                    {
                        m_rtfContent.Append($@"\u{utf32Code} ");
                    }
                }
                m_rtfContent.Append($"{byteArray}");
            }
        }

        public void AppendLineBreaks(int count)
        {
            Guard.AgainstNegativeOrZero(count, "count");
            m_rtfContent.Append(string.Concat(Enumerable.Repeat(@"\par ", count)));
        }

        public void SetCurrentCharFormatFlags(RtfCharFormat formatFlags)
        {
            this.CurrentCharFormat = this.CurrentCharFormat | formatFlags;
        }

        public void ClearCurrentCharFormatFlags(RtfCharFormat formatFlags)
        {
            this.CurrentCharFormat = this.CurrentCharFormat & ~formatFlags;
        }

        private RtfText GetRtfString()
        {
            // The tables are built here, so they list every font and colour registered so far;
            // m_rtfContent is never cleared, so later calls repeat earlier content.
            StringBuilder rtf = new StringBuilder();

            AppendRtfLeader(rtf);
            rtf.Append(m_rtfContent.ToString());
            AppendRtfTrailer(rtf);

            return new RtfText(rtf.ToString());
        }

        private IEnumerable<(int utf32Code, string byteArray)> EnumCharsAsUnicodeAndAnsi(string utf16String)
        {
            // UTF-16 uses two bytes per code unit, so code unit i starts at byte i*2, and a
            // surrogate pair covers 4 bytes.
            byte[] stringAsBytes = Encoding.Unicode.GetBytes(utf16String);
            int utf16Index = 0;

            while (utf16Index < utf16String.Length)
            {
                bool isHighSurrogate = char.IsHighSurrogate(utf16String, utf16Index);
                // ConvertToUtf32 throws ArgumentException on an unpaired surrogate.
                int utf32Code = char.ConvertToUtf32(utf16String, utf16Index);
                byte[] ansiBytesForRun = Encoding.Convert(m_encodingUnicode, m_encodingAnsi, stringAsBytes, utf16Index * 2, isHighSurrogate ? 4 : 2);
                yield return (utf32Code, m_encodingAnsi.GetString(ansiBytesForRun));

                utf16Index++;
                if (isHighSurrogate)
                {
                    utf16Index++;
                }
            }
        }

        private void AppendRtfLeader(StringBuilder rtf)
        {
            rtf.Append($@"{{\rtf1\ansi\ansicpg{m_ansiCodePage}");
            rtf.Append($@"\deff0\nouicompat\deflang{m_languageCodeId}");
            AppendFontTable(rtf);
            AppendColourTable(rtf);
            rtf.Append(@"{\*\generator MELMELIA}");
        }

        private void AppendFontTable(StringBuilder rtf)
        {
            rtf.Append(@"{\fonttbl{");
            foreach (KeyValuePair<string, int> font in m_fontNames)
            {
                // Each entry carries its own \fN index, so the order of entries does not decide
                // the numbering.
                rtf.Append($@"\f{font.Value}\fnil\fcharset0 {font.Key};");
            }
            rtf.Append(@"}}");
        }

        private void AppendColourTable(StringBuilder rtf)
        {
            // No-colour/black are required first.
            rtf.Append(@"{\colortbl;");

            // A colour's index is its position in this table, with the bare ";" written above as
            // slot 0; Skip(1) leaves out Color.Empty, which owns that slot, so ControlText follows
            // as entry 1.
            foreach (KeyValuePair<Color, int> colour in m_colours.Skip(1))
            {
                rtf.Append($@"\red{colour.Key.R}\green{colour.Key.G}\blue{colour.Key.B};");
            }
            rtf.Append(@"}");
        }

        private void AppendRtfTrailer(StringBuilder rtf)
        {
            rtf.Append(@"}");
        }

        private string ConvertEmbeddedLineBreaksToRawRtf(string text)
        {
            // Both \r\n and a lone \n become \par; a lone \r is kept.
            return Regex.Replace(text, @"\r?\n", @"\par ");
        }

        private int GetFontNameIndex(string fontNameToAdd)
        {
            return GetDictionaryIndex(m_fontNames, fontNameToAdd);
        }

        private int GetColourIndex(Color colourToAdd)
        {
            return GetDictionaryIndex(m_colours, colourToAdd);
        }

        private int GetDictionaryIndex<DictionaryKeyType>(Dictionary<DictionaryKeyType, int> dictionary, DictionaryKeyType keyToAdd)
        {
            // The factory returns dictionary.Count, so a new key gets the next index: the first
            // colour added after the two preset ones gets 2.
            return dictionary.GetOrAdd(keyToAdd, keyType => dictionary.Count);
        }

        /// <summary>
        /// Each code ends in a space so the following text is not read as part of the control word.
        /// </summary>
        private static readonly Dictionary<RtfCharFormat, (string onCode, string offCode)> m_formatCodes = new Dictionary<RtfCharFormat, (string onCode, string offCode)>()
        {
            { RtfCharFormat.Bold,          (onCode: @"\b ",    offCode: @"\b0 ") },
            { RtfCharFormat.Italic,        (onCode: @"\i ",    offCode: @"\i0 ") },
            { RtfCharFormat.Shadow,        (onCode: @"\shad ", offCode: @"\shad0 ") },
            { RtfCharFormat.SmallCaps,     (onCode: @"\scaps ", offCode: @"\scaps0 ") },
            { RtfCharFormat.Strikethrough, (onCode: @"\strike ", offCode: @"\strike0 ") },
            { RtfCharFormat.Subscript,     (onCode: @"\sub ",   offCode: @"\nosupersub ") },
            { RtfCharFormat.Superscript,   (onCode: @"\super ", offCode: @"\nosupersub ") },
            { RtfCharFormat.Underline,     (onCode: @"\ul ",    offCode: @"\ul0 ") },
        };

        private readonly StringBuilder m_rtfContent = new StringBuilder();
        private readonly int m_languageCodeId;
        private readonly int m_ansiCodePage;
        private int m_ansiEquivalentByteCount = 1;
        private readonly Encoding m_encodingUnicode;
        private readonly Encoding m_encodingAnsi;
        private readonly Dictionary<string, int> m_fontNames = new Dictionary<string, int>();
        /// <summary>
        /// Index 0 is reserved for Color.Empty and index 1 for ControlText, the colour the shorter
        /// constructor uses.
        /// </summary>
        private readonly Dictionary<Color, int> m_colours = new Dictionary<Color, int>()
        {
            { Color.Empty, 0 },
            { Color.FromKnownColor(KnownColor.ControlText), 1 }
        };

        private RtfCharFormat m_charFormat;
        private Font m_font;
        private Color m_textColour = Color.Empty;
        private Color m_highlightColour = Color.Empty;
        private Color m_underlineColour = Color.Empty;
    }
}
