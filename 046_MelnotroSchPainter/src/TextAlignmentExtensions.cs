/*
 * Gives TextAlignment an Or extension that returns the bitwise OR of two values.
 */
namespace Melnotro.Sch.Painter
{
    public static class TextAlignmentExtensions
    {
        public static TextAlignment Or(this TextAlignment v1, TextAlignment v2)
        {
            return v1 | v2;
        }
    }   
}
