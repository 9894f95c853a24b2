/*
 * Loads a PCB footprint library file, lists each library component under its pattern name and
 * builds Footprint models on request. InitializeData exports the file if needed, hashes it, loads
 * it and reads the components. The loaded library stays alive because the items hold its component
 * objects, and FinalizeData clears the items before destroying it.
 */
namespace LibraryMigrator.Engine.ModelManager
{
    using System.IO;
    using System;
    using Helpers;
    using Types;
    using Contracts;

    public class LibraryModelCollectionPcb : LibraryModelCollectionBase
    {
        /// <summary>
        /// MD5 of the loaded file, set in InitializeData and folded into every component hash.
        /// </summary>
        string fileHash;
        RT_PCB.IPCB_Library pcbLibrary;

        public LibraryModelCollectionPcb(string baseDirectory) : base(baseDirectory)
        {
        }

        public override ModelLibraryType GetCollectionType()
        {
            return ModelLibraryType.Pcb;
        }

        public override bool InitializeData(string libraryFilePath)
        {
            string newLibraryFilePath = ExportVFSFile(libraryFilePath);

            if (!File.Exists(newLibraryFilePath))
            {
                return false;
            }
            fileHash = DXP.Utils.GetFileMD5Hash(newLibraryFilePath);

            pcbLibrary = PCB.GlobalVars.PCBServer.CreateAndLoadPCBLibraryFromFile(newLibraryFilePath);
            // On a read failure the just-loaded library is destroyed before rethrowing;
            // ReadComponentsFromLibrary has already cleared the item list by then.
            try
            {
                ReadComponentsFromLibrary(pcbLibrary);
            }
            catch
            {
                PCB.GlobalVars.PCBServer.DestroyPCBLibrary(ref pcbLibrary);
                throw;
            }

            return true;
        }

        public override void FinalizeData()
        {
            base.FinalizeData();
            if (pcbLibrary != null)
            {
                PCB.GlobalVars.PCBServer.DestroyPCBLibrary(ref pcbLibrary);
            }
        }

        protected override LibraryModel CreateModel(string name, object entity)
        {
            RT_PCB.IPCB_LibComponent component = entity as RT_PCB.IPCB_LibComponent;

			if (component == null)
			{
				return null;
			}
            return new LibraryModel(ModelType.Footprint, name, string.Empty, component.GetState_Description(), GetComponentHash(name), component);
        }

        /// <summary>
        /// Combines the file hash with an MD5 of the upper-cased name, so "soic8" and "SOIC8" in
        /// the same file hash alike, while the same name in a different file gets a different hash.
        /// </summary>
        private string GetComponentHash(string componentName)
        {
            return DXP.Utils.GetStringMD5Hash(fileHash + "-" + DXP.Utils.GetStringMD5Hash(componentName.ToUpper()));
        }

        private void ReadComponentsFromLibrary(RT_PCB.IPCB_Library library)
        {
            try
            {
                RT_PCB.IPCB_LibraryIterator iterator = library.LibraryIterator_Create();
                try
                {
                    RT_PCB.IPCB_Primitive primitive = iterator.FirstPCBObject();
                    while (primitive != null)
                    {
                        RT_PCB.IPCB_LibComponent component = primitive as RT_PCB.IPCB_LibComponent;
                        if (component != null)
                        {
                            string name = component.GetState_Pattern();
                            // A pattern name that is already listed is skipped, so the first
                            // component with that name wins.
                            AddNewItem(name, component, true);
                        }
                        primitive = iterator.NextPCBObject();
                    }
                }
                finally
                {
                    library.LibraryIterator_Destroy(ref iterator);
                }
            }
            catch
            {
                ClearItems();
                throw;
            }
        }
    }
}
