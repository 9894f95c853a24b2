/*
 * Writes one component into a new binary library object and saves it to the cache path for
 * vfsAddress, then copies that file to vfsAddress. When the component is the one open in its
 * owning library's editor, primitives are taken back from the editor before saving and returned
 * afterwards.
 */
using System.IO;
using RT_SchDataModel;
using Melnotro.Sch.DataModel.Objects;
using Melnotro.Sch.DataModel.Utils;
using Melnotro.Edp.Classes.Utils;
using Rt_Schematic;
using SCHInterfaces;
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils
{
    public static class SchLibQuickWriter
    {
        public static void SaveComponentToLibrary(ISchComponent component, string vfsAddress)
        {
            // Returns without saving if the factory does not produce a SchLib.
            if (!(ObjectsFactory.Instance.CreateObjectById(TObjectId.eLibraryDataObject) is SchLib schlib))
                return;

            bool isOwnerDocEditorDocument = false;
            ISchLib ownerDocumentAsISchLib = component.GetOwnerDocumentExt() as ISchLib;
            // When the component is the owning library's current component, its primitives are
            // transferred back from the editor, and the owner's folder, life-cycle, naming and
            // vault GUIDs are copied.
            if (ownerDocumentAsISchLib != null && component == ownerDocumentAsISchLib.GetState_CurrentSchComponent())
            {
                ownerDocumentAsISchLib.TransferComponentsPrimitivesBackFromEditor();
                schlib.SetState_FolderGUID(ownerDocumentAsISchLib.GetState_FolderGUID());
                schlib.SetState_LifeCycleDefinitionGUID(ownerDocumentAsISchLib.GetState_LifeCycleDefinitionGUID());
                schlib.SetState_RevisionNamingSchemeGUID(ownerDocumentAsISchLib.GetState_RevisionNamingSchemeGUID());
                schlib.SetState_ReleaseVaultGUID(ownerDocumentAsISchLib.GetState_ReleasevaultGUID());
                isOwnerDocEditorDocument = true;
            }

            if (ownerDocumentAsISchLib != null)
            {
                // Display options are copied from any owning library, whether or not the component
                // is its current one.
                schlib.SetState_AlwaysShowCD(ownerDocumentAsISchLib.GetState_AlwaysShowCD());
                schlib.SetState_ShowHiddenPins(ownerDocumentAsISchLib.GetState_ShowHiddenPins());
            }

            // A replicate of the component is added, not the component itself.
            var list = component.I_Replicate_SetOriginal() as ISchComponent;
            schlib.AddComponent(list);

            //  check in the file
            string filePath = string.Empty;
            SchDataModel.Instance.Helper.FileCache_CacheDDBLibraryDocument(vfsAddress, ref filePath);
            try
            {
                // Saved as binary in AD13 format to the cached file path.
                SaveLoadUtils.SaveLibraryFile(schlib, filePath, TSerializerType.eSerializer_Binary, TFileFormatVersion.eFFV_AD13);
            }
            finally
            {
                // The finally block returns primitives to the editor even if saving throws.
                if (isOwnerDocEditorDocument)
                    ownerDocumentAsISchLib.TransferComponentsPrimitivesToEditor();
            }

            // File.Copy without an overwrite flag throws IOException when vfsAddress already
            // exists.
            File.Copy(filePath, vfsAddress);
        }
    }
}
