using System;
using MELMELIA.Common;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.PinMap.Sequences
{
  /// <summary>
  /// A sequence that can be optimised and un-optimised.
  /// </summary>
  public interface ISequence
  {
    /// <summary>
    /// Optimises the sequence.
    /// </summary>
    void Optimise();

    /// <summary>
    /// Un-optimises the sequence.
    /// </summary>
    void UnOptimise();
  }
}

namespace MELMELIA.PinMap
{
  /// <summary>
  /// Extension methods for ISequence.
  /// </summary>
  public static class SequenceExtensions
  {
    /// <summary>
    /// Create a C# using block that calls UnOptimise on the sequence and
    /// Optimise when the using block exits.
    /// </summary>
    /// <param name="sequence">Sequence to un-optimise</param>
    /// <returns>An IDisposable that calls UnOptimise on creation and
    /// Optimise on Dispose.</returns>
    public static ActionDisposable UnOptimisedOperation(
      this ISequence sequence
    )
    {
      // UnOptimise runs as soon as this is created and Optimise runs on Dispose, so the sequence
      // is re-optimised even if the using block throws.
      return new ActionDisposable(sequence.UnOptimise, sequence.Optimise);
    }
  }
}
