using System.Collections.Generic;
using System.Linq;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Repository related extensions.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Filter components list to just ones in the requested variant.
        /// </summary>
        /// <param name="components">Variant aware components, i.e. ones with <see cref="IBomRepositoryComponent.HasVariations" /> set.</param>
        /// <param name="variantName">Variant name.</param>
        /// <returns>Flattened list of variant components or base components if no variant is applied.</returns>
        public static IEnumerable<IBomRepositoryComponent> Variant(this IEnumerable<IBomRepositoryComponent> components, string variantName)
        {
            // Deferred iterator, so each enumeration walks the source again and reads the
            // variations at that time.
            foreach (var component in components)
            {
                // A blank variant name, a component without variations, or an unknown variant all
                // yield the base component, so output length always equals input length.
                if (!string.IsNullOrWhiteSpace(variantName) &&
                    component.HasVariations &&
                    component.Variations.TryGetValue(variantName, out var variationComponent))
                {
                    yield return variationComponent;
                }
                else
                {
                    yield return component;
                }
            }
        }

        /// <summary>
        /// Filter components list to just ones in the currently set variant.
        /// </summary>
        /// <param name="components">Variant aware components, i.e. ones with <see cref="IBomRepositoryComponent.HasVariations" /> set.</param>
        /// <returns>Flattened list of variant components or base components if no variant is applied.</returns>
        public static IEnumerable<IBomRepositoryComponent> CurrentVariant(this IEnumerable<IBomRepositoryComponent> components)
        {
            // The variant is read from the first component's repository, assuming every component
            // shares it; an empty input gives a null variant and so an empty result.
            var currentVariant = components.FirstOrDefault()?.Repository.CurrentVariant;
            return Variant(components, currentVariant);
        }

        /// <summary>
        /// Flatten variant components into a single list, including the root components.
        /// </summary>
        /// <param name="components">Variant aware components.</param>
        /// <returns>Flattened list of all components.</returns>
        public static IEnumerable<IBomRepositoryComponent> AllVariants(this IEnumerable<IBomRepositoryComponent> components)
        {
            foreach (var component in components)
            {
                // Each base component comes before its own variations, keeping every group
                // together.
                yield return component;
                if (component.HasVariations)
                {
                    foreach(var variation in component.Variations.Values)
                    {
                        yield return variation;
                    }
                }
            }
        }
    }
}
