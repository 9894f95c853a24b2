/*
 * Decides whether a device is suggested as unfitted, with or without a SuggestUnfittedMethod
 * selection. It can also judge against a variant BOM's parameters, data and details, and gives the
 * reason for a suggestion.
 */
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.QueryProject
{
    public interface IUnfittedDeviceSuggester
    {
        bool IsSuggestedAsUnfitted(DeviceDescriptor device);
        bool IsSuggestedAsUnfitted(DeviceDescriptor device, SuggestUnfittedMethod methodsToUse);
        bool IsSuggestedAsUnfittedInVariantBom(DeviceDescriptor device, SuggestUnfittedMethod methodsToUse, BomParameters variantBomParameters, System.Collections.Generic.IEnumerable<BomFieldData> variantBomData, BomDetails bomDetails);
        string ReasonForUnfittedSuggestion(DeviceDescriptor device);
    }
}
