/*
 * Holds the named entries read from one model library file and builds LibraryModel objects for
 * them on demand. A subclass fills the list through AddNewItem during InitializeData, keeping the
 * raw library entity on each item. CreateModelList later turns chosen names into models through
 * the abstract CreateModel, and the lookup methods only return items that already have a model.
 * FinalizeData empties the list, and subclasses extend it to release what they loaded.
 */
namespace LibraryMigrator.Engine.ModelManager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Contracts;
    using Helpers;
    using LibraryMigrator.Engine.ModelManager.Types;

    public abstract class LibraryModelCollectionBase
    {
        /// <summary>
        /// Kept in insertion order, so FindItem and FindModelByHash return the first match and an
        /// earlier item shadows later ones with the same name or hash.
        /// </summary>
        private List<LibraryModelCollectionItem> itemList = new List<LibraryModelCollectionItem>();
        /// <summary>
        /// Folder under which ExportVFSFile creates its output subfolders.
        /// </summary>
        private string baseDirectory;

        public LibraryModelCollectionBase(string baseDirectory)
        {
            this.baseDirectory = baseDirectory;
        }

        public abstract ModelLibraryType GetCollectionType();

        public virtual void FinalizeData()
        {
            ClearItems();
        }

        public abstract bool InitializeData(string libraryFilePath);

        /// <summary>
        /// The default throws, so a collection that reads its entries from a file rejects models
        /// added by callers; the simulation collection overrides this.
        /// </summary>
        public virtual LibraryModel AddModel(string name, object entity)
        {
            throw new Exception($"Model cannot be added for this collection type");
        }

        /// <summary>
        /// Names with no item are skipped, and an item that already has a model keeps it, so
        /// calling again with the same names creates nothing new.
        /// </summary>
        public void CreateModelList(List<string> modelNameList)
        {
            foreach (string modelName in modelNameList)
            {
                LibraryModelCollectionItem item = FindItem(modelName);
                if (item != null && item.Model == null)
                {
                    item.Model = CreateModel(modelName, item.Entity);
                }
            }
        }

        public List<LibraryModel> GetModelList()
        {
            return itemList.Where(i => i.Model != null).Select(i => i.Model).ToList();
        }

        public LibraryModel FindModelByName(string name)
        {
            return FindItem(name)?.Model;
        }

        public LibraryModel FindModelByHash(string hash)
        {
            foreach (LibraryModelCollectionItem item in itemList)
            {
                if (item.Model != null && item.Model.Hash.IsSameText(hash))
                {
                    return item.Model;
                }
            }
            return null;
        }

        /// <summary>
        /// With checkExists, a name already present returns null and leaves the list unchanged;
        /// without it, duplicate names are appended.
        /// </summary>
        protected LibraryModelCollectionItem AddNewItem(string name, object entity, bool checkExists)
        {
            if (checkExists)
            {
                if (IsItemExists(name))
                {
                    return null;
                }
            }
            LibraryModelCollectionItem item = new LibraryModelCollectionItem(name, entity);

            itemList.Add(item);

            return item;
        }

        protected void ClearItems()
        {
            itemList.Clear();
        }

        protected LibraryModelCollectionItem FindItem(string name)
        {
            return itemList.FirstOrDefault(i => i.Name.IsSameText(name));
        }

        /// <summary>
        /// Returns filePath unchanged unless the reader reports a VFS file. Such a file is copied
        /// out under its own name into a new GUID-named subfolder of baseDirectory, so two exports
        /// never collide, and the copy's path is returned; a failed export throws.
        /// </summary>
        protected string ExportVFSFile(string filePath)
        {
            RT_IntegratedLibrary.ILibraryDataReader dataReader = CommonHelper.GetLibraryDataReader();

            if (!dataReader.IsVFSFile(filePath))
                return filePath;

            string newPath = System.IO.Path.Combine(baseDirectory, System.Guid.NewGuid().ToString());
            if (!System.IO.Directory.Exists(newPath))
            {
                System.IO.Directory.CreateDirectory(newPath);
            }
            string newFilePath = System.IO.Path.Combine(newPath, System.IO.Path.GetFileName(filePath));
            if (!dataReader.ExportVFSFile(filePath, newFilePath))
            {
                throw new Exception($"Export library file error");
            }
            return newFilePath;
        }

        private bool IsItemExists(string name)
        {
            return FindItem(name) != null;
        }

        protected abstract LibraryModel CreateModel(string name, object entity);
    }

    public class LibraryModelCollectionItem
    {
        public string Name { get; }
        public object Entity { get; }
        public LibraryModel Model { get; set; }

        public LibraryModelCollectionItem(string name, object entity)
        {
            this.Name = name;
            this.Entity = entity;
        }
    }
}
