using System.Collections.Generic;
using System.Linq;

// Base class for string and integer enum variable types

namespace MELMELIA.ProjectClasses.Config
{
   public abstract class EnumVariableType<T> : VariableType, System.IEquatable<EnumVariableType<T>>
   {
      public IEnumerable<EnumMember<T>> Members { get; private set; }

      protected EnumVariableType(string name, VariableType baseType, IEnumerable<EnumMember<T>> members)
         : base(name, baseType)
      {
         if (members == null) {
            throw new System.ArgumentNullException();
         }
         Members = members;
         // All enum types share the output format "ENUM", so the simple comparer separates integer
         // and string lists only by base type.
         OutputFormat = "ENUM";
      }

      /// <summary>
      /// The value must pass the base type check and also equal a member value.
      /// </summary>
      public override bool IsValidValue(object newValue) => base.IsValidValue(newValue) && Members.Any(em => em.Value.Equals(newValue));

      // equality code for integer and boolean variants
      public override bool Equals(object other) => Equals(other as EnumVariableType<T>);
      public override bool Equals(VariableType other) => Equals(other as EnumVariableType<T>);
      public bool Equals(EnumVariableType<T> other)
      {
         // if the base class doesn't match we can not match
         if (!base.Equals(other)) {
            return false;
         }
         // check the members are the same
         return Members.SequenceEqual(other.Members);
      }

      /// <summary>
      /// Members are hashed in order, matching the ordered equality check.
      /// </summary>
      public override int GetHashCode()
      {
         var hashCode = new System.HashCode();
         hashCode.Add(base.GetHashCode());
         foreach (var m in Members) {
            hashCode.Add(m);
         }
         return hashCode.ToHashCode();
      }
   }
}
