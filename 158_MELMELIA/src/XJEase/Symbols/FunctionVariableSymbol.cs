/*
 * Variable symbol for a function-local variable that keeps its generated CodeDOM local
 * declaration, so that turning mutable later can rewrite the declared type.
 */
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.XJEase.Compilation.Parser;

namespace MELMELIA.XJEase.Symbols
{
    internal partial class FunctionVariableSymbol : VariableSymbol
    {
        public FunctionVariableSymbol ( string name, uint width, in FileLocation location )
            : base ( name, width, location )
        { }
        public FunctionVariableSymbol ( string name, uint width, in FileLocation location, ExpressionType type )
            : base ( name, width, location, type )
        { }

        internal void StoreDeclaration ( CodeVariableDeclarationStatement declaration )
        {
            m_declaration = declaration;
            
            // Covers IsMutable being set before the declaration existed; after this point the
            // IsMutable setter calls PromoteToMutable itself.
            if ( IsMutable )
                PromoteToMutable ( );
        }

        protected override void PromoteToMutable ( )
        {
            // If we've already declared the variable, we need to promote it here
            if ( m_declaration != null )
                m_declaration.Type = new CodeTypeReference ( GetCodeType ( ).Name );
        }
    }
}
