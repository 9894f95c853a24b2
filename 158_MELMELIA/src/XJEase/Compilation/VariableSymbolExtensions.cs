using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Extension methods for variables.
    /// </summary>
    static class VariableSymbolExtensions
    {
        /// <summary>
        /// Get the C# code name for a variable.
        /// </summary>
        public static string MakeVariableCodeName(this VariableSymbol symbol)
        {
            // Produces names like "gv_x" (global variable), "ic_x" (internal constant), "b_x"
            // (bus), or "iv3_x" for a local in include file 3.
            string prefix1, prefix2;

            if (symbol.Type == ExpressionType.Bus)
            {
                prefix1 = "";
                prefix2 = "b";
            }
            else
            {
                prefix2 = symbol.IsConstant ? "c" : "v";
                switch (symbol.Visibility)
                {
                    case Visibility.Global: prefix1 = "g"; break;
                    case Visibility.Internal: prefix1 = "i"; break;
                    case Visibility.Local:
                    default:
                        // don't use "l" because it's visually ambiguous with "1"
                        prefix1 = "i";
                        // Locals carry the include file index so same-named locals from different
                        // files do not collide.
                        prefix2 += CompilationContext.Current.CodeGen.CurrentIncludeFileIndex;
                        break;
                }
            }

            return prefix1 + prefix2 + "_" + CodeGenerator.EscapeIdentifierChars(symbol.Name);
        }
    }
}
