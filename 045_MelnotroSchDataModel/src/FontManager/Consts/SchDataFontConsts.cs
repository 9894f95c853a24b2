/*
 * Names the font values used when none is known: -1 marks an unknown id, size, rotation or screen
 * size, and a default font name is paired with size 10.
 */
namespace Melnotro.Sch.DataModel.FontManager.Consts
{
    public static class SchDataFontConsts
    {
        public const int CUnknownFontId = -1;
        public const int CUnknownFontSize = -1;
        public const int CUnknownFontRotation = -1;
        public const int CUnknownScreenSize = -1;

        public const string CDefaultFontName = "Times New Roman";
        public const int CDefaultFontSize = 10;

        /// <summary>
        /// Rotations are whole degrees in steps of 90, so the -1 unknown value never equals any of
        /// them.
        /// </summary>
        public const int CFontRotation0 = 0;
        public const int CFontRotation90 = 90;
        public const int CFontRotation180 = 180;
        public const int CFontRotation270 = 270;
    }
}
