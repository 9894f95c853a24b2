/*
 * Loads schematic components from library files. A component can come from a direct library path
 * and item name, or be found through the library interface by identifier and design item id.
 * Library-sourced components go through the same post-load steps, and library interface lookups
 * also take their placement parameters and source library details from that interface.
 */
using System.IO;
using RT_IntegratedLibrary;
using RT_Library;
using RT_LibraryInterface;
using RT_SchDataModel;
using Melnotro.Sch;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class SchLibQuickReader
    {
        /// <summary>
        /// Returns null when the file does not exist or its kind is neither of the two library
        /// formats handled below.
        /// </summary>
        public static ISchComponent LoadComponentFromLibrary(string libReference, string libraryPath)
        {
            if (!SchDataModel.Instance.Helper.VFS_FileExists(libraryPath))
                return null;

            var filePath = string.Empty;
            // The library is first cached to a local path, and that path decides the format and is
            // the one read.
            SchDataModel.Instance.Helper.FileCache_CacheDDBLibraryDocument(libraryPath, ref filePath);

            switch (SchDataModel.Instance.Helper.GetFileKindFromFileName(filePath))
            {
                // XML libraries are read with the XML serializer, AD12 format and the V4 load
                // handler. Binary libraries use AD13 and the V5 handler.
                case Rt_Schematic.TFileKind.eFileKind_SchLibXML:
                    return SaveLoadUtils.LoadComponent(filePath, libReference,
                        TSerializerType.eSerializer_XML,
                        TFileFormatVersion.eFFV_AD12, new ImportExport.EventHandlers.SchLibraryV4LoadEventHandler(false));

                case Rt_Schematic.TFileKind.eFileKind_SchLib:
                    return SaveLoadUtils.LoadComponent(filePath, libReference,
                        TSerializerType.eSerializer_Binary,
                        TFileFormatVersion.eFFV_AD13, new ImportExport.EventHandlers.SchLibraryV5LoadEventHandler(false));
            }

            return null;
        }

        public static ISchComponent CreateAndLoadComponentFromLibrary(string libReference, string libraryPath)
        {
            var component = LoadComponentFromLibrary(libReference, libraryPath);
            if (component == null)
                return null;

            // After loading, library data is converted to the newer form and the comment and
            // configurator name are filled in where needed.
            component.ConvertLibraryData_OldToNew();
            component.SetCommentToLibRefIfNecessary();
            component.AddConfiguratorNameIfNecessary();
            return component;
        }

        public static ISchComponent CreateAndLoadComponent(TLibIdentifierKind libIdentifierKind, string libIdentifier, string designItemID, string designItemHRID = "")
        {
            var integratedLibraryManager = EDP.Utils.LoadIntegratedLibraryManager();
            var libraryInterface = EDP.Utils.GetLibraryInterface();
            // Returns null if either the integrated library manager or the library interface
            // cannot be obtained.
            if (integratedLibraryManager == null || libraryInterface == null)
                return null;

            if (!libraryInterface.FindComponentSymbol(
                libIdentifierKind,
                libIdentifier,
                designItemID,
                out var libraryPath,
                out var libraryItemName))
            {
                return null;
            }

            // The cached copy is refreshed before loading, so the file read reflects the library's
            // current state.
            integratedLibraryManager.UpdateCachedFileIfNecessary(libraryPath);
            var component = LoadComponentFromLibrary(libraryItemName, libraryPath);
            if (component == null)
                return null;

            // Placement parameters come from the same identifier and design item id used to find
            // the symbol.
            var placementParameters = libraryInterface.GetComponentPlacementParameters(libIdentifierKind,
                libIdentifier, designItemID);
            SetComponentFromPlacementParameters(component, placementParameters);

            // When no library information is found, the symbol's own library path is used with an
            // empty table name.
            if (!libraryInterface.FindLibraryInformation(
                libIdentifierKind,
                libIdentifier,
                designItemID,
                out var linkedLibraryFile,
                out var databaseTableName))
            {
                linkedLibraryFile = libraryPath;
                databaseTableName = string.Empty;
            }

            // Only the file name of the linked library is stored, not its full path.
            component.SetState_SourceLibraryName(Path.GetFileName(linkedLibraryFile));
            component.SetState_DatabaseTableName(databaseTableName);
            component.SetState_UseLibraryName(true);
            // The table name is used only when one was found.
            component.SetState_UseDBTableName(!string.IsNullOrEmpty(databaseTableName));
            // A non-empty human-readable id is preferred over designItemID.
            component.SetState_DesignItemId(string.IsNullOrEmpty(designItemHRID) ? designItemID : designItemHRID);
            component.SetCommentToLibRefIfNecessary();
            component.AddConfiguratorNameIfNecessary();
            return component;
        }

        private static void SetComponentFromPlacementParameters(ISchComponent component, string placementParams)
        {
            var list = ParameterUtils.ParseParametersStateString(placementParams);
            // Only the value "true", in any letter case, selects the design-library placement
            // path.
            if (list.TryGetValue("PlacingFromDesignLibrary", out string value) &&
                string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase))
            {
                // if we prepare the component for placement, the rest of the properties are optional
                // ex. component isn't placed, but we need a pre-configured component that was not previously placed
                // note: in this case we don't support nested FromDatabaseParameters
                component.PrepareForPlacingFromDesignLibrary(placementParams);
            }
            else
            {
                // Any other value, including a missing flag, applies the string as database
                // parameters.
                component.SetState_FromDatabaseParameters(placementParams);
            }
        }
    }
}
