using System.Collections.Generic;
using MELMELIA.Common.XJInteger;

// List of integers with descriptions

namespace MELMELIA.ProjectClasses.Config
{
   /// <summary>
   /// The base type is Integer, so CheckDevice treats it as matching plain integer values.
   /// </summary>
   public class IntegerEnumVariableType : EnumVariableType<IntValue>
   {
      public IntegerEnumVariableType(IEnumerable<EnumMember<IntValue>> members) :
         base("ENUM<INT>", VariableType.Integer, members)
      {
      }

      /// <summary>
      /// Double dispatch so list visitors handle integer lists without type tests.
      /// </summary>
      protected override internal void Accept(IVariableListVisitor visitor, Variable variable) => visitor.VisitIntegerEnum(variable, this);

      // very simple type so we don't need to write any of the equals/get hash code functions, inherited from base
   }
}
