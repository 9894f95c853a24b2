/*
 * Maps symbols and sets of candidate results onto GotoDefinitionTarget values for
 * go-to-definition. ToSingle collapses several candidates into one target, and
 * ToGotoDefinitionTarget classifies a single symbol by its kind.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.DeveloperCommon.BusinessLayer.FileEditors
{
    public static class GotoDefinitionTargetExtensions
    {
        public static GotoDefinitionTarget ToSingle(this IEnumerable<GotoDefinitionTarget> targets)
        {
            // None entries are dropped before counting, so a single real target among several
            // Nones is returned directly.
            var matches = targets.Where(t => t != GotoDefinitionTarget.None).ToList();

            switch (matches.Count)
            {
                case 0:
                    return GotoDefinitionTarget.None;

                case 1:
                    return matches[0];

                default:
                    // Multiple is given the original sequence, None entries included, not the
                    // filtered list.
                    return new GotoDefinitionTarget.Multiple(targets);
            }
        }

        public static GotoDefinitionTarget ToGotoDefinitionTarget(this Symbol symbol)
        {
            bool IsConfigVariable(VariableSymbol v) => v.IsConfig && !v.Location.IsEmpty;
            bool IsBuiltinConstant(VariableSymbol v) => v.IsBuiltIn && (v.IsConstant || v.IsReadOnly);

            // Cases are tried in order, so a built-in config variable with a location becomes
            // ConfigVariable, and a Bus-typed built-in becomes Bus rather than Keyword.
            switch (symbol)
            {
                case VariableSymbol v when IsConfigVariable(v):
                    return new GotoDefinitionTarget.ConfigVariable(
                        symbol.Location.FileName,
                        symbol.Name);

                case VariableSymbol v when v.Type == ExpressionType.Bus:
                    return new GotoDefinitionTarget.Bus(
                        symbol.Location.FileName,
                        symbol.Name);

                // Comes before the general built-in variable case so that constants and read-only
                // built-ins get the more specific description.
                case VariableSymbol v when IsBuiltinConstant(v):
                    return new GotoDefinitionTarget.Keyword(v.Name, "a built-in constant");

                case VariableSymbol v when v.IsBuiltIn:
                    return new GotoDefinitionTarget.Keyword(v.Name, "a built-in variable");

                case FunctionSymbol f when f.IsBuiltIn:
                    return new GotoDefinitionTarget.Keyword(f.Name, "a built-in function");

                default:
                    // User-defined symbols and built-ins of other kinds end up here; a symbol with
                    // an empty location gives None.
                    return symbol.Location.IsEmpty
                        ? GotoDefinitionTarget.None
                        : new GotoDefinitionTarget.CodeLocation(symbol.Location);
            }
        }
    }
}
