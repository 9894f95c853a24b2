/*
 * Decides which PcbFootprintData state to show for a component's footprint and returns it through
 * PcbFootprintDataFactory. Checks run in order: PCB server loaded, preview model present, preview
 * succeeded, preview loaded, footprint in the component's own list. Only after those does it
 * search the integrated library manager by the footprint's library identifier.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Interfaces.ComponentService.Data;
using Melnotro.Edp.UI.Classes;
using Melnotro.Edp.UI.Contracts;
using Melnotro.Edp.UI.Controls;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Model;

namespace FPGA.PinMapper.ViewModel
{
    public static class PcbFootprintService
    {
        /// <summary>
        /// Looks up the footprint's compiled PCBLIB path. The source file path is only queried when
        /// that path is non-empty, otherwise it becomes an empty string.
        /// </summary>
        private static PcbFootprintInfo GetFootprint(KeyPcbFootprint keyPcbFootprint)
        {
            var manager = EDP.Utils.LoadIntegratedLibraryManager();
            string libraryPath = manager.FindDatafileEntityDatafilePath(keyPcbFootprint.LibIdentifierKind, keyPcbFootprint.LibraryIdentifier, keyPcbFootprint.Name, "PCBLIB", true);
            string librarySource = !string.IsNullOrEmpty(libraryPath) ? manager.FindDatafileEntitySourceDatafilePath(keyPcbFootprint.LibIdentifierKind, keyPcbFootprint.LibraryIdentifier, keyPcbFootprint.Name, "PCBLIB", true) : string.Empty;
            return new PcbFootprintInfo(keyPcbFootprint.Name, libraryPath, librarySource);
        }

        /// <summary>
        /// Returns null only when componentPreviewModel is null; every other branch returns some
        /// footprint state. When the PCB server is not loaded, the result is not loaded even if the
        /// preview model is null or failed.
        /// </summary>
        public static PcbFootprintData GetComponentFootprintData(FootprintInfo footprintInfo, ComponentPreviewModel componentPreviewModel, ObservableCollectionEx<string> selectedPins, ObservableCollectionEx<PcbFootprintPinInfo> pinColors, bool forceLoad)
        {
            if (!PcbHelper.IsServerLoaded())
                return PcbFootprintDataFactory.GetFootprintDataNotLoaded(footprintInfo, selectedPins, pinColors);
            if (componentPreviewModel == null)
                return null;
            if (!componentPreviewModel.IsSuccess)
                return PcbFootprintDataFactory.GetFootprintDataWithError(footprintInfo, selectedPins, pinColors, componentPreviewModel.ErrorMessage);
            if (!componentPreviewModel.IsLoaded)
                return PcbFootprintDataFactory.GetFootprintDataNotLoaded(footprintInfo, selectedPins, pinColors);
            var footprintData = PcbFootprintDataFactory.GetComponentFootprintData(footprintInfo, componentPreviewModel, selectedPins, pinColors);
            if (footprintData != null)
                return footprintData;
            // A library search needs LibIdentifierKind to build the key, so a null footprintInfo
            // or a missing kind ends as not found. Passing this check also ensures footprintInfo
            // is non-null below.
            if (!(footprintInfo?.LibIdentifierKind.HasValue ?? false))
                return PcbFootprintDataFactory.GetFootprintDataNotFound(footprintInfo, selectedPins, pinColors);
            var keyPcbFootprint = new KeyPcbFootprint(footprintInfo.LibIdentifierKind.Value, footprintInfo.LibraryIdentifier, footprintInfo.Name);
            var footprint = GetFootprint(keyPcbFootprint);
            if (footprint != null)
            {
                // An empty path means the manager found no library holding this footprint.
                if (string.IsNullOrEmpty(footprint.LibraryPath))
                    return PcbFootprintDataFactory.GetFootprintDataNotFound(footprintInfo, selectedPins, pinColors);
                // The preview is drawn from the resolved library file, while the displayed library
                // is the source path found alongside it.
                var previewModel = new PreviewModelLocalLibrary(footprintInfo?.Name, footprint.LibraryPath);
                return PcbFootprintDataFactory.GetFootprintData(footprintInfo, previewModel, footprint.LibrarySource, selectedPins, pinColors);
            }
            // forceLoad chooses between reporting not loaded and not found for this last fallback.
            if (!forceLoad)
                return PcbFootprintDataFactory.GetFootprintDataNotLoaded(footprintInfo, selectedPins, pinColors);
            return PcbFootprintDataFactory.GetFootprintDataNotFound(footprintInfo, selectedPins, pinColors);
        }
    }
}
