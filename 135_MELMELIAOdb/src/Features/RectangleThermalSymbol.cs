/*
 * Holds the parameters of a rectangular thermal symbol and writes them back as its symbol name: a
 * prefix chosen by Type, followed by the six numbers joined with 'x' in invariant culture.
 */
using System;
using System.Drawing;

namespace MELMELIA.Odb.Features
{
    public class RectangleThermalSymbol : ISymbol
    {
        public enum SymbolType : byte { Normal, OpenCorners }

        public SymbolType Type { get; }
        public SizeF Size { get; }
        public float GapAngle { get; }
        public UInt16 SpokeCount { get; }
        public float SpokeGap { get; }
        public float LineWidth { get; }

        /// <summary>
        /// The last argument, airGap, is stored as LineWidth and becomes the final number of the
        /// name.
        /// </summary>
        public RectangleThermalSymbol(SymbolType type, SizeF size, float gapAngle, UInt16 spokeCount, float spokeGap, float airGap)
        {
            Type = type;
            Size = size;
            GapAngle = gapAngle;
            SpokeCount = spokeCount;
            SpokeGap = spokeGap;
            LineWidth = airGap;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"{SymbolName}{Size.Width}x{Size.Height}x{GapAngle}x{SpokeCount}x{SpokeGap}x{LineWidth}");

        /// <summary>
        /// An out-of-range Type value, which a byte cast can produce, falls back to "rc_th?".
        /// </summary>
        private string SymbolName
            => Type == SymbolType.Normal ? "rc_ths" :
                Type == SymbolType.OpenCorners ? "rc_tho" : "rc_th?";
    }
}
