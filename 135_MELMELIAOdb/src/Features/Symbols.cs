/*
 * Supplies the shared placeholder symbol used for missing, failed or explicitly empty symbols.
 * Also defines the symbol-plus-rotation value stored per definition, which tuples convert to
 * implicitly and which deconstructs back into a pair.
 */
namespace MELMELIA.Odb.Features
{
    internal static class Symbols
    {
        public static ISymbol Null { get; } = new NullSymbol();

        private class NullSymbol : ISymbol
        {
        }
    }

    internal struct SymbolWithRotation
    {
        public SymbolWithRotation(ISymbol symbol, float rotation)
        {
            Symbol = symbol;
            Rotation = rotation;
        }

        public static implicit operator SymbolWithRotation((ISymbol symbol, float rotation) tuple) =>
            new SymbolWithRotation(tuple.symbol, tuple.rotation);

        public ISymbol Symbol { get; }
        public float Rotation { get; }

        public void Deconstruct(out ISymbol symbol, out float rotation)
        {
            symbol = Symbol;
            rotation = Rotation;
        }

        public override string ToString() => $"{Symbol} @{Rotation}°";
    }
}
