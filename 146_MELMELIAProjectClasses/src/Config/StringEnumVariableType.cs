using System.Collections.Generic;

// List of strings with descriptions

namespace MELMELIA.ProjectClasses.Config
{
   public class StringEnumVariableType : EnumVariableType<string>
   {
      /// <summary>
      /// The base type is String, so existing string values keep matching after a variable becomes
      /// a string list.
      /// </summary>
      public StringEnumVariableType(IEnumerable<EnumMember<string>> members) :
         base("ENUM<STRING>", VariableType.String, members) { }

      protected override internal void Accept(IVariableListVisitor visitor, Variable variable) => visitor.VisitStringEnum(variable, this);

      // very simple type so we don't need to write any of the equals/get hash code functions, inherited from base
   }
}
