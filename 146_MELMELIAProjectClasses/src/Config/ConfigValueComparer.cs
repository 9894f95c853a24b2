using System;
using System.Collections.Generic;
using MELMELIA.Common;

// Allows collections of values to be compared
// Used when testing drawing specifications and as such is part of the model deisgn

namespace MELMELIA.ProjectClasses.Config
{
   public class ConfigValueComparer : IEqualityComparer<ConfigValue>
   {
      /// <summary>
      /// Values are equal when device, variable name, simple type and output text all match; the
      /// exact subclass is not compared.
      /// </summary>
      public bool Equals(ConfigValue x, ConfigValue y)
      {
         // same object or both null
         if (x == y) {
            return true;
         }
         // One is null the other isn't
         if (x == null || y == null) {
            return false;
         }
         // Mismatching names
         if (x.Key != y.Key) {
            return false;
         }
         // Mismatching references
         if (x.Reference != y.Reference) {
            return false;
         }
         // Mismatching variable names
         if (x.VariableName != y.VariableName) {
            return false;
         }
         // Mismatching variable types
         if (!VariableType.SimpleEqualityComparer.Equals(x.Type, y.Type)) {
            return false;
         }
         if (x.OutputFormat != y.OutputFormat) {
            return false;
         }
         // OK everything else equal we don't care about anything else
         return true;
      }

      /// <summary>
      /// Uses the same fields as Equals, so equal values always hash the same; null hashes to 0.
      /// </summary>
      public int GetHashCode(ConfigValue obj) => obj is null ? 0 : HashCode.Combine(obj.Key, obj.Reference, obj.VariableName, VariableType.SimpleEqualityComparer.GetHashCode(obj.Type), obj.OutputFormat);

      public static ConfigValueComparer Instance
      {
         get;
      } = new ConfigValueComparer();
   }
}
