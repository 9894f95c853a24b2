/*
 * Compares function symbols by where they are declared: the same path as judged by
 * PathUtils.PathsEqual, the same line, and either no sub-location on both or sub-locations on the
 * same line. Neither argument is checked for null.
 */
using MELMELIA.Common;
using MELMELIA.XJEase.Compilation.Parser;

namespace MELMELIA.XJEase.Symbols
{
    public class FunctionSymbolLocationComparer
    {
        public static readonly FunctionSymbolLocationComparer Instance = new FunctionSymbolLocationComparer ( );

        public bool Equals(FunctionSymbol x, FunctionSymbol y)
        {
            bool matchedSubPos = false;

            if ( !x.Location.HasSubLocation && !y.Location.HasSubLocation )
                matchedSubPos = true;
            else if ( x.Location.HasSubLocation && y.Location.HasSubLocation )
            {
                // Look at the other location and compare the line numbers
                if ( x.Location.SubLocation.LineNumber == y.Location.SubLocation.LineNumber )
                    matchedSubPos = true;
            }

            return PathUtils.PathsEqual ( x.Location.Path, y.Location.Path ) && x.Location.LineNumber == y.Location.LineNumber && matchedSubPos;
        }

        public int GetHashCode(FunctionSymbol sym)
        {
            // An empty location hashes to 0; otherwise the hash is the path hash XOR the line
            // number hash, leaving the sub-location out.
            if ( sym.Location.IsEmpty )
                return 0;

            return sym.Location.Path.GetHashCode ( ) ^ sym.Location.LineNumber.GetHashCode();
        }
    }
}
