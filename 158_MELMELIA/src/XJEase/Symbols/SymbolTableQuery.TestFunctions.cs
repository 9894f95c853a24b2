/*
 * Lists the functions visible from a main file, optionally read through a separate define file, by
 * walking outward from the innermost matching scope.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation.Parser;

namespace MELMELIA.XJEase.Symbols
{
    public partial class SymbolTableQuery : ISymbolTableQuery, ITestFunctions
    {
        public IEnumerable<FunctionSymbol> GetTestFunctions(string mainFile, string defineFile)
        {
            // Equal paths give a single-file location; otherwise the define file is nested as the
            // main file's sub-location.
            var location = PathUtils.PathsEqual ( mainFile, defineFile ) ? new FileLocation ( mainFile ) : new FileLocation ( mainFile, new FileLocation ( defineFile ) );
            Scope currentScope = m_symbols.FindScopeForLocation ( location );
            HashSet<string> seen = new HashSet<string> ( );

            // Names are tracked, so a function in an inner scope hides one with the same name
            // further out; results are produced lazily as the caller enumerates.
            foreach ( Scope scope in currentScope.EnumerateUp ( ) )
                foreach ( FunctionSymbol function in scope.Functions )
                    if ( !seen.Contains ( function.Name ) )
                    {
                        seen.Add ( function.Name );
                        yield return function;
                    }
        }
    }
}
