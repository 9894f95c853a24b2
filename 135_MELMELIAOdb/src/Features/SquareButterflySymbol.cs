/*
 * A square butterfly symbol defined by one size; its name is "bfs" followed by that size, such as
 * "bfs2.5".
 */
namespace MELMELIA.Odb.Features
{
    public class SquareButterflySymbol : ISymbol
    {
        public float Size { get; }

        public SquareButterflySymbol(float size)
        {
            Size = size;
        }

        public override string ToString()
            => System.FormattableString.Invariant($"bfs{Size}");
    }
}
