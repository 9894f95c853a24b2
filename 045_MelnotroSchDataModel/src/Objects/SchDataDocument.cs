/*
 * Holds the sheet-level settings of a schematic document and keeps a lookup from unique id strings
 * to the objects registered in the document. SetDefault fills the grid, sheet, border, zone, font
 * and color fields from fixed values, per-unit tables and the preference singletons. AddObject,
 * RemoveObject and UpdateHandle maintain the id map, while GenerateUniqueId, IsIdUnique and
 * SetHandle read it to hand out and check ids. MoveSpecialObjectsToTop reorders top-level
 * children, and MarkFontEntryInFontTable and CopyFieldsTo extend the base behavior with document
 * fields.
 */
using System.Collections.Generic;
using _RT = RT_SchDataModel;
using Rt_Schem = Rt_Schematic;
using Melnotro.Sch.DataModel.FontManager;
using Melnotro.Sch.DataModel.Iterator;
using Melnotro.Sch.DataModel.Preferences;

namespace Melnotro.Sch.DataModel.Objects
{
    public class SchDataDocument : SchDataParametrizedGroup, _RT.ISchDataDocument
    {
        public SchDataDocument(Rt_Schem.ISch_BasicContainer owner, Rt_Schem.TObjectId objectId)
            : base(owner, objectId)
        {
            // The display unit starts as imperial until SetDefault or SetDisplayUnit changes it,
            // and the id map must exist before any handle is assigned.
            displayUnit = Rt_Schem.TUnit.eImperial;
            handledObjectList = new Dictionary<string, _RT.ISchDataObject>();
        }

        /// <summary>
        /// Plain field accessors; the matching setters below store any value given without range
        /// checks.
        /// </summary>
        public bool GetBorderOn() { return borderOn; }
        public int GetCustomMarginWidth() { return customMarginWidth; }
        public int GetCustomX() { return customX; }
        public int GetCustomXZones() { return customXZones; }
        public int GetCustomY() { return customY; }
        public int GetCustomYZones() { return customYZones; }
        public string GetDataFormat() { return dataFormat; }
        public Rt_Schem.TUnit GetDisplayUnit() { return displayUnit; }
        public Rt_Schem.TSheetDocumentBorderStyle GetDocumentBorderStyle() { return documentBorderStyle; }
        public bool GetHotSpotGridOn() { return hotSpotGridOn; }
        public int GetHotSpotGridSize() { return hotSpotGridSize; }
        public bool GetIsLoading() { return isLoading; }
        public string GetItemRevisionGUID() { return itemRevisionGUID; }
        public int GetMinorVersion() { return minorVersion; }
        public string GetPropsRevisionGUID() { return propsRevisionGUID; }
        public string GetPropsVaultGUID() { return propsVaultGUID; }
        public bool GetReferenceZonesOn() { return referenceZonesOn; }
        public Rt_Schem.TSheetReferenceZoneStyle GetReferenceZoneStyle() { return referenceZoneStyle; }
        public string GetReleaseItemGUID() { return releaseItemGUID; }
        public string GetReleaseVaultGUID() { return releaseVaultGUID; }
        public int GetSheetNumberSpaceSize() { return sheetNumberSpaceSize; }
        public Rt_Schem.TSheetStyle GetSheetStyle() { return sheetStyle; }
        public bool GetShowTemplateGraphics() { return showTemplateGraphics; }
        public bool GetSnapGridOn() { return snapGridOn; }
        public int GetSnapGridSize() { return snapGridSize; }
        public int GetSystemFont() { return systemFont; }
        public string GetTemplateFileName() { return templateFileName; }
        public string GetTemplateItemGUID() { return templateItemGUID; }
        public string GetTemplateRevisionGUID() { return templateRevisionGUID; }
        public string GetTemplateRevisionHRID() { return templateRevisionHRID; }
        public string GetTemplateVaultGUID() { return templateVaultGUID; }
        public string GetTemplateVaultHRID() { return templateVaultHRID; }
        public bool GetTitleBlockOn() { return titleBlockOn; }
        public bool GetUseCustomSheet() { return useCustomSheet; }
        public bool GetVisibleGridOn() { return visibleGridOn; }
        public int GetVisibleGridSize() { return visibleGridSize; }
        public Rt_Schem.TSheetOrientation GetWorkspaceOrientation() { return workspaceOrientation; }

