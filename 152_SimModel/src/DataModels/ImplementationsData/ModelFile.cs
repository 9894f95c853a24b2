using System;
using System.IO;
using System.Runtime.InteropServices;
using EDP;
using RT_IntegratedLibrary;
using RT_Library;
using RT_Workspace;
using SimModel.Infrastructure;

namespace SimModel.DataModels.ImplementationsData
{
    /// <summary>
    /// Model of specified model it's text ond desired type (subckt), with a method of locating a desired
    /// model.
    /// </summary>
    public class ModelFile
    {
        /// <summary>
        /// A top level model text starting with this key, in any case, marks the file as a
        /// subcircuit.
        /// </summary>
        private const string KeySubckt = ".SUBCKT";

        public string ModelName { get; private set; } = string.Empty;
        public string ModelFileText { get; private set; } = string.Empty;
        public string ModelText { get; private set; } = string.Empty;
        public string FullFilename { get; private set; } = string.Empty;

        /// <summary>
        /// When this is not blank it is equal to FullFilename, and is redundant.
        /// </summary>
        public string FoundIn { get; private set; } = string.Empty;

        /// <summary>
        /// Where the models are stored (holds the model models).
        /// </summary>
        private string CachedModelLocation { get; set; } = string.Empty;

        /// <summary>
        /// With load set to false, only the path is resolved and no model text is read.
        /// </summary>
        public ModelFile(
            bool useComponentLibrary,
            TLibIdentifierKind libIdentifierKind,
            string libraryIdentifier,
            string designItemID,
            string modelName,
            string modelLocation,
            string cachedLocation,
            string modelType,
            bool useIntAndDbLibrary,
            bool load = true)
        {
            ModelName = modelName;
            CachedModelLocation = cachedLocation;

            CalculateFullFileName(
                useComponentLibrary,
                libIdentifierKind,
                libraryIdentifier,
                designItemID,
                modelName,
                modelLocation,
                modelType,
                useIntAndDbLibrary);

            if (load)
            {
                LoadModel();
            }
        }

        public bool ModelLoaded { get; private set; }

        /// <summary>
        /// Skips path resolution and loads from the given file, so CachedModelLocation is empty and
        /// the cache fallback in LoadModel never runs.
        /// </summary>
        public ModelFile(string modelName, string fullFileName)
        {
            ModelName = modelName;
            FullFilename = fullFileName;
            LoadModel();
        }

        public bool UseComponentLibrary { get; private set; }

        public ModelFileType FileType { get; private set; }

        private void CalculateFullFileName(
            bool useComponentLibrary,
            TLibIdentifierKind libIdentifierKind,
            string libraryIdentifier,
            string designItemId,
            string modelName,
            string modelLocation,
            string modelType,
            bool useIntAndDBLibrary)
        {
            // A cache location takes priority over every other search. UseComponentLibrary is left
            // unset in that case.
            if (SimModelCacheImports.IsCacheLibrary(modelLocation))
            {
                CachedModelLocation = modelLocation;
                FoundIn = modelLocation;
                FullFilename = modelLocation;
                return;
            }

            UseComponentLibrary = useComponentLibrary;

            if (useComponentLibrary)
            {
                FindModelInComponentLibrary(libIdentifierKind, libraryIdentifier, designItemId, modelName, modelType);
            }

            // whatever library handler was used to load the source component will be able to
            // track things from that origination point for us. If the location is simply a
            // filename or the name of a library we can assume it's from say the DXP install.
            bool modelLocationIsPath = Path.IsPathRooted(modelLocation);
            // An empty location counts as "has extension", so an empty location or an .IntLib one
            // leads to the unknown location search.
            bool modelLocationHasExtension = string.IsNullOrEmpty(modelLocation)
                                             || string.Equals(Path.GetExtension(modelLocation), ".IntLib", StringComparison.CurrentCultureIgnoreCase);

            if (string.IsNullOrEmpty(FullFilename) && modelLocationHasExtension)
            {
                // Runs only when the component library search did not already set FullFilename.
                FindModelWithUnknownLocation(modelName, useIntAndDBLibrary);
            }

            // A bare name with no extension and no root is treated as the name of a library.
            if (string.IsNullOrEmpty(FullFilename) && !modelLocationHasExtension && !modelLocationIsPath)
            {
                FindModelInDatafileLibrary(TLibIdentifierKind.et_LibraryName, modelLocation, modelName, useIntAndDBLibrary);
            }

            // As a last resort the raw location is used as the file name, so a full path still
            // loads when no library search matched.
            if (string.IsNullOrEmpty(FullFilename))
            {
                FoundIn = modelLocation;
                FullFilename = modelLocation;
            }

            if (!VfsImports.FileExists(FullFilename))
            {
                FoundIn = string.Empty;
            }
        }

