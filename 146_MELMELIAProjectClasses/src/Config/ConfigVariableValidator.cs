/*
 * Decides whether a variable name, a type name and a value string can be used for a configuration
 * variable. Names must pass XJEase name rules and match no XJEase keyword, builtin function or
 * preamble keyword; values are checked by their type name.
 */
using System;
using MELMELIA.Preamble;
using MELMELIA.IO;

// Methods to decide if an object is of a type and value that is valid for a variable

namespace MELMELIA.ProjectClasses.Config
{
   public static class ConfigVariableValidator
   {
      /// <summary>
      /// Validation used by the variable editor
      /// </summary>
      static IntegerConfigValue EmptyXJEaseInt
      {
         // Builds a new instance on each access, so every TrySet works on a fresh value and leaves
         // nothing behind for the next check.
         get => new IntegerConfigValue(string.Empty, "Validator", 0);
      }

      public static bool IsValidName(string variableName)
      {
         return
            XJEaseKeywords.IsValidName(variableName) &&
            !XJEaseKeywords.IsKeyword(variableName) &&
            !XJEaseKeywords.IsBuiltinFunction(variableName) &&
            !PreambleKeywords.IsKeyword(variableName) &&
            !PreambleKeywords.IsConfigurationKeyword(variableName);
      }

      public static bool IsValidType(string xjeaseTypeName)
      {
         return VariableTypeNames.IsValidTypeName(xjeaseTypeName);
      }

      public static bool IsValidValue(string value, string xjeaseTypeName)
      {
         // BOOLEAN, INT and ENUM<INT> values are valid when an integer value accepts them; the
         // string kinds accept any non-null text, even an empty one.
         switch (xjeaseTypeName) {
         case "BOOLEAN": return EmptyXJEaseInt.TrySet(value);
         case "INT": return EmptyXJEaseInt.TrySet(value);
         case "STRING": {
               if (value == null) {
                  throw new ArgumentNullException("Variable value cannot be null.");
               }
               return true;
            }
         case "FILENAME": return PathUtils.IsFileNameValid(value);
         case "ENUM<INT>": return EmptyXJEaseInt.TrySet(value);
         case "ENUM<STRING>": {
               if (value == null) {
                  throw new ArgumentNullException("Variable value cannot be null.");
               }
               return true;
            }
         // An unknown type name throws instead of returning false, so check it with IsValidType
         // first.
         default: throw new InvalidOperationException("Unhandled configuration variable type.");
         }
      }
   }
}