        /// <summary>
        /// Moves each top-level sheet symbol, high-level code symbol and bus sheet interface entry
        /// to the end of the document's child list by calling MoveObjectToEnd on it.
        /// </summary>
        public void MoveSpecialObjectsToTop()
        {
            SchDataIterator iterator = new SchDataIterator(this);
            // Top-level depth keeps nested children out of the iteration, so only direct children
            // of the document are moved.
            iterator.SetDepth(_RT.TLookupDepth.eLookupTopLevel);
            iterator.AddObjectIdFilter(new Rt_Schem.TObjectSet(new Rt_Schem.TObjectId[] {
                Rt_Schem.TObjectId.eSheetSymbol, 
                Rt_Schem.TObjectId.eHighLevelCodeSymbol, 
                Rt_Schem.TObjectId.eBusSheetInterfaceEntry }));

            foreach (_RT.ISchDataObject child in iterator)
            {
                MoveObjectToEnd(child);
            }
        }

        /// <summary>
        /// Setters store the value unchanged; nothing here updates dependent fields or the id map.
        /// </summary>
        public void SetBorderOn(bool value) { borderOn = value; }
        public void SetCustomMarginWidth(int value) { customMarginWidth = value; }
        public void SetCustomX(int value) { customX = value; }
        public void SetCustomXZones(int value) { customXZones = value; }
        public void SetCustomY(int value) { customY = value; }
        public void SetCustomYZones(int value) { customYZones = value; }
        public void SetDataFormat(string value) { dataFormat = value; }
        public void SetDisplayUnit(Rt_Schem.TUnit value) { displayUnit = value; }
        public void SetDocumentBorderStyle(Rt_Schem.TSheetDocumentBorderStyle value) { documentBorderStyle = value; }
        public void SetHotSpotGridOn(bool value) { hotSpotGridOn = value; }
        public void SetHotSpotGridSize(int value) { hotSpotGridSize = value; }
        public void SetIsLoading(bool value) { isLoading = value; }
        public void SetItemRevisionGUID(string value) { itemRevisionGUID = value; }
        /// <summary>
        /// Ignores the argument and always stores the location (0, 0), so the document's origin
        /// stays fixed.
        /// </summary>
        public override void SetLocation(rt_basic.TLocation value) { rt_basic.TLocation nl; nl.X = 0; nl.Y = 0; base.SetLocation(nl); }
        public void SetMinorVersion(int value) { minorVersion = value; }
        public void SetPropsRevisionGUID(string value) { propsRevisionGUID = value; }
        public void SetPropsVaultGUID(string value) { propsVaultGUID = value; }
        public void SetReferenceZonesOn(bool value) { referenceZonesOn = value; }
        public void SetReferenceZoneStyle(Rt_Schem.TSheetReferenceZoneStyle value) { referenceZoneStyle = value; }
        public void SetReleaseItemGUID(string value) { releaseItemGUID = value; }
        public void SetReleaseVaultGUID(string value) { releaseVaultGUID = value; }
        public void SetSheetNumberSpaceSize(int value) { sheetNumberSpaceSize = value; }
        public void SetSheetStyle(Rt_Schem.TSheetStyle value) { sheetStyle = value; }
        public void SetShowTemplateGraphics(bool value) { showTemplateGraphics = value; }
        public void SetSnapGridOn(bool value) { snapGridOn = value; }
        public void SetSnapGridSize(int value) { snapGridSize = value; }
        public void SetSystemFont(int value) { systemFont = value; }
        public void SetTemplateFileName(string value) { templateFileName = value; }
        public void SetTemplateItemGUID(string value) { templateItemGUID = value; }
        public void SetTemplateRevisionGUID(string value) { templateRevisionGUID = value; }
        public void SetTemplateRevisionHRID(string value) { templateRevisionHRID = value; }
        public void SetTemplateVaultGUID(string value) { templateVaultGUID = value; }
        public void SetTemplateVaultHRID(string value) { templateVaultHRID = value; }
        public void SetTitleBlockOn(bool value) { titleBlockOn = value; }
        public void SetUseCustomSheet(bool value) { useCustomSheet = value; }
        public void SetVisibleGridOn(bool value) { visibleGridOn = value; }
        public void SetVisibleGridSize(int value) { visibleGridSize = value; }
        public void SetWorkspaceOrientation(Rt_Schem.TSheetOrientation value) { workspaceOrientation = value; }

