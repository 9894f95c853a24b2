/*
 * Counts two variable types as equal when their output format and base type match, ignoring name
 * and enum members; the hash uses the same two parts to stay consistent.
 */
using System;
using System.Collections.Generic;

namespace MELMELIA.ProjectClasses.Config
{
   public class SimpleVariableTypeEqualityComparer : EqualityComparer<VariableType>
   {
      public override bool Equals(VariableType x, VariableType y)
      {
         return x.OutputFormat == y.OutputFormat && x.BaseType == y.BaseType;
      }

      public override int GetHashCode(VariableType obj)
      {
         return HashCode.Combine(obj.BaseType, obj.OutputFormat);
      }

      public static SimpleVariableTypeEqualityComparer Instance
      {
         get;
      } = new SimpleVariableTypeEqualityComparer();
   }
}
