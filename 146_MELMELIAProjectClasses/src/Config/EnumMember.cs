/*
 * Pairs a member value with the text shown for it, both required and the description non-empty.
 * Equality and hashing use both parts, so equal values with different descriptions count as
 * different members.
 */
using System;

// One member of an enum
// Two parts:
// - the underlying value
// - the user interface description

namespace MELMELIA.ProjectClasses.Config
{
   public class EnumMember<T> : IEquatable<EnumMember<T>>
   {
      public T Value { get; }
      public string Description { get; }

      public EnumMember(T value, string description)
      {
         Value = value ?? throw new ArgumentNullException("value");
         Description = description ?? throw new ArgumentNullException("description");
         if (0 == description.Length) {
            throw new ArgumentException("Zero length enum value description is invalid");
         }
      }

      /// <summary>
      /// Lists of members display the description, not the value.
      /// </summary>
      public override string ToString() => Description;

      public override bool Equals(object obj) => Equals(obj as EnumMember<T>);

      public bool Equals(EnumMember<T> other) =>
         other != null && Description == other.Description && object.Equals(Value, other.Value);

      public override int GetHashCode() => HashCode.Combine(Description, Value);
   }
}