        /// <summary>
        /// Flags the document's system font id in the shared font manager for saving, then lets the
        /// base mark the fonts of its own fields.
        /// </summary>
        public override void MarkFontEntryInFontTable()
        {
            SchDataFontManager.Instance.SetSaveFlag(systemFont);
            base.MarkFontEntryInFontTable();
        }

        /// <summary>
        /// After the base copy, copies only the release vault, release item and item revision
        /// GUIDs; a target that is not a document receives just the base fields.
        /// </summary>
        public override void CopyFieldsTo(_RT.ISchDataObject dataObject)
        {
            base.CopyFieldsTo(dataObject);
            _RT.ISchDataDocument doc = dataObject as _RT.ISchDataDocument;
            if (doc == null) return;
            doc.SetReleaseVaultGUID(releaseVaultGUID);
            doc.SetReleaseItemGUID(releaseItemGUID);
            doc.SetItemRevisionGUID(itemRevisionGUID);
        }

        /// <summary>
        /// Resets every sheet setting to its default for the given unit system, running the base
        /// defaults first so the values below win.
        /// </summary>
        public override void SetDefault(Rt_Schem.TUnitSystem unit)
        {
            base.SetDefault(unit);
            // Non-metric grid sizes are fixed products, for example snap and visible grids become
            // 10 * 100000 = 1000000 and the hot-spot grid 4 * 100000 = 400000.
            snapGridSize = 10 * 100000; 
            visibleGridSize = 10 * 100000;  
            hotSpotGridSize = 4 * 100000;   
            snapGridOn = true;
            visibleGridOn = true;
            hotSpotGridOn = true;

            // The display unit comes from preferences unless the unit system is metric, in which
            // case the branch below forces it to metric.
            displayUnit = SchDataPreferences.Instance.GetDefaultUnit();
            if (unit == Rt_Schem.TUnitSystem.eMetric)
            {
                displayUnit = Rt_Schem.TUnit.eMetric;
                // In the metric case these fixed values replace the three grid sizes set above.
                snapGridSize = 1968504;       
                visibleGridSize = 393701;    
                hotSpotGridSize = 787402;      
            }

            documentBorderStyle = Rt_Schem.TSheetDocumentBorderStyle.eSheetBorder;
            sheetStyle = Rt_Schem.TSheetStyle.eSheetSizeA4;
            useCustomSheet = false;
            // Custom sheet size and margin are looked up in per-unit-system tables indexed by the
            // same unit argument.
            customX = Rt_Schem.Consts.cDefaultCustomSizeX_Sheet[unit];
            customY = Rt_Schem.Consts.cDefaultCustomSizeY_Sheet[unit];
            customMarginWidth = Rt_Schem.Consts.cDefaultCustomMarginWidth[unit];
            showTemplateGraphics = false;
            templateFileName = string.Empty;
            borderOn = true;
            referenceZonesOn = true;
            referenceZoneStyle = Rt_Schem.TSheetReferenceZoneStyle.eRefZoneBorder;
            titleBlockOn = true;
            sheetNumberSpaceSize = 12;
            workspaceOrientation = Rt_Schem.TSheetOrientation.eLandscape;
            systemFont = SchDataFontManager.Instance.GetDefaultHorizontalSysFontId();
            // Zone counts use the same scaling as the grids, giving 600000 and 400000.
            customXZones = 6 * 100000;
            customYZones = 4 * 100000;
            releaseVaultGUID = string.Empty;
            releaseItemGUID = string.Empty;
            itemRevisionGUID = string.Empty;
            // Border and area colors are taken from the color preferences at the time of the call.
            SetColor(SchDataColorPreferences.Instance.GetSheetBorder());
            SetAreaColor(SchDataColorPreferences.Instance.GetSheetArea());
        }

