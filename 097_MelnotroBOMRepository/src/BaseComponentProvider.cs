/*
 * Base for the classes that list BOM components. It keeps the owning BomRepository and offers
 * helpers that map a workspace component to its variation in a project variant and to its matching
 * PCB component. Variation lookup tries the full unique ID first. It falls back to the unique ID
 * name only for components whose path is the unidentified marker.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.BOM.Repository
{
    internal abstract class BaseComponentProvider : IBomRepositoryComponentProvider
    {
        /// <summary>
        /// Unique ID path that marks a component not matched to a source object; only these may
        /// fall back to lookup by name.
        /// </summary>
        private const string UnidentifiedPart = "$$$";
        private readonly BomRepository repository;

        public abstract IEnumerable<IBomRepositoryComponent> GetComponents();

        public BaseComponentProvider(BomRepository repository)
        {
            this.repository = repository;
        }

        protected BomRepository Repository => repository;

        protected RT_Workspace.IComponentVariation FindComponentVariation(RT_Workspace.IComponent component)
        {
            return FindComponentVariation(Repository.ProjectVariant, component);
        }

        protected RT_Workspace.IComponentVariation FindComponentVariation(RT_Workspace.IProjectVariant projectVariant, RT_Workspace.IComponent component)
        {
            // With no project variant, no variation can exist, so callers get null rather than an
            // exception.
            if (projectVariant == null)
                return null;

            // Find a variation matching unique ID
            var uniqueId = component.DM_IsInferredObject() ? CopyUniqueIdWithoutVariant(component.DM_UniqueId()) : component.DM_UniqueId();
            var variation = projectVariant.DM_FindComponentVariationByUniqueId(uniqueId);

            // Find a variation matching name if no variations are matched by full unique ID
            // Note: use this only for unmatched components
            if (variation is null && component.DM_UniqueIdPath() == UnidentifiedPart)
            {
                // Same stripping rule as the first lookup, applied to the name form of the ID.
                uniqueId = component.DM_IsInferredObject() ? CopyUniqueIdWithoutVariant(component.DM_UniqueIdName()) : component.DM_UniqueIdName();
                variation = projectVariant.DM_FindComponentVariationByUniqueId(uniqueId);
            }
            return variation;
        }

        protected string CopyUniqueIdWithoutVariant(string fullUniqueId)
        {
            // Everything from the first '@' onward is dropped, e.g. "ABC@2" gives "ABC"; an ID
            // without '@' is returned unchanged.
            var idx = fullUniqueId.IndexOf('@');
            return idx < 0 ? fullUniqueId : fullUniqueId.Substring(0, idx);
        }

        /// <summary>
        /// True when the repository was built from a PCB or multi-board assembly document rather
        /// than a schematic.
        /// </summary>
        protected bool IsSourcePcbDoc => Repository.DocumentKind == "PCB" || Repository.DocumentKind == "MultiBoardAssembly";

        protected RT_Workspace.IComponent GetMatchedPcbComponent(RT_Workspace.IComponent component)
        {
            var pcbDoc = Repository.PcbDocument;
            if (pcbDoc == null)
                return null;

            var uniqueId = component.DM_UniqueId();
            // An empty ID would never identify a PCB component, so the scan is skipped.
            if (string.IsNullOrEmpty(uniqueId))
                return null;

            // Linear scan that returns the first PCB component whose unique ID matches ignoring
            // case, or null if none does.
            foreach (var pcbComp in pcbDoc.Components())
            {
                if (uniqueId.Equals(pcbComp.DM_UniqueId(), StringComparison.OrdinalIgnoreCase))
                    return pcbComp;
            }

             return null;
        }
    }
}
