/*
 * Builds PcbFootprintData view objects for each footprint-preview state: loaded from a component's
 * own footprint list, loaded from a resolved library path, not loaded, not found, or failed with
 * an error. PcbFootprintService picks which factory method to call, and each method fills the
 * shared fields the same way. The selected-pin and pin-color collections are passed through by
 * reference, not copied, so every result shares the caller's live collections.
 */
using System.Linq;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Melnotro.Edp.UI.Classes;
using Melnotro.Edp.UI.Contracts;
using Melnotro.Edp.UI.Controls;
using FPGA.PinMapper.Model;

namespace FPGA.PinMapper.ViewModel
{
    internal static class PcbFootprintDataFactory
    {
        /// <summary>
        /// Returns null when the component details have no footprint named like footprintInfo, so
        /// the caller can fall back to a library lookup; componentPreviewModel and its
        /// ComponentDetails must be non-null.
        /// </summary>
        internal static PcbFootprintData GetComponentFootprintData(FootprintInfo footprintInfo, ComponentPreviewModel componentPreviewModel, ObservableCollectionEx<string> selectedPinNames, ObservableCollectionEx<PcbFootprintPinInfo> pinColors)
        {
            // The name match is an exact, case-sensitive string comparison, and a null Footprints
            // list yields null. With a null footprintInfo, only a footprint whose Name is null
            // matches.
            var previewModel = componentPreviewModel.ComponentDetails.Footprints?.FirstOrDefault(f => string.Equals(f.Name, footprintInfo?.Name));
            if (previewModel == null)
            {
                return null;
            }

            // A footprint from a local library reports its display file path as the library. Any
            // other footprint, or a null path, falls back to the component's Source.
            string source = (previewModel as PreviewModelLocalLibrary)?.DisplayFilePath
                         ?? componentPreviewModel.ComponentDetails.Source;

            return new PcbFootprintData
            {
                Description = footprintInfo?.Description,
                Name = footprintInfo?.Name,
                PcbPreviewModel = new PreviewInfo(previewModel),
                Library = source,
                IsLoaded = componentPreviewModel.IsLoaded,
                SelectedPins = selectedPinNames,
                PinColors = pinColors
            };
        }

        /// <summary>
        /// footprintInfo must be non-null here, unlike in the other factory methods. The result is
        /// always marked loaded.
        /// </summary>
        internal static PcbFootprintData GetFootprintData(FootprintInfo footprintInfo, PreviewModel previewModel, string librarySource, ObservableCollectionEx<string> selectedPinNames, ObservableCollectionEx<PcbFootprintPinInfo> pinColors)
        {
            return new PcbFootprintData
            {
                Name = footprintInfo.Name,
                Description = footprintInfo.Description,
                PcbPreviewModel = new PreviewInfo(previewModel),
                Library = librarySource,
                IsLoaded = true,
                SelectedPins = selectedPinNames,
                PinColors = pinColors
            };
        }

        /// <summary>
        /// Library is explicitly null and no preview model is set, so there is nothing to draw.
        /// </summary>
        internal static PcbFootprintData GetFootprintDataNotLoaded(FootprintInfo footprintInfo, ObservableCollectionEx<string> selectedPins, ObservableCollectionEx<PcbFootprintPinInfo> pinColors)
        {
            return new PcbFootprintData
            {
                Name = footprintInfo?.Name,
                Description = footprintInfo?.Description,
                Library = null,
                IsLoaded = false,
                SelectedPins = selectedPins,
                PinColors = pinColors
            };
        }

        /// <summary>
        /// Unlike the not-loaded case, IsLoaded is true, so the view treats the lookup as finished
        /// and shows the literal text "Not found" as the library.
        /// </summary>
        internal static PcbFootprintData GetFootprintDataNotFound(FootprintInfo footprintInfo, ObservableCollectionEx<string> selectedPinNames, ObservableCollectionEx<PcbFootprintPinInfo> pinColors)
        {
            return new PcbFootprintData
            {
                Name = footprintInfo?.Name,
                Description = footprintInfo?.Description,
                Library = "Not found",
                IsLoaded = true,
                SelectedPins = selectedPinNames,
                PinColors = pinColors
            };
        }

        /// <summary>
        /// Only ErrorMessage, the names and the pin collections are set. Library, IsLoaded and the
        /// preview model keep whatever defaults PcbFootprintData gives them.
        /// </summary>
        internal static PcbFootprintData GetFootprintDataWithError(FootprintInfo footprintInfo, ObservableCollectionEx<string> selectedPinNames, ObservableCollectionEx<PcbFootprintPinInfo> pinColors, string errorMessage)
        {
            return new PcbFootprintData
            {
                Name = footprintInfo?.Name,
                Description = footprintInfo?.Description,
                ErrorMessage = errorMessage,
                SelectedPins = selectedPinNames,
                PinColors = pinColors
            };
        }
    }
}
