/*
 * Exposes the document's primitive defaults to an options page. DefaultPrimitivesOptionsPageParams
 * is the page-facing view, holding the DocumentDefault, its item array and a modified flag.
 * PrimitiveDefaultsActions makes the service calls behind apply, reset, save and load. The actions
 * fetch the defaults from the service in the constructor and share that same DocumentDefault
 * instance with the params object, so edits made through the params land in the object later
 * passed back to the service. The modified flag lives only in the params object: the actions read
 * and clear it there, and the adapters built on the params raise it.
 */
using System.ComponentModel.Composition;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.PrimitiveDefaults
{
    public partial class DefaultPrimitivesOptionsPageParams : IDefaultPrimitivesOptionsPageParams
    {
        private DocumentDefault documentDefault;
        private IPrimitiveDefaultsItem[] primitiveDefaultsItems;
        /// <summary>
        /// Set by SetIsPermanent and by any caller of SetIsModified(true), including the adapters.
        /// The actions clear it after apply, reset, load or refresh.
        /// </summary>
        private bool isModified;

        public DefaultPrimitivesOptionsPageParams(DocumentDefault documentDefault)
        {
            // Setup goes through Init, so RefreshDefaultsState can rebind this same params object
            // to a fresh DocumentDefault without replacing it.
            Init(documentDefault);
        }

        public int GetCount()
        {
            return primitiveDefaultsItems.Length;
        }

        public IPrimitiveDefaultsItem GetItem(int index)
        {
            // This is plain array access, so an index outside 0 to GetCount() - 1 throws
            // IndexOutOfRangeException.
            return primitiveDefaultsItems[index];
        }

        public bool GetIsPermanent()
        {
            return documentDefault.IsPermanent;
        }

        public void SetIsPermanent(bool isPermanent)
        {
            documentDefault.IsPermanent = isPermanent;
            // Marks the page modified even when the new value equals the old one.
            SetIsModified(true);
        }

        public bool GetIsModified()
        {
            return isModified;
        }

        public void SetIsModified(bool isModified)
        {
            this.isModified = isModified;
        }
    }

    public class PrimitiveDefaultsActions : IOptionPageActions
    {
        private readonly IPrimitiveDefaultsService primitiveDefaultsService;
        private DefaultPrimitivesOptionsPageParams optionsPageParams;
        private DocumentDefault documentDefault;

        [ImportingConstructor]
        public PrimitiveDefaultsActions([Import] IPrimitiveDefaultsService primitiveDefaultsService)
        {
            this.primitiveDefaultsService = primitiveDefaultsService;
            documentDefault = primitiveDefaultsService.Defaults;
            optionsPageParams = new DefaultPrimitivesOptionsPageParams(documentDefault);
        }

        private void RefreshDefaultsState()
        {
            // Re-reads the service's current defaults and rebinds the existing params object, so
            // GetOptionPageParams keeps returning the same instance. The flag is then cleared.
            documentDefault = primitiveDefaultsService.Defaults;
            optionsPageParams.Init(documentDefault);
            SetIsModified(false);
        }

        public bool GetIsModified()
        {
            return optionsPageParams.GetIsModified();
        }

        public void SetIsModified(bool isModified)
        {
            optionsPageParams.SetIsModified(isModified);
        }

        public void ResetToDefault()
        {
            primitiveDefaultsService.ApplyEngineeringDefaults();

            primitiveDefaultsService.SaveDocumentDefaults();

            primitiveDefaultsService.ApplyDefaultsToDocument(documentDefault);

            SetIsModified(false);
        }

        public void Apply()
        {
            // The edited object goes to the service before SaveDocumentDefaults. The flag is
            // cleared only after both calls return, so an exception from either leaves the page
            // marked modified.
            primitiveDefaultsService.ApplyDocumentDefaults(documentDefault);

            primitiveDefaultsService.SaveDocumentDefaults();

            SetIsModified(false);
        }

        public void SetInitialState()
        {
            primitiveDefaultsService.ApplyDefaultsToDocument(documentDefault);
        }

        public void Save(string fileName)
        {
            primitiveDefaultsService.SaveDefaults(fileName);
        }

        public void Load(string fileName)
        {
            primitiveDefaultsService.LoadDefaults(fileName);
            primitiveDefaultsService.ApplyDefaultsToDocument(documentDefault);
            SetIsModified(false);
        }

        public IOptionPageParams GetOptionPageParams()
        {
            return optionsPageParams;
        }

        public IOptionsFormDataManager GetDataManager()
        {
            return new DXP.OptionsFormDataManager();
        }

        public void UpdateDefaultPrimitivesBoard()
        {
        }
    }
}
