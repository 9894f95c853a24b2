/*
 * Lookups over symbols: resolve text at a location to a symbol, list every reference to a symbol,
 * and map a call site plus function name to a location.
 */
using System.Collections.Generic;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Expressions.Resolved;

namespace MELMELIA.XJEase.Symbols
{
    public interface ISymbolReferencesService
    {
        Symbol ResolveSymbol(string text, FileLocation location);

        IEnumerable<ReferenceLocation> FindAllReferences(Symbol symbol);


        FileLocation ResolveCallStatement(FileLocation callSite, string functionName);
    }
}
