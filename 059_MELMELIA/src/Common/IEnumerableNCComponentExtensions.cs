/*
 * Picks one TCK frequency that every given component supports by taking the lowest
 * Bsdl.MaxFrequency, capped at Frequency.MaxTck.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.NetClasses;

namespace MELMELIA.Common
{
    public static class IEnumerableNCComponentExtensions
    {
        public static Frequency FindDefaultTckFrequency(this IEnumerable<NCComponent> components)
        {
            // A null or empty sequence yields Frequency.Zero, not MaxTck.
            if (components == null || !components.Any())
            {
                return Frequency.Zero;
            }

            // Starting at MaxTck means a component faster than MaxTck cannot raise the result.
            Frequency result = Frequency.MaxTck;
            foreach (NCComponent component in components)
            {
                Frequency thisFrequency = component.Bsdl.MaxFrequency;
                if (thisFrequency < result)
                {
                    result = thisFrequency;
                }
            }

            return result;
        }
    }
}