        /// <summary>
        /// Use the DXP integration library manager with information passed back from the
        /// last source of the model (usually a library). The intention here is to locate
        /// it and get a path to it on the machine we're running on. Typically this will
        /// have been fetched from a server or database.
        /// </summary>
        /// <param name="libIdentifierKind"></param>
        /// <param name="libraryIdentifier"></param>
        /// <param name="designItemId"></param>
        /// <param name="modelName"></param>
        private void FindModelInComponentLibrary(
            TLibIdentifierKind libIdentifierKind,
            string libraryIdentifier,
            string designItemId,
            string modelName,
            string modelType)
        {
            var library = Utils.GetLibraryInterface();
            // FoundIn takes the component library path here, so after this call it is not
            // necessarily equal to FullFilename.
            FoundIn = library.FindComponentLibraryPath(libIdentifierKind, libraryIdentifier, designItemId);
            FullFilename = library.FindModelLibraryPath(libIdentifierKind, libraryIdentifier, designItemId, modelName, modelType);
        }

        private void FindModelInDatafileLibrary(
            TLibIdentifierKind identifierKind,
            string modelLocation,
            string modelName,
            bool useIntAndDBLibrary)
        {
            IIntegratedLibraryManager library = Utils.LoadIntegratedLibraryManager();

            if (library == null)
            {
                return;
            }

            // Both fields are overwritten on every pass, so when no extension matches they hold
            // the results for the last extension, LibraryExtension.
            foreach (var ext in new[] { SimParams.ModelFileExtension, SimParams.SubcircuitExtension, SimParams.LibraryExtension })
            {
                FoundIn = library.FindDatafileEntitySourceDatafilePath(identifierKind, modelLocation, modelName, ext, useIntAndDBLibrary);
                FullFilename = library.FindDatafileEntityDatafilePath(identifierKind, modelLocation, modelName, ext, useIntAndDBLibrary);

                if (VfsImports.FileExists(FullFilename))
                {
                    break;
                }
            }
        }

        private void FindModelWithUnknownLocation(string modelName, bool useIntAndDBLibrary)
        {
            FindModelInDatafileLibrary(TLibIdentifierKind.et_Unknown, string.Empty, modelName, useIntAndDBLibrary);
        }

        /// <summary>
        /// Load the model itself using the DLL (which manages the spice engine itself).
        /// </summary>
        public void LoadModel()
        {
            // Everything is reset first, so a failed reload does not leave model text from an
            // earlier load.
            ModelFileText = string.Empty;
            ModelText = string.Empty;
            ModelLoaded = false;
            FileType = ModelFileType.Model;

            if (VfsImports.FileExists(FullFilename))
            {
                ModelFileText = SimSupportImports.GetModelFileText(FullFilename);
                // The index -1 is passed through to TopLevelModelText together with the model
                // name.
                ModelText = Marshal.PtrToStringAnsi(
                    SimDataEngineImports.TopLevelModelText(ModelFileText, ModelName, -1));
            }

            // The cache is tried only when the file gave no model text, whether the file was
            // missing or did not contain the model.
            if (string.IsNullOrEmpty(ModelText) && SimModelCacheImports.IsCacheLibrary(CachedModelLocation))
            {
                var workSpace = DXP.GlobalVars.DXPWorkSpace as IWorkspace;
                var project = workSpace.DM_GetCurrentProject();
                var doc = project.DM_DocumentFlattened();

                // Free documents have no flattened project document, so the open document is
                // compiled and used in its place.
                if (project == workSpace.DM_FreeDocumentsProject())
                {
                    var filePath = DXP.GlobalVars.Client?.GetCurrentView()?.GetOwnerDocument()?.GetFileName();
                    doc = project.DM_GetDocumentFromPath(filePath);
                    doc.DM_Compile();
                }

                // The cache key is the cache location and the model name joined with a backslash,
                // for example "Cache" and "R1" give "Cache\R1".
                ModelFileText = SimModelCacheImports.GetCachedModel(doc, CachedModelLocation + "\\" + ModelName);
                ModelText = Marshal.PtrToStringAnsi(
                    SimDataEngineImports.TopLevelModelText(ModelFileText, ModelName, -1));
            }

            ModelLoaded = !string.IsNullOrEmpty(ModelText);

            // FileType stays Model unless the text begins with the subcircuit key.
            if (ModelText?.StartsWith(KeySubckt, StringComparison.OrdinalIgnoreCase) ?? false)
            {
                FileType = ModelFileType.Subckt;
            }
        }
    }
}
