/*
 * Answers questions about a PinMapping's sequences: three null-tolerant checks on its TRST
 * sequence, and a comparison of two sequence collections that ignores order.
 */
using System.Linq;
using MELMELIA.PinMap.Sequences;

namespace MELMELIA.PinMap
{
    public static class PinMappingExtensions
    {
        public static bool TrstContainsXJEaseStep(this PinMapping pinmap)
        {
            // The == true comparison turns a missing Sequences or TrstSequence into false instead
            // of null.
            return pinmap.Sequences?.TrstSequence?.ContainsXJEaseStep == true;
        }

        public static bool TrstContainsProfileStep(this PinMapping pinmap)
        {
            return pinmap.Sequences?.TrstSequence?.ContainsProfileStep == true;
        }

        public static bool TrstConstainsExternalPins(this PinMapping pinmap)
        {
            return pinmap.Sequences?.TrstSequence?.ContainsExternalPins == true;
        }

        public static bool SequenceCollectionMatches(this PinMapping mapping, PinMapping other)
        {
            if (other == null)
            {
                return false;
            }

            if (mapping.Sequences.Count != other.Sequences.Count)
            {
                return false;
            }

            // Each sequence here only needs some Equals match in other, and matches are not paired
            // off, so with equal counts [A, A] matches [A, B].
            foreach (Sequence sequence in mapping.Sequences)
            {
                if (!other.Sequences.Any(s => s.Equals(sequence)))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
