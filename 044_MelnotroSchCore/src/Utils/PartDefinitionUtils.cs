/*
 * Turns a library part into a part definition for one fitted variation of a project variant. It
 * replicates the part's schematic component data and detaches the copy from any container. It then
 * gives the copy the variation's designator, a variant-scoped unique id and the variation's
 * footprint as current, and passes it to ModelBuilder; only the replicate is edited.
 */
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using System.Linq;

namespace Melnotro.Sch.Core.Utils
{
    public static class PartDefinitionUtils
    {
        public static PartDefinition ReplicateUsingVariation(this Part part, Variation variation, ProjectVariant projectVariant)
        {
            // A replicate that is not a component yields null, so callers can receive a null
            // definition.
            if (!(part.SchData.Replicate() is RT_SchDataModel.ISchDataComponent variationComponentData))
            {
                return null;
            }

            variationComponentData.SetInContainer(false);
            variationComponentData.SetOwnerContainer(null);
            variationComponentData.SetComment(part.SchData.GetComment().Replicate() as RT_SchDataModel.ISchDataParameter);
            variationComponentData.GetDesignator().SetText(variation.Designator);

            Layer2Id? componentLayer2 = null;
            // Only the text after the last backslash of the variation id is kept, suffixed with
            // the variant description: a last segment B and description Alt give B@Alt. With no
            // backslash the copied id stays and no Layer2Id is passed.
            int indexOfProject = variation.UniqueId.LastIndexOf('\\');
            if (indexOfProject != -1)
            {
                string layer2ComponentId = variation.UniqueId.Substring(indexOfProject + 1) + "@" + projectVariant.Description;
                variationComponentData.SetUniqueId(layer2ComponentId);
                componentLayer2 = new Layer2Id(layer2ComponentId);
            }

            // make sure the correct footprint is current
            if (variation.TryGetParameter("Footprint", out string footprintToUse))
            {
                var footprints = SchematicUtils.GetObjects<RT_SchDataModel.ISchDataImplementation>(variationComponentData.Count(), i => variationComponentData.GetAt(i),
                        imp => imp.GetModelType().Equals("PCBLIB", System.StringComparison.OrdinalIgnoreCase))
                    .ToList();
                var footprintFromVariantToActivate = footprints.FirstOrDefault(imp => imp.GetModelName().Equals(footprintToUse, System.StringComparison.OrdinalIgnoreCase));
                // If no PCBLIB model carries the requested name, whichever footprint was already
                // current stays current.
                if (footprintFromVariantToActivate != null)
                {
                    footprints.ForEach(imp => imp.SetIsCurrent(false));
                    footprintFromVariantToActivate.SetIsCurrent(true);
                }
            }

            return ModelBuilder.BuildPartDefinition(variationComponentData, componentLayer2, true);
        }
    }
}
