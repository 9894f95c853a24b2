/*
 * A schematic library document with an ordered list of components, a current component and
 * library-level settings such as description, hidden-pin display and several identifiers. Adding a
 * component puts it at the current component's position. Saving writes the document first, then
 * each component with its owner index pointing at the document. Font marking covers the library's
 * system font and every component.
 */
using RT_SchDataModel;

using Rt_Schematic;

using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataLibrary : SchDataDocument, ISchDataLibrary
    {
        /// <summary>
        /// Components are kept in this list rather than as container children, which is why saving
        /// and font marking walk it explicitly.
        /// </summary>
        private readonly ISchDataObjectList componentList;
        private bool alwaysShowCD;
        private ISchDataComponent currentComponent;
        private string description;
        private string folderGUID;
        private string lifeCycleDefinitionGUID;
        private string revisionNamingSchemeGUID;
        private bool showHiddenPins;

        public SchDataLibrary(ISch_BasicContainer owner, TObjectId objectId) : base(owner, objectId)
        {
            this.currentComponent = null;
            this.componentList = new SchDataObjectList();
        }

        /// <summary>
        /// New components go in front of the current one, at its index. If there is no current
        /// component, or it is not in the list, they go at index 0. For example, with [A,B,C] and
        /// current B at index 1, the list becomes [A,new,B,C]. The current component is not
        /// changed.
        /// </summary>
        public void AddComponent(ISchDataComponent argValue)
        {
            int argIndex = (this.currentComponent != null) ? this.componentList.IndexOf(this.currentComponent) : -1;
            argIndex = (argIndex < 0) ? 0 : argIndex;
            this.componentList.Insert(argIndex, argValue);
            // Also sets the component's ownership fields, linking it to this library.
            this.SetOwnershipFields(argValue);
        }

        public bool GetAlwaysShowCD()
        {
            return this.alwaysShowCD;
        }

        public ISchDataObjectList GetComponentList()
        {
            return this.componentList;
        }

        public ISchDataComponent GetCurrentComponent()
        {
            return this.currentComponent;
        }

        public string GetDescription()
        {
            return this.description;
        }

        public string GetFolderGUID()
        {
            return this.folderGUID;
        }

        public string GetLifeCycleDefinitionGUID()
        {
            return this.lifeCycleDefinitionGUID;
        }

        public string GetRevisionNamingSchemeGUID()
        {
            return this.revisionNamingSchemeGUID;
        }

        public bool GetShowHiddenPins()
        {
            return this.showHiddenPins;
        }

        public void SetAlwaysShowCD(bool argValue)
        {
            this.alwaysShowCD = argValue;
        }

        public void SetCurrentComponent(ISchDataComponent argValue)
        {
            this.currentComponent = argValue;
        }

        public void SetDescription(string argValue)
        {
            this.description = argValue;
        }

        public void SetFolderGUID(string argValue)
        {
            this.folderGUID = argValue;
        }

        public void SetLifeCycleDefinitionGUID(string argValue)
        {
            this.lifeCycleDefinitionGUID = argValue;
        }

        public void SetRevisionNamingSchemeGUID(string argValue)
        {
            this.revisionNamingSchemeGUID = argValue;
        }

        public void SetShowHiddenPins(bool argValue)
        {
            this.showHiddenPins = argValue;
        }

        public override void AddToListForSave(ISchDataObjectList argBaseList, ISchDataObjectList argAdditionalList)
        {
            // Captured before base adds the document, so it is the index the document itself
            // takes. With 3 objects already in the list, every component is given owner index 3.
            int argOwnerIndex = argBaseList.Count();
            base.AddToListForSave(argBaseList, argAdditionalList);
            for (int i = 0; i < this.componentList.Count(); i++)
            {
                ISchDataComponent component;
                // Entries that are not components are skipped and not saved.
                if ((component = this.componentList.Get(i) as ISchDataComponent) != null)
                {
                    component.SetOwnerIndexForSave(argOwnerIndex);
                    component.AddToListForSave(argBaseList, argAdditionalList);
                }
            }
        }

        public override void MarkFontEntryInFontTable()
        {
            // The library's own system font is marked first, then each component's fonts, then
            // whatever base marks.
            SchDataFontManager.Instance.SetSaveFlag(this.GetSystemFont());
            for (int i = 0; i < this.componentList.Count(); i++)
            {
                ISchDataComponent component;
                if ((component = this.componentList.Get(i) as ISchDataComponent) != null)
                {
                    component.MarkFontEntryInFontTable();
                }
            }
            base.MarkFontEntryInFontTable();
        }

        /// <summary>
        /// Left empty so the base save path gathers no children here; components are written by
        /// AddToListForSave instead.
        /// </summary>
        protected override void FillChildrenListForSave(System.Collections.Generic.List<ISchDataContainer> list)
        {
        }

        /// <summary>
        /// Only showHiddenPins and description are copied. The identifiers, alwaysShowCD, the
        /// current component and the component list are not.
        /// </summary>
        public override void CopyFieldsTo(ISchDataObject argDataObject)
        {
            base.CopyFieldsTo(argDataObject);
            ISchDataLibrary library = argDataObject as ISchDataLibrary;
            if ((library == null))
            {
                return;
            }
            library.SetShowHiddenPins(this.showHiddenPins);
            library.SetDescription(this.description);
        }

        /// <summary>
        /// Sets up a plain bordered sheet with a custom size and landscape orientation, with
        /// reference zones, title block and hot-spot grid off. Colours come from preferences.
        /// </summary>
        public override void SetDefault(TUnitSystem argUnit)
        {
            base.SetDefault(argUnit);
            this.showHiddenPins = false;
            this.description = string.Empty;
            this.SetReferenceZonesOn(false);
            this.SetTitleBlockOn(false);
            this.SetDocumentBorderStyle(TSheetDocumentBorderStyle.eDocumentBorderStyle_BorderOnly);
            this.SetSheetStyle(TSheetStyle.eSheetE);
            this.SetUseCustomSheet(true);
            this.SetWorkspaceOrientation(TSheetOrientation.eLandscape);
            this.SetBorderOn(true);
            this.SetHotSpotGridOn(false);
            this.SetColor(SchDataColorPreferences.Instance.GetSheetBorder());
            this.SetAreaColor(SchDataColorPreferences.Instance.GetSheetArea());
        }
    }
}
