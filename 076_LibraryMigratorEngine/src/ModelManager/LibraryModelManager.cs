/*
 * Caches one model collection per library file path and routes model lookups to the right one.
 * GetCollection creates a collection on first use, picking the schematic, PCB or simulation kind
 * from CommonHelper.GetModelLibraryType, and loads it; the Find methods only search collections
 * that already exist. InitializeData must run first, because it creates the temporary working
 * folder that each new collection exports files into. FinalizeData finalizes every collection and
 * then deletes that folder.
 */
namespace LibraryMigrator.Engine.ModelManager
{
    using System.Collections.Generic;
    using Contracts;
    using Helpers;
    using Interfaces;
    using ModelManager.Types;

    public class LibraryModelManager : ILibraryModelManager
    {
        /// <summary>
        /// Keyed by the upper-cased library path, so "C:\Lib\a.SchLib" and "c:\lib\A.SCHLIB" map to
        /// one collection.
        /// </summary>
        private Dictionary<string, LibraryModelCollectionBase> collectionList = new Dictionary<string, LibraryModelCollectionBase>();
        private string workingDirectory;

        public void InitializeData()
        {
            workingDirectory = CommonHelper.CreateTempFolder();
        }

        public void FinalizeData()
        {
            try
            {
                Clear();
            }
            finally
            {
                // Runs in finally so the temporary folder is deleted even if clearing throws.
                CommonHelper.DeleteFolder(workingDirectory);
            }
        }

        public void Clear()
        {
            // An exception from any collection's FinalizeData is swallowed, and the dictionary is
            // emptied either way.
            try
            {
                foreach (string key in collectionList.Keys)
                {
                    collectionList[key].FinalizeData();
                }
            }
            catch { }
            collectionList.Clear();
        }

        public LibraryModel FindModelByName(string libraryFilePath, string modelName)
        {
            // Empty arguments or an unknown path return null without loading anything.
            if (string.IsNullOrEmpty(libraryFilePath) || string.IsNullOrEmpty(modelName))
            {
                return null;
            }
            LibraryModelCollectionBase collection = FindCollection(libraryFilePath);
            if (collection != null)
            {
                return collection.FindModelByName(modelName);
            }
            return null;
        }

        public LibraryModel FindModelByHash(string libraryFilePath, string hash)
        {
            if (string.IsNullOrEmpty(libraryFilePath) || string.IsNullOrEmpty(hash))
            {
                return null;
            }
            LibraryModelCollectionBase collection = FindCollection(libraryFilePath);
            if (collection != null)
            {
                return collection.FindModelByHash(hash);
            }
            return null;
        }

        public void CreateModelList(string libraryFilePath, List<string> modelNameList)
        {
            // Unlike the Find methods, this loads the library if it has no collection yet; an
            // unsupported or missing file yields null and the call does nothing.
            LibraryModelCollectionBase collection = GetCollection(libraryFilePath);
            collection?.CreateModelList(modelNameList);
        }

        public List<LibraryModel> GetModelList(ModelLibraryType type = ModelLibraryType.Undefined)
        {
            List<LibraryModel> modelList = new List<LibraryModel>();
            foreach (KeyValuePair<string, LibraryModelCollectionBase> item in collectionList)
            {
                // Undefined acts as a wildcard that returns the models of every collection.
                if (type == ModelLibraryType.Undefined || type == item.Value.GetCollectionType())
                {
                    modelList.AddRange(item.Value.GetModelList());
                }
            }
            return modelList;
        }

        public LibraryModelCollectionBase FindCollection(string libraryFilePath)
        {
            if (string.IsNullOrEmpty(libraryFilePath))
            {
                return null;
            }
            string key = libraryFilePath.ToUpper();

            if (collectionList.ContainsKey(key))
            {
                return collectionList[key];
            }

            return null;
        }

        public LibraryModelCollectionBase GetCollection(string libraryFilePath)
        {
            if (string.IsNullOrEmpty(libraryFilePath))
            {
                return null;
            }

            LibraryModelCollectionBase collection = FindCollection(libraryFilePath);
            if (collection == null)
            {
                collection = AddNewCollection(libraryFilePath);
            }
            return collection;
        }

        public void RemoveSourceLibrary(Library library)
        {
            // Applies to every model that has been created, across all collections.
            GetModelList(ModelLibraryType.Undefined).ForEach(i => i.RemoveSourceLibrary(library));
        }

        private LibraryModelCollectionBase AddNewCollection(string libraryFilePath)
        {
            // A null collection is not cached, so a later call for the same path tries to create
            // and load it again.
            LibraryModelCollectionBase collection = CreateCollection(libraryFilePath);
            if (collection != null)
            {
                string key = libraryFilePath.ToUpper();

                collectionList.Add(key, collection);
            }
            return collection;
        }

        private LibraryModelCollectionBase CreateCollection(string libraryFilePath)
        {
            LibraryModelCollectionBase collection;

            switch (CommonHelper.GetModelLibraryType(libraryFilePath))
            {
                case ModelLibraryType.Sch:
                    collection = new LibraryModelCollectionSch(workingDirectory);
                    break;
                case ModelLibraryType.Pcb:
                    collection = new LibraryModelCollectionPcb(workingDirectory);
                    break;
                case ModelLibraryType.Simulation:
                    collection = new LibraryModelCollectionSimulation(workingDirectory);
                    break;
                // File types that GetModelLibraryType does not map to these three get no
                // collection.
                default:
                    collection = null;
                    break;
            }
            if (collection != null)
            {
                try
                {
                    // A load that returns false gives null; an exception from loading propagates
                    // to the caller.
                    if (!collection.InitializeData(libraryFilePath))
                    {
                        return null;
                    }
                }
                catch
                {
                    throw;
                }
            }
            return collection;
        }
    }
}
