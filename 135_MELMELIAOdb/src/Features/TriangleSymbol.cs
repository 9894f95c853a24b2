/*
 * Holds a triangle's base and height; ToString prints them culture-independently, so base 1.5 and
 * height 2 give tri1.5x2.
 */
namespace MELMELIA.Odb.Features
{
    public class TriangleSymbol : ISymbol
    {
        public float Base { get; }
        public float Height { get; }

        public TriangleSymbol(float @base, float height)
        {
            Base = @base;
            Height = height;
        }

        public override string ToString() => System.FormattableString.Invariant($"tri{Base}x{Height}");
    }
}
