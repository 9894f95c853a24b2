/*
 * Gives each fit variation of every project variant a part definition built from its alternate
 * library component, whenever the library cache can supply that component.
 */
using System.Collections.Generic;

namespace Melnotro.Sch.Core.Utils
{
    using Design;
    using Model;
    using RT_Workspace;

    public static class ProjectVariantUtils
    {
        public static void CreatePartDefinitionsForVariations(IReadOnlyList<ProjectVariant> variants, LibraryCache libraryCache)
        {
            foreach (ProjectVariant variant in variants)
            {
                foreach (Variation variation in variant.GetVariationsByKind(TVariationKind.eVariationKind_FitVariation))
                {
                    if(variation.AlternateLibraryLink != null
                        && libraryCache.TryGetComponent(variation.AlternateLibraryLink, out var part))
                    {
                        // The result may be null. The link's library path is replaced only when
                        // the cache reports a corrected path, and variations without a link or a
                        // cached component keep their old definition.
                        variation.PartDefinition = PartDefinitionUtils.ReplicateUsingVariation(part, variation, variant);
                        if(libraryCache.GetCorrectLibraryFilePath(variation.AlternateLibraryLink.SourceLibraryName,variation.AlternateLibraryLink.VaultGuid, out string correctPath))
                        {
                            variation.AlternateLibraryLink.SetLibraryFullPath(correctPath);
                        }
                    }
                }
            }
        }
    }
}
