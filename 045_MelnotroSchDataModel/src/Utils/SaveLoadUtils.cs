/*
 * Wrappers around the SchDataModel singleton's import and export calls for library files, sheet
 * files and single library components. Each failure shows an error dialog carrying the data
 * model's message. Load methods report failure by returning false or null. After a successful
 * library or sheet load, UpdateEnvironmentVariables is called on the loaded object. Save methods
 * return nothing, so a failed save is visible only through the dialog.
 */
using Melnotro.Sch.DataModel.EngineObjects;
using RT_SchDataModel;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.Utils
{
    public static class SaveLoadUtils
    {
        public static void SaveLibraryFile(SchLib schLib, string fileName, TSerializerType serializerType, TFileFormatVersion version)
        {
            string error;
            // Export is called with a null event handler, unlike imports, which forward the
            // caller's handler.
            if (!SchDataModel.Instance.ExportObject(schLib.DataObject, fileName, serializerType, version, null, out error))
            {
                DXP.Utils.ShowError("Save file error: " + error, "");
            }
        }

        public static bool LoadLibraryFile(SchLib schLib, string fileName, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler)
        {
            string error;
            if (!SchDataModel.Instance.ImportObject(schLib.DataObject, fileName, serializerType, version, eventHandler, out error))
            {
                DXP.Utils.ShowError("Load file error: " + error, "");
                return false;
            }
            // Environment variables are refreshed only after the import has succeeded, so they
            // reflect the newly loaded content.
            schLib.UpdateEnvironmentVariables();
            return true;
        }

        public static ISchComponent LoadComponent(string libraryFilePath, string libraryReference, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler)
        {
            string error;
            // On success the method returns the owner of the imported data component, cast to
            // ISchComponent. The result is null if the data component is null or its owner is not
            // an ISchComponent.
            if (!SchDataModel.Instance.ImportComponent(libraryFilePath, libraryReference, serializerType, version, eventHandler, out var dataComponent, out error))
            {
                DXP.Utils.ShowError("Load component from file error: " + error, "");
                return null;
            }
            return dataComponent?.GetOwner() as ISchComponent;
        }

        public static bool LoadSheetFile(SchSheet schSheet, string fileName, TSerializerType serializerType, TFileFormatVersion version, IDataModelEventHandler eventHandler)
        {
            string error;
            if (!SchDataModel.Instance.ImportObject(schSheet.DataObject, fileName, serializerType, version, eventHandler, out error))
            {
                DXP.Utils.ShowError("Load file error: " + error, "");
                return false;
            }
            // As with libraries, the refresh runs only after a successful import.
            schSheet.UpdateEnvironmentVariables();
            return true;
        }

        public static void SaveSheetFile(SchSheet schSheet, string fileName, TSerializerType serializerType, TFileFormatVersion version)
        {
            string error;
            if (!SchDataModel.Instance.ExportObject(schSheet.DataObject, fileName, serializerType, version, null, out error))
            {
                DXP.Utils.ShowError("Save file error: " + error, "");
            }
        }
    }
}
