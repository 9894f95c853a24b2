/*
 * Models a sheet symbol: an entry container that carries a sheet name and a sheet file name as
 * text field objects. It also holds solid and hidden-field flags, a symbol type and several string
 * identifiers. The name objects are created in the constructor with no owner, and SchDataSheetName
 * and SchDataSheetFileName swap themselves in when they find this symbol as their owner. Field
 * processing visits the base fields, then the name, then the file name. Copying passes on only the
 * flags, the type and the strings.
 */
using Melnotro.Sch.DataModel.Interfaces;
using RT_SchDataModel;
using Rt_Schematic;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataSheetSymbol : SchDataRectangularEntryContainer, ISchDataSheetSymbol
    {
        public SchDataSheetSymbol(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            // Both text objects exist from construction, so their getters return non-null unless a
            // setter is given null.
            sheetFileName = new SchDataSheetFileName(null, TObjectId.SCH_SHEETFILENAME);
            sheetName = new SchDataSheetName(null, TObjectId.SCH_SHEETNAME);
        }

        public string GetDesignItemId()
        {
            return designItemId;
        }

        public bool GetIsSolid()
        {
            return isSolid;
        }
        
        public string GetItemGUID()
        {
            return itemGUID;
        }
        
        public string GetRevisionGUID()
        {
            return revisionGUID;
        }

        public ISchDataSheetFileName GetSheetFileName()
        {
            return sheetFileName;
        }

        public ISchDataSheetName GetSheetName()
        {
            return sheetName;
        }

        public bool GetShowHiddenFields()
        {
            return showHiddenFields;
        }

        public string GetSourceLibraryName()
        {
            return sourceLibraryName;
        }

        public TSheetSymbolType GetSymbolType()
        {
            return symbolType;
        }

        public string GetVaultGUID()
        {
            return vaultGUID;
        }

        public void SetDesignItemId(string argValue)
        {
            designItemId = argValue;
        }

        public void SetIsSolid(bool argValue)
        {
            isSolid = argValue;
        }
        
        public void SetItemGUID(string argValue)
        {
            itemGUID = argValue;
        }
        
        public void SetRevisionGUID(string argValue)
        {
            revisionGUID = argValue;
        }

        /// <summary>
        /// The setter only stores the reference; SchDataSheetFileName.UpdateOwner itself destroys
        /// the old handle and updates field owners around this call.
        /// </summary>
        public void SetSheetFileName(ISchDataSheetFileName argValue)
        {
            sheetFileName = argValue;
        }

        public void SetSheetName(ISchDataSheetName argValue)
        {
            sheetName = argValue;
        }

        public void SetShowHiddenFields(bool argValue)
        {
            showHiddenFields = argValue;
        }

        public void SetSourceLibraryName(string argValue)
        {
            sourceLibraryName = argValue;
        }

        public void SetSymbolType(TSheetSymbolType argValue)
        {
            symbolType = argValue;
        }

        public void SetVaultGUID(string argValue)
        {
            vaultGUID = argValue;
        }
        
        public override void ProcessFieldObjects(ISchDataObjectProcessor processor, ISchDataObjectFilter filter)
        {
            base.ProcessFieldObjects(processor, filter);
            // The name comes before the file name, so processors meet them in this order, after
            // all inherited field objects.
            processor.ProcessObject(sheetName, filter);
            processor.ProcessObject(sheetFileName, filter);
        }

        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);

            ISchDataSheetSymbol target = argDataObject as ISchDataSheetSymbol;
            if (target == null)
            {
                return;
            }

            // The name and file name objects are not passed on; the target keeps its own.
            target.SetIsSolid(isSolid);
            target.SetShowHiddenFields(showHiddenFields);
            target.SetSymbolType(symbolType);
            target.SetDesignItemId(designItemId);
            target.SetSourceLibraryName(sourceLibraryName);
            target.SetVaultGUID(vaultGUID);
            target.SetItemGUID(itemGUID);
            target.SetRevisionGUID(revisionGUID);
        }

        /// <summary>
        /// The id and GUID strings are null until SetDefault or a setter runs.
        /// </summary>
        private string designItemId;
        private bool isSolid;
        private string itemGUID;
        private string revisionGUID;
        private ISchDataSheetFileName sheetFileName;
        private ISchDataSheetName sheetName;
        private bool showHiddenFields;
        private string sourceLibraryName;
        private TSheetSymbolType symbolType;
        private string vaultGUID;

        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            // The symbol is solid by default, and every identifier string is set to empty rather
            // than null, so reads after SetDefault return empty strings.
            isSolid = true;
            showHiddenFields = false;
            symbolType = TSheetSymbolType.Normal;
            designItemId = string.Empty;
            sourceLibraryName = string.Empty;
            vaultGUID = string.Empty;
            itemGUID = string.Empty;
            revisionGUID = string.Empty;
        }

        /// <summary>
        /// Returns true for every sheet symbol.
        /// </summary>
        public override bool HandleNeeded()
        {
            return true;
        }
    }
}
