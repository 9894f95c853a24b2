using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Reflection;

namespace MELMELIA.PinMap
{
  /// <summary>
  /// A pinmapping of a type built in to XJFlash. This type of pinmapping cannot be arbitrarily changed.
  /// </summary>
  [ProtoContract(AsReferenceDefault = true)]
  public class BuiltInPinMapping : PinMapping
  {
    /// <summary>
    /// Gets the type of the mapping.
    /// </summary>
    /// <value>
    /// The type of the mapping.
    /// </value>
    [ProtoMember(1)]
    public PinMappingType MappingType { get; private set; }

    /// <summary>
    /// Gets the minimum XJFlash version that this pinmapping can be written to.
    /// </summary>
    /// <value>
    /// The pinmapping version.
    /// </value>
    public override PinmapCompatVersion CompatVersion
    {
      get
      {
        var basePinmapVersion = base.CompatVersion;
        // Only the Safe layout on an XJLink 2 is raised above Base; any higher version reported by
        // the base class is passed through unchanged.
        if (
          basePinmapVersion == PinmapCompatVersion.Base
          && IsXJLink2
          && MappingType == PinMappingType.Safe
        )
          return PinmapCompatVersion.XJLink2Mapping;
        return basePinmapVersion;
      }
    }

    /// <summary>
    /// The pins array is copied into the existing m_pinmap buffer, so it must not be longer than
    /// m_pinmap or CopyTo throws.
    /// </summary>
    internal BuiltInPinMapping(
      PinMappingType type,
      bool isXJLink2,
      ConnectorPin[] pins
    )
      : base(0, null, null, isXJLink2)
    {
      MappingType = type;
      pins.CopyTo(m_pinmap, 0);
    }

    internal BuiltInPinMapping(PinMappingType type, PinMapping other)
      : base(other)
    {
      MappingType = type;
    }

    private BuiltInPinMapping() { }

    /// <summary>
    /// Convert this pin mapping to an XJLink 1 compatible pinmap.
    /// The conversion is not guaranteed to work.
    /// </summary>
    /// <param name="conversionErrors">List of conversion errors.</param>
    /// <returns>The pin mapping for XJLink 1. Null if conversion is not possible.</returns>
    public override PinMapping ConvertToXJLink1(
      out List<string> conversionErrors
    )
    {
      conversionErrors = new List<string>();

      // A built-in layout without the XJLink 1 attribute cannot be converted at all, so null is
      // returned with a single error and no further checks run.
      if (!MappingType.SupportsXJLink1())
      {
        conversionErrors.Add(
          "The built-in pin mapping '"
          + MappingType.GetOutputFormat()
          + "' is not supported on the original XJLink"
        );
        return null;
      }

      // Errors from the shared base-class checks also make the conversion fail, but any messages
      // they add stay in the list for the caller.
      if (!CheckForXJLink1ConversionErrors(conversionErrors))
        return null;

      // Rebuilding from the factory takes the fixed XJLink 1 pin table rather than converting pins
      // one by one, so no per-pin errors can arise here.
      return Recreate(false);
    }

    /// <summary>
    /// Convert this pin mapping to an XJLink 2 compatible pinmap.
    /// The conversion is not guaranteed to work.
    /// </summary>
    /// <param name="conversionErrors">List of conversion errors.</param>
    /// <returns>The pin mapping for XJLink 2. Null if conversion is not possible.</returns>
    public override PinMapping ConvertToXJLink2(
      out List<string> conversionErrors
    )
    {
      conversionErrors = new List<string>();
      // Every built-in type is rebuilt for XJLink 2 without checks, so this conversion never
      // returns null and never reports errors.
      return Recreate(true);
    }

    /// <summary>
    /// Clear any advanced settings for this pinmap type.
    /// E.g. drive strength, slew rate and input voltage.
    /// </summary>
    /// <param name="conversionErrors">The conversion errors.</param>
    /// <returns>The pinmap with advanced settings cleared.
    /// Null if conversion is not possible.
    /// </returns>
    public override PinMapping ClearAdvancedSettings(
      out List<string> conversionErrors
    )
    {
      conversionErrors = new List<string>();

      // Bank voltage problems are only reported; the factory layout built next already carries no
      // advanced settings.
      CheckForBankVoltageConversionErrors(conversionErrors);

      return Recreate(true);
    }

    /// <summary>
    /// Builds a fresh factory layout and copies only the USB power flags and the sequences; other
    /// per-instance changes are not carried over.
    /// </summary>
    private BuiltInPinMapping Recreate(bool isXJLink2)
    {
      var pinmap = PinmapFactory.Create(MappingType, isXJLink2);

      pinmap.PowerPin1FromUSB = PowerPin1FromUSB;
      // PowerPin11FromUSB is copied only for XJLink 2, so an XJLink 1 result keeps the factory
      // value for that pin.
      if (isXJLink2)
      {
        pinmap.PowerPin11FromUSB = PowerPin11FromUSB;
      }

      // Sequences are cloned so the new layout does not share mutable sequence state with this
      // one; a null list stays null.
      pinmap.Sequences = Sequences?.Clone();
      return pinmap;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other" /> parameter; otherwise, false.
    /// </returns>
    public bool Equals(BuiltInPinMapping other)
    {
      if (other == null)
        return false;

      if (!base.Equals(other))
        return false;

      if (MappingType != other.MappingType)
        return false;

      return true;
    }

    /// <summary>
    /// Indicates whether the current object is equal to another pinmapping.
    /// </summary>
    /// <param name="other">Pinmapping to compare with this object.</param>
    /// <returns>true if the current pinmapping is equal to the <paramref name="other" />;
    /// otherwise, false.</returns>
    public override bool Equals(PinMapping other)
    {
      return Equals(other as BuiltInPinMapping);
    }

    /// <summary>
    /// Determines whether the specified <see cref="object"/> is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
    /// <returns>
    ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      return Equals(obj as BuiltInPinMapping);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
    /// </returns>
    public override int GetHashCode()
    {
      return HashCode.Combine(base.GetHashCode(), MappingType);
    }

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String"/> that represents this instance.
    /// </returns>
    public override string ToString()
    {
      return string.Format("Builtin: {0}", MappingType);
    }

    /// <summary>
    /// Clone this instance.
    /// </summary>
    /// <returns>A copy of this instance.
    /// </returns>
    public override PinMapping Clone()
    {
      // Recreate keeps the current adapter model, so a clone stays on the same XJLink version as
      // the original.
      var pinmap = Recreate(IsXJLink2);
      return FinishClone(pinmap);
    }

    /// <summary>
    /// Gets a list of types of the pin mappings.
    /// </summary>
    /// <param name="isXJLink2">if set to <c>true</c> the types supported by XJLink2 are listed.</param>
    /// <returns>List of pinmapping types</returns>
    public static IEnumerable<(PinMappingType, string)> DisplayOrder(
      bool isXJLink2
    )
    {
      // Safe is left out here and appended last, so it always ends the list whatever its display
      // name sorts to.
      var mappingTypes = from t in EnumExtensions
                           .GetValues<PinMappingType>()
                         where 
                           t != PinMappingType.Safe
                           && (
                             isXJLink2
                             ? t.SupportsXJLink2()
                             : t.SupportsXJLink1()
                           )
                         select (t, t.GetOutputFormat());

      // Sorting is case-insensitive and culture-invariant on the display name, so the order does
      // not change with the user's locale.
      foreach (var t in mappingTypes.OrderBy(
        t => t.Item2,
        StringComparer.InvariantCultureIgnoreCase
      ))
        yield return t;

      yield return (PinMappingType.Safe, "Safe");
    }
  }
}
