using System.Collections.Generic;

namespace MELMELIA.XJEase.Compilation.Parser
{
    /// <summary> The top level declarations of a source file.</summary>
    internal struct TopLevelDeclaration
    {
        /// <summary>
        /// The variables and functions declared at the top level of one source file.
        /// </summary>
        public List<VariableDeclaration> Variables;
        public List<FunctionDefinition> Functions;
    }
}
