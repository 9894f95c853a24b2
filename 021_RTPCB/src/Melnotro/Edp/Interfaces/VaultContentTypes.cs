/*
 * Holds the GUID strings of three vault content types as constants. Being const, their text is
 * copied into callers when those callers compile.
 */
namespace Melnotro.Edp.Interfaces
{
    public static class VaultContentTypes
    {
        public const string PcbFootprint = "CB09A478-E317-11DF-B822-12313F0024A2";
        public const string Symbol = "CB22DA24-E317-11DF-B822-12313F0024A2";
        public const string Component = "CB3C11C4-E317-11DF-B822-12313F0024A2";
    }
}
