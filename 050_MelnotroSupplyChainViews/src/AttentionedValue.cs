/*
 * Wraps a display string with an attention level and an optional comment as an immutable value.
 * The two shorter constructors chain into the full one: the boolean form turns valid into Info and
 * invalid into Error, and the one-argument form uses None. Equality and hashing cover all three
 * properties.
 */
using System;

namespace Melnotro.SupplyChain.Views
{
  public class AttentionedValue
  {
    public AttentionedValue(string valueText, bool isValueValid)
      : this(valueText, isValueValid ? AttentionLevel.Info : AttentionLevel.Error)
    {
    }

    public AttentionedValue(string valueText) : this(valueText, AttentionLevel.None)
    {
    }

    public AttentionedValue(string valueText, AttentionLevel attentionLevel, string comment = null)
    {
      AttentionLevel = attentionLevel;
      this.Comment = comment;
      this.ValueText = valueText;
    }

    public string ValueText { get; }

    public AttentionLevel AttentionLevel { get; }

    public string Comment { get; }

    public override string ToString()
    {
      return ValueText;
    }

    public bool Equals(AttentionedValue other)
    {
      if (other is null)
      {
        return false;
      }

      // Strings compare ordinally and null matches null, so two values differ even when only their
      // Comment differs.
      return string.Equals(ValueText, other.ValueText) && AttentionLevel == other.AttentionLevel &&
             string.Equals(Comment, other.Comment);
    }

    public override bool Equals(object obj)
    {
      if (obj is null)
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      // The types must match exactly, so a derived instance never equals a base instance that
      // holds the same data.
      if (obj.GetType() != GetType())
      {
        return false;
      }

      return Equals((AttentionedValue) obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // A null string hashes as 0, and the 397 multiply-xor folds in each field in turn, so the
        // hash uses the same three fields that Equals compares.
        var hashCode = ValueText != null ? ValueText.GetHashCode() : 0;
        hashCode = (hashCode * 397) ^ (int) AttentionLevel;
        hashCode = (hashCode * 397) ^ (Comment != null ? Comment.GetHashCode() : 0);
        return hashCode;
      }
    }
  }
}
