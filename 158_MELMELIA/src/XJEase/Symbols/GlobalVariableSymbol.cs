/*
 * Global variable symbol tied to its CodeDOM field so that promotion to mutable can retype it,
 * plus the constructor of VariableReference, which pairs a variable symbol with a line number.
 */
using System;
using System.CodeDom;
using MELMELIA.Common;

namespace MELMELIA.XJEase.Symbols
{
   internal partial class GlobalVariableSymbol : VariableSymbol
   {
      public GlobalVariableSymbol(string name, uint width, in FileLocation location) : base(name, width, location)
      {
      }

      public GlobalVariableSymbol(string name, uint width, in FileLocation location, ExpressionType type) : base(name, width, location, type)
      {
      }

      internal void StoreDeclaration(CodeMemberField declaration)
      {
         m_declaration = declaration;

         if (IsMutable)
            PromoteToMutable();
      }

      protected override void PromoteToMutable()
      {
         // Only the simple Name of the code type goes into the CodeTypeReference.
         if (m_declaration != null)
            m_declaration.Type = new CodeTypeReference(GetCodeType().Name);
      }
   }

   internal readonly partial struct VariableReference
   {
      public VariableReference(VariableSymbol symbol, int lineNumber)
      {
         Symbol = symbol;
         LineNumber = lineNumber;
      }
   }
}
