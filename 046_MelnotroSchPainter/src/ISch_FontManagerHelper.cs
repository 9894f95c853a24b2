/*
 * Turns a font id from the schematic font manager into a GDI+ Font sized in pixels and scaled by
 * zoom.
 */
using Rt_Schematic;
using System.Drawing;
using System.Drawing.Text;

namespace Melnotro.Sch.Painter
{
    public static class ISch_FontManagerHelper
    {
        public static Font GetFontById(this ISch_FontManager fontManager, int fontId, double zoomFactor)
        {
            int fontSize = 0;
            int orientation = 0;
            bool underline = false;
            bool italic = false;
            bool bold = false;
            bool strikeOut = false;
            string name = "";
            fontManager.GetFontSpec(fontId, ref fontSize, ref orientation, ref underline, ref italic, ref bold, ref strikeOut, ref name);

            FontStyle style = FontStyle.Regular;
            if (underline)
            {
                style |= FontStyle.Underline;
            }
            if (italic)
            {
                style |= FontStyle.Italic;
            }
            if (bold)
            {
                style |= FontStyle.Bold;
            }
            if (strikeOut)
            {
                style |= FontStyle.Strikeout;
            }

            // Throws ArgumentException when name is not an installed font family.
            FontFamily fontFamily = new FontFamily(name);
            // This is the ratio of em height to ascent plus descent. For example, em 2048, ascent
            // 1825 and descent 443 give about 0.903.
            var fontYScaleFunc = (float)fontFamily.GetEmHeight(style) / (fontFamily.GetCellAscent(style) + fontFamily.GetCellDescent(style));

            // Example: font size 10 at zoom 0.00064 gives 640 before the ratio is applied.
            return new Font(name, fontSize * 100000 * (float)zoomFactor * fontYScaleFunc, style, GraphicsUnit.Pixel);            
        }
    }
}