        /// <summary>
        /// Draws new ids until one is not a key in the id map, so the result never collides with a
        /// registered object at the time of the call.
        /// </summary>
        public virtual string GenerateUniqueId()
        {
            string generated;
            do
            {
                generated = SchDataUtils.GenerateNewUniqueId();
            } while (handledObjectList.ContainsKey(generated));

            return generated;
        }

        /// <summary>
        /// A null id is stored under the empty string, and registering an id that is already
        /// present replaces the earlier object.
        /// </summary>
        public void AddObject(string uniqueId, _RT.ISchDataObject obj)
        {
            string key = NormalizeUniqueId(uniqueId);
            handledObjectList[key] = obj;
        }

        /// <summary>
        /// Removing an id that is not registered does nothing.
        /// </summary>
        public void RemoveObject(string uniqueId)
        {
            string key = NormalizeUniqueId(uniqueId);
            if (handledObjectList.ContainsKey(key))
            {
                handledObjectList.Remove(key);
            }
        }

        /// <summary>
        /// Registers the object under its current id and then drops the entry for its previous id.
        /// </summary>
        public void UpdateHandle(_RT.ISchDataObject obj, string oldUniqueId)
        {
            AddObject(obj.GetUniqueId(), obj);
            RemoveObject(oldUniqueId);
        }

        /// <summary>
        /// Returns null when no object is registered under the id; a null id looks up the
        /// empty-string key.
        /// </summary>
        public _RT.ISchDataObject GetObjectByUniqueId(string value)
        {
            string key = NormalizeUniqueId(value);
            handledObjectList.TryGetValue(key, out _RT.ISchDataObject ret);
            return ret;
        }

        /// <summary>
        /// An id counts as unique when nothing holds it or when the object holding it is the same
        /// instance as obj, so an object checking its own id gets true.
        /// </summary>
        public bool IsIdUnique(string value, _RT.ISchDataObject obj)
        {
            _RT.ISchDataObject current = GetObjectByUniqueId(value);
            return current == null || (ReferenceEquals(obj, current));
        }

        /// <summary>
        /// Existing child handles are destroyed before new ones are created.
        /// </summary>
        public void RecreateHandles()
        {
            DestroyChildHandles(); 
            CreateChildHandles();
        }

        /// <summary>
        /// A null or empty handle is replaced by a freshly generated id that is not yet in the id
        /// map before it reaches the base.
        /// </summary>
        public override void SetHandle(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                value = GenerateUniqueId();
            }
            
            base.SetHandle(value);
        }

        /// <summary>
        /// Maps null to the empty string so every lookup and store uses a non-null dictionary key.
        /// </summary>
        private static string NormalizeUniqueId(string value)
        {
            return value ?? string.Empty;
        }

        /// <summary>
        /// Maps each registered unique id to its object; the reference is fixed at construction and
        /// only its entries change.
        /// </summary>
        private readonly IDictionary<string, _RT.ISchDataObject> handledObjectList;
        private bool borderOn;
        private int customMarginWidth;
        private int customX;
        private int customXZones;
        private int customY;
        private int customYZones;
        private string dataFormat;
        private Rt_Schem.TUnit displayUnit;
        private Rt_Schem.TSheetDocumentBorderStyle documentBorderStyle;
        private bool hotSpotGridOn;
        private int hotSpotGridSize;
        private bool isLoading;
        private string itemRevisionGUID;
        private int minorVersion;
        private string propsRevisionGUID;
        private string propsVaultGUID;
        private bool referenceZonesOn;
        private Rt_Schem.TSheetReferenceZoneStyle referenceZoneStyle;
        private string releaseItemGUID;
        private string releaseVaultGUID;
        private int sheetNumberSpaceSize;
        private Rt_Schem.TSheetStyle sheetStyle;
        private bool showTemplateGraphics;
        private bool snapGridOn;
        private int snapGridSize;
        private int systemFont;
        private string templateFileName;
        private string templateItemGUID;
        private string templateRevisionGUID;
        private string templateRevisionHRID;
        private string templateVaultGUID;
        private string templateVaultHRID;
        private bool titleBlockOn;
        private bool useCustomSheet;
        private bool visibleGridOn;
        private int visibleGridSize;
        private Rt_Schem.TSheetOrientation workspaceOrientation;
    }
}
