using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.XJEase.Symbols;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Extensions for <see cref="FunctionSymbol"/>.
    /// </summary>
    internal static class FunctionSymbolExtensions
    {
        /// <summary>
        /// Given a collection of possible functions, pick the "best match" for the supplied inputs and outputs.
        /// Helps discern matches in the case of overloaded functions.
        /// The results of this are _only_ used to determine which <see cref="FunctionSymbol"/> to use for the provided
        /// invocation in the case that multiple functions match the name.
        /// Any issues where the function selected is not compatible with the invocation are handled later in the pipeline.
        /// </summary>
        public static T SelectFunctionOverload<T>( this IEnumerable<T> targets, IReadOnlyList<FunctionParameterType> inputs, IReadOnlyList<FunctionParameterType> outputs )
            where T : FunctionSymbol
        {
            // Avoids copying when the input is already a read-only list.
            var targetsList = targets as IReadOnlyList<T> ??
                              targets.ToList();

            if( !targetsList.Any() )
            {
                return null;
            }

            // With a single candidate, argument types are not checked here; the resolver checks
            // them afterwards.
            if( targetsList.Count == 1 )
            {
                // only one option, so use it
                return targetsList[0];
            }

            // First look for an exact match on the argument types
            T match = targetsList.FirstOrDefault( f => !f.MatchArgumentTypes( default( FileLocation ), inputs, outputs, ErrorCategory.UnresolvedFunction ).Any() );
            if( match != null )
            {
                return match;
            }

            // No match found, so just look for one with the same number of input and output arguments
            match = targetsList.FirstOrDefault( t => t.Inputs.Count == inputs.Count &&
                                                     t.Outputs.Count == outputs.Count );
            // Falls back to the first candidate, so the result is null only when the list is
            // empty.
            return match ?? targetsList[0];
        }
    }
}
