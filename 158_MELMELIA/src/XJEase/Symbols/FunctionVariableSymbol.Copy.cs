/*
 * Links a variable symbol to its CodeDOM declaration, so that becoming mutable rewrites the
 * declaration's type to the mutable code type.
 */
using System.CodeDom;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Symbols
{
   internal partial class FunctionVariableSymbol : VariableSymbol
   {
      public FunctionVariableSymbol(string name, uint width, in FileLocation location) : base(name, width, location)
      {
      }

      public FunctionVariableSymbol(string name, uint width, in FileLocation location, ExpressionType type) : base(name, width, location, type)
      {
      }

      internal void StoreDeclaration(CodeVariableDeclarationStatement declaration)
      {
         m_declaration = declaration;

         // If mutability was set before the declaration existed, PromoteToMutable had nothing to
         // update then, so it is applied here.
         if (IsMutable)
            PromoteToMutable();
      }

      protected override void PromoteToMutable()
      {
         if (m_declaration != null)
            m_declaration.Type = new CodeTypeReference(GetCodeType().Name);
      }
   }
}
