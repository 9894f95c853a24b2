/*
 * Variable symbol for a global variable, backed by a generated CodeDOM field whose declared type
 * is replaced by the mutable code type once the variable becomes mutable.
 */
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.XJEase.Compilation.Parser;

namespace MELMELIA.XJEase.Symbols
{
    internal partial class GlobalVariableSymbol : VariableSymbol
    {
        public GlobalVariableSymbol ( string name, uint width, in FileLocation location )
            : base ( name, width, location )
        { }
        public GlobalVariableSymbol ( string name, uint width, in FileLocation location, ExpressionType type )
            : base ( name, width, location, type )
        { }

        internal void StoreDeclaration ( CodeMemberField declaration )
        {
            m_declaration = declaration;
            
            // Applies a promotion requested before the field was stored, when PromoteToMutable
            // still had no field to change.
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
