/*
 * Converts between the application's FontStyle (family name, size and decoration flags) and
 * System.Drawing.Font, and formats a FontStyle as readable text. Underline, strikeout, bold and
 * italic each map one-to-one between the two flag sets, and any other bits are dropped.
 */
namespace Melnotro.Designer.SystemDesign.UI.Graphics.Font
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using Font = System.Drawing.Font;

    public static class FontStyleExtension
    {
        /// <summary>
        /// Builds a GDI+ font whose style starts as Regular and gains one flag for each set
        /// decoration.
        /// </summary>
        public static Font ToFont(FontStyle fontStyle)
        {
            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;

            if ((fontStyle.Decorations & FontDecorationFlags.Underline) != 0)
            {
                style |= System.Drawing.FontStyle.Underline;
            }

            if ((fontStyle.Decorations & FontDecorationFlags.StrikeOut) != 0)
            {
                style |= System.Drawing.FontStyle.Strikeout;
            }

            if ((fontStyle.Decorations & FontDecorationFlags.Bold) != 0)
            {
                style |= System.Drawing.FontStyle.Bold;
            }

            if ((fontStyle.Decorations & FontDecorationFlags.Italic) != 0)
            {
                style |= System.Drawing.FontStyle.Italic;
            }

            // Size is narrowed to float, the type the Font constructor takes.
            return new Font(fontStyle.FamilyName, (float)fontStyle.Size, style);
        }

        /// <summary>
        /// Reads the font's style flags back into decorations, with None when no flag is set.
        /// </summary>
        public static FontStyle FromFont(Font font)
        {
            var decorations = FontDecorationFlags.None;

            if ((font.Style & System.Drawing.FontStyle.Underline) != 0)
            {
                decorations |= FontDecorationFlags.Underline;
            }

            if ((font.Style & System.Drawing.FontStyle.Strikeout) != 0)
            {
                decorations |= FontDecorationFlags.StrikeOut;
            }

            if ((font.Style & System.Drawing.FontStyle.Bold) != 0)
            {
                decorations |= FontDecorationFlags.Bold;
            }

            if ((font.Style & System.Drawing.FontStyle.Italic) != 0)
            {
                decorations |= FontDecorationFlags.Italic;
            }

            // Size is rounded to whole points with the default banker's rounding: 10.5 becomes 10
            // and 11.5 becomes 12, so a round trip can change the size.
            return new FontStyle
            {
                FamilyName = font.FontFamily.Name,
                Size = Math.Round(font.Size, 0),
                Decorations = decorations
            };
        }

        /// <summary>
        /// Produces text such as "Arial, 10pt, Style = Bold, Italic". Styles always appear in the
        /// order Underline, Strikeout, Bold, Italic.
        /// </summary>
        public static string FontStyleToString(FontStyle fontStyle)
        {
            // The size is formatted with the current culture, so fractional sizes may use a comma
            // separator.
            var result = $"{fontStyle.FamilyName}, {fontStyle.Size}pt";
            var stylesList = new List<string>();
            if ((fontStyle.Decorations & FontDecorationFlags.Underline) != 0)
            {
                stylesList.Add("Underline");
            }

            if ((fontStyle.Decorations & FontDecorationFlags.StrikeOut) != 0)
            {
                stylesList.Add("Strikeout");
            }

            if ((fontStyle.Decorations & FontDecorationFlags.Bold) != 0)
            {
                stylesList.Add("Bold");
            }

            if ((fontStyle.Decorations & FontDecorationFlags.Italic) != 0)
            {
                stylesList.Add("Italic");
            }

            // With no decorations, the Style part is left out entirely, giving for example "Arial,
            // 10pt".
            if (stylesList.Count > 0)
            {
                var textStyles = string.Join(", ", stylesList);
                result = $"{result}, Style = {textStyles}"; 
            }

            return result;
        }
    }
}
