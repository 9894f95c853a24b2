/*
 * Connects schematic model implementations to data files. FindDatafileType searches the model type
 * manager for the datafile type whose model type name matches the implementation's. SetDataFile
 * checks a PinInfo file and the owning schematic document, then points the implementation at that
 * file.
 */
using System.Linq;
using System.IO;
using FPGA.PinMapper.Infrastructure;
using RT_IntegratedLibrary;

namespace FPGA.PinMapper.Helpers
{
    internal static class DataModelHelper
    {
        internal static IModelDatafileType FindDatafileType(this IModelTypeManager modelTypeManager, Rt_Schematic.ISch_Implementation schModel)
        {
            var modelType = schModel.GetState_ModelType();
            var count = modelTypeManager.ModelDatafileTypeCount();
            for (var i = 0; i < count; i++)
            {
                var modelDatafileType = modelTypeManager.ModelDatafileTypeAt(i);
                // The null-conditional calls mean a datafile type without a model type or name is
                // compared against null instead of throwing; with no match the loop ends and null
                // is returned.
                if (modelType.SameText(modelDatafileType.ModelType()?.Name()?.ToString()))
                    return modelDatafileType;
            }
            return null;
        }

        internal static bool SetDataFile(this Rt_Schematic.ISch_Implementation sch_implementation, string dataFileName)
        {
            var pinInfoDocument = FpgaPinMapperHelper.GetPinInfoDocument(dataFileName);
            if (pinInfoDocument == null)
            {
                Messages.FailedToGetPinInfoDocumentError(dataFileName);
                return false;
            }
            var componentInfo = FpgaPinMapperHelper.GetComponentInfos(pinInfoDocument).FirstOrDefault();
            if (componentInfo == null)
            {
                Messages.FailedToGetComponentInfoError();
                return false;
            }
            var documentPath = sch_implementation.GetState_OwnerSchDocument().GetState_DocumentName();
            // A document path without a directory part is treated as never saved, and a relative
            // link can't be built from it.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(documentPath)))
            {
                Messages.SchDocumentMustBePreviouslySavedError();
                return false;
            }
            var modelName = Path.GetFileNameWithoutExtension(dataFileName);
            var datalinkLocation = PathHelper.GetRelativePath(documentPath, dataFileName);

            sch_implementation.SetState_ModelName(modelName);
            // Existing links are cleared first, so the implementation ends up with only the
            // PinInfo link added next; the model name comes from the file name, so pins/fpga.csv
            // gives fpga.
            sch_implementation.ClearAllDatafileLinks();
            sch_implementation.AddDataFileLink(componentInfo.GetKey(), datalinkLocation, "PinInfo");
            return true;
        }
    }
}
