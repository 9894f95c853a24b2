/*
 * Bundles a project state with its invalid-variation errors in one immutable record.
 */
using MELMELIA.ProjectClasses.Variants;

namespace MELMELIA.AppsCommon.BusinessLayer.Variants
{
    public record OpenVariantData(
        IProjectState ProjectState,
        InvalidVariationErrorCollection VariationErrors
        );
}
