/*
 * Maps each sheet style value to a short display label, such as A4, Letter or Orcad C.
 */
using Rt_Schematic;

namespace Melnotro.Sch.Painter
{
    public static class TSheetStyleHelper
    {
        public static string GetDescription(this Rt_Schematic.TSheetStyle style)
        {
            // Eighteen styles are listed. The OrCad styles are spelled Orcad, with a space before
            // the size letter.
            switch (style)
            {
                case TSheetStyle.ssA:
                    return "A";
                case TSheetStyle.ssA0:
                    return "A0";
                case TSheetStyle.ssA1:
                    return "A1";
                case TSheetStyle.ssA2:
                    return "A2";
                case TSheetStyle.ssA3:
                    return "A3";
                case TSheetStyle.ssA4:
                    return "A4";
                case TSheetStyle.ssB:
                    return "B";
                case TSheetStyle.ssC:
                    return "C";
                case TSheetStyle.ssD:
                    return "D";
                case TSheetStyle.ssE:
                    return "E";
                case TSheetStyle.ssLegal:
                    return "Legal";
                case TSheetStyle.ssLetter:
                    return "Letter";
                case TSheetStyle.ssOrCadA:
                    return "Orcad A";
                case TSheetStyle.ssOrCadB:
                    return "Orcad B";
                case TSheetStyle.ssOrCadC:
                    return "Orcad C";
                case TSheetStyle.ssOrCadD:
                    return "Orcad D";
                case TSheetStyle.ssOrCadE:
                    return "Orcad E";
                case TSheetStyle.ssTabloid:
                    return "Tabloid";
            }
            // Any style not listed above yields an empty string rather than an exception, so
            // callers cannot tell an unknown style from a blank label.
            return "";
        }
    }
}
