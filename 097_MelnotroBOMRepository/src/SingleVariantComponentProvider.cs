using System.Collections.Generic;
using Melnotro.BOM.Repository;
using RT_Workspace;
using static Melnotro.BOM.Extensions;
using static Melnotro.BOM.Repository.Extensions;

namespace Melnotro.BOM.Repository
{
    /// <summary>
    /// Lists the components of the repository document that are in the active project variant, and
    /// pairs each one with its PCB component when PCB parameters are requested.
    /// </summary>
    internal sealed class SingleVariantComponentProvider : BaseComponentProvider
    {
        public SingleVariantComponentProvider(BomRepository repository) : base(repository) { }

        public override IEnumerable<IBomRepositoryComponent> GetComponents()
        {
            IDocument document = Repository.Document;
            if (document == null) { yield break; }

            IEnumerable<IComponent> components = document.Components().AllowedForBom();

            int index = 0;
            foreach (IComponent component in components)
            {
                if (!ComponentInProjectVariant(component, out IComponentVariation variation)) { continue; }
                if (variation != null && !IncludeVariation(variation)) { continue; }

                // look for the corresponding pcb component - that may contain more information
                IComponent pcbComponent = null;
                if (Repository.Options.IncludePcbParameters)
                {
                    if (!IsSourcePcbDoc) { pcbComponent = GetMatchedPcbComponent(component); }
                    // Falls back to the component itself, so HasPcbParameters is true whenever PCB
                    // parameters are requested.
                    if (pcbComponent == null) { pcbComponent = component; } // use self as pcb component if one that matches couldn't be found
                }

                // Indexes start at 1 and count only the components that are included.
                var repositoryComponent = Repository.CreateComponent(component, pcbComponent, ++index, variation);
                yield return repositoryComponent;
            }
        }

        private bool ComponentInProjectVariant(IComponent component, out IComponentVariation variation)
        {
            // Inferred objects are always left out, whatever their variation.
            var isValid = !component.DM_IsInferredObject();

            variation = null;
            if (this.Repository.ProjectVariant != null)
            {
                variation = this.FindComponentVariation(component);
                if (variation != null)
                {
                    switch (variation.DM_VariationKind())
                    {
                        case TVariationKind.Fitted:
                            break;

                        // include if the option to include not-fitted components is enabled and the component belongs to the active variant
                        case TVariationKind.NotFitted:
                            // A not-fitted component is kept only when the option is on, and only
                            // if it is the original or its copy for the active variant.
                            isValid = Repository.Options.IncludeNotFitted ? this.BelongsToSameVariant(component, includeOriginal: true) : false;
                            break;

                        // include if component (variation) or self (base) belongs to active variant
                        case TVariationKind.AlternatePart:
                            // An alternate is kept when its own copy belongs to the active
                            // variant, or when it is a PCB placement whose footprint matches the
                            // alternate's library link.
                            isValid = this.BelongsToSameVariant(component, includeOriginal: false) || this.IsPcbComponentWithSameFootprintAsAlternate(component, variation);
                            break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Returns true if the component belongs to the active variant of the current project document.
        /// This also returns true for the base component if includeOriginal is true.
        /// </summary>
        /// <param name="component">Component to test for belonging to the active variant.</param>
        /// <param name="includeOriginal">Include the component if its unique identifier is that of the base component.</param>
        /// <returns>True if component belongs to the active variant.</returns>
        private bool BelongsToSameVariant(IComponent component, bool includeOriginal)
        {
            string uniqueId = component.DM_UniqueId();
            // A unique id such as "ABC@V1" belongs to variant "V1"; the variant name is matched
            // without case.
            int variantStartIndex = uniqueId.IndexOf('@');

            // component with no variant suffix belongs to all variants (the original component)
            if (variantStartIndex < 0) { return includeOriginal; }

            var activeVariant = Repository.ProjectVariant.DM_Description();
            return (uniqueId.Substring(variantStartIndex + 1).Equals(activeVariant, System.StringComparison.OrdinalIgnoreCase));
        }

        private bool IsPcbComponentWithSameFootprintAsAlternate(IComponent component, IComponentVariation variation)
        {
            if (component.DM_IsInferredObject()) { return false; }
            IDocument document = component.DM_OwnerDocument();
            if (document == null) { return false; }
            var documentKind = document.DM_DocumentKind();
            if (!string.Equals(documentKind, "PCB") && !string.Equals(documentKind, "PCBLIB")) { return false; }
            return this.IsVariationSameComponentFootprint(variation.DM_AlternateLibraryLink(), component.DM_Footprint());
        }

        private bool IsVariationSameComponentFootprint(IComponentLibraryLink libraryLink, string footprint)
        {
            if (libraryLink == null) { return false; }
            return libraryLink.DM_IsSameFootprint() || libraryLink.DM_IsCompatibleFootprint(footprint);
        }

        private bool IncludeVariation(IComponentVariation variation)
        {
            return Repository.Options.IncludeNotFitted || (variation.DM_VariationKind() != TVariationKind.NotFitted);
        }
    }
}
