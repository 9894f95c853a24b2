/*
 * Layer groups assigned by PcbHelper.GetLayerCategory, numbered upward from none at 0. The system
 * category is that method's fallback.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra
{
    public enum TLayerCategory
    {
        eCategoryNone = 0,
        eCategorySignalLayers,
        eCategoryInternalPlanes,
        eCategoryMechanicalLayers,
        eCategoryMaskLayers,
        eCategorySilkscreenLayers,
        eCategoryOtherLayers,
        eCategorySystemLayers
    }
}
