using System;
using System.Collections.Generic;
using System.Linq;

// All ther defined names of the variable types in drawing specifications.

namespace MELMELIA.ProjectClasses.Config
{
   public static class VariableTypeNames
   {
      // The type names as declarations write them
      public const string Integer = "INT";
      public const string Boolean = "BOOLEAN";
      public const string String = "STRING";
      public const string FileName = "FILENAME";
      public const string EnumInt = "ENUM<INT>";
      public const string EnumString = "ENUM<STRING>";

      // UI names
      static readonly Dictionary<string, string> m_typeNames = new Dictionary<string, string>()
      {
         { "INT", "Integer" },
         { "BOOLEAN", "Boolean" },
         { "STRING", "String" },
         { "FILENAME", "Filename" },
         { "ENUM<INT>", "Integer list" },
         { "ENUM<STRING>", "String list" }
      };

      /// <summary>
      /// Names of the variable types in the order we will show to the user
      /// </summary>
      public static IReadOnlyList<string> AllUiNames => m_typeNames.Values.ToList();

      /// <summary>
      /// UI friendly name of a variable type
      /// </summary>
      /// <param name="type"></param>
      /// <returns></returns>
      public static string UiName(this VariableType type)
      {
         // Relies on ToString giving the declaration type name; any other text gives null.
         return LookupUiName(type.ToString());
      }

      /// <summary>
      /// UI friendly name of a variable type identified by its drawing specifications name.
      ///
      /// The type name is the same as the XJEase name to describe a configuration variable
      /// however in future it may become more general.
      /// </summary>
      /// <param name="typeName">Type name from drawing specifications. e.g. INT</param>
      /// <returns>e.g. Integer</returns>
      public static string? LookupUiName(string typeName)
      {
         if (!m_typeNames.TryGetValue(typeName, out var uiName)) {
            return null;
         }
         return uiName;
      }

      /// <summary>
      /// Converts a UI description to the real type name
      ///
      /// The type name is the same as the XJEase name to describe a configuration variable
      /// however in future it may become more general.
      /// </summary>
      /// <param name="uiName">Type name from drawing specifications. e.g. Integer</param>
      /// <returns>e.g. INT</returns>
      public static string LookupTypeName(string uiName)
      {
         // The UI name match ignores case. An unknown name gives the default pair, whose Key is
         // null.
         return m_typeNames
            .Where(m => m.Value.Equals(uiName, StringComparison.InvariantCultureIgnoreCase))
            .FirstOrDefault()
            .Key;
      }

      public static bool IsValidTypeName(string name)
      {
         return m_typeNames.ContainsKey(name);
      }

      public static bool IsTypeNameEnum(string xjeaseName) => (xjeaseName == "ENUM<INT>" || xjeaseName == "ENUM<STRING>");

      /// <summary>
      /// An unknown UI name gives null, which is not an enum name, so the result is false.
      /// </summary>
      public static bool IsUiNameEnum(string uiName) => IsTypeNameEnum(LookupTypeName(uiName));
   }
}
