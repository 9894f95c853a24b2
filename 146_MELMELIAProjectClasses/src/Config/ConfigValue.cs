using System;
using MELMELIA.Collections;
using MELMELIA.Common;

// Configuration values are the actual values used for a device

namespace MELMELIA.ProjectClasses.Config
{
   /// <summary>
   /// Base for one device's value of one configuration variable. Reference names the device and
   /// VariableName the variable; the variable name doubles as the collection key.
   /// </summary>
   public abstract class ConfigValue : IHasKey
   {
      public string Reference
      {
         get => m_reference;
      }

      public string VariableName
      {
         get => m_varName;
      }

      /// <summary>
      /// Same as VariableName, so a keyed collection holds at most one value per variable for a
      /// device.
      /// </summary>
      public string Key
      {
         get => m_varName;
      }

      /// <summary>
      /// Get the value as a string
      ///
      /// This is in a format suitable for declaration initialisation of a device.conf.  Specifcally:
      ///  - Integers are decimal
      ///  - Strings are quoted as required
      /// </summary>
      public abstract string OutputFormat { get; }
      public abstract VariableType Type { get; }

      /// <summary>
      /// Make a copy of this value
      /// </summary>
      /// <returns></returns>
      public abstract ConfigValue Clone();

      /// <summary>
      /// Copy this value with a different device reference
      /// </summary>
      /// <param name="reference">New reference</param>
      /// <returns>New value with different reference</returns>
      public abstract ConfigValue WithReference(string reference);

      /// <summary>
      /// Reference may be empty but not null; the variable name must be non-empty because it is the
      /// key.
      /// </summary>
      protected ConfigValue(string reference, string varName)
      {
         m_reference = Guard.AgainstNull(reference, "reference");
         m_varName = Guard.AgainstNullOrEmptyString(varName, "varName");
      }

      private readonly string m_reference;
      private readonly string m_varName;
   }
}
