/*
 * Base class for variations: subclasses supply the board name, element key, missing-root-element
 * error and DeepEquals, and both Equals overloads route to DeepEquals, so list removal and
 * sequence comparisons in Variant use deep equality.
 */
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.Preamble;

namespace MELMELIA.ProjectClasses.Variants
{
  public abstract class Variation : IDeepEquatable<Variation>, IPreambleItem
  {
    /// <summary>
    /// A null or empty value marks a project-level variation; Variant routes by it.
    /// </summary>
    public abstract string BoardName { get; }

    public abstract string ElementKey { get; }
    public FileLocation Location { get; set; }

    public abstract Error CreateMissingRootElementError();

    #region Overrides

    public bool Equals(Variation other)
    {
      return DeepEquals(other);
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as Variation);
    }

    public override int GetHashCode()
    {
      // Equality is defined by the derived DeepEquals, so a shared hash keeps equal variations consistent.
      return 0;
    }

    public abstract bool DeepEquals(Variation other);

    #endregion Overrides
  }
}
