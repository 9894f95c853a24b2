using System;
using System.Runtime.InteropServices;

// Host types of RT_SchDataModel that the parts refer to; members are those the code calls.
namespace RT_SchDataModel
{
    /// <summary>
    /// Base of every object of the schematic data model.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataObject
    {
        void CreateHandle();
        void DestroyHandle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHandle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIgnoreOnLoad();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetInContainer();
        int GetIndexInSheetForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsAccessible();
        Rt_Schematic.TObjectId GetObjectID();
        Rt_Schematic.ISch_BasicContainer GetOwner();
        RT_SchDataModel.ISchDataObject GetOwnerContainer();
        int GetOwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetOwnerIndexForSaveAdditionalList();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleNeeded();
        RT_SchDataModel.ISchDataObject Replicate();
        void SetDefault(Rt_Schematic.TUnitSystem argUnit);
        void SetHandle([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetIgnoreOnLoad([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetInContainer([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIndexInSheetForSave(int argValue);
        void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetOwner(Rt_Schematic.ISch_BasicContainer argValue);
        void SetOwnerContainer(RT_SchDataModel.ISchDataObject argObj);
        void SetOwnerIndexForSave(int argValue);
        void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argValue);
        void UpdateOwner(RT_SchDataModel.ISchDataObjectList argList);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataObjectList
    {
        void Add(RT_SchDataModel.ISchDataObject argObject);
        void Clear();
        int Count();
        void Delete(int argIndex);
        RT_SchDataModel.ISchDataObject Get(int argIndex);
        int IndexOf(RT_SchDataModel.ISchDataObject argObject);
        void Insert(int argIndex, RT_SchDataModel.ISchDataObject argObject);
        void Update(int argIndex, RT_SchDataModel.ISchDataObject argObject);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataComplexText : ISchDataLabel, ISchDataGraphicalObject, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsHidden();
        void SetAutoPosition([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsHidden([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor argValue);
        void SetTextVertAnchor(Rt_Schematic.TTextVertAnchor argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataLabel : ISchDataGraphicalObject, ISchDataObject
    {
        int GetFontID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFormulaText();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsMirrored();
        Rt_Schematic.TTextJustification GetJustification();
        Rt_Schematic.TRotationBy90 GetOrientation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUrl();
        void SetFontID(int argValue);
        void SetFormulaText([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetIsMirrored([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetJustification(Rt_Schematic.TTextJustification argValue);
        void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
        void SetText([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetUrl([MarshalAs(UnmanagedType.BStr)] string argValue);
        void UpdateFontIDFromOrientation([MarshalAs(UnmanagedType.I1)] bool argDisplayAsRotated);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataParameter : ISchDataComplexText, ISchDataLabel, ISchDataGraphicalObject, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAllowDatabaseSynchronize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAllowLibrarySynchronize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAutoPosition();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        int GetFontID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFormulaText();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsHidden();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsMirrored();
        Rt_Schematic.TTextJustification GetJustification();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        Rt_Schematic.TRotationBy90 GetOrientation();
        Rt_Schematic.TParameterType GetParamType();
        Rt_Schematic.TParameter_ReadOnlyState GetReadOnlyState();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText();
        Rt_Schematic.TTextHorzAnchor GetTextHorzAnchor();
        Rt_Schematic.TTextVertAnchor GetTextVertAnchor();
        void SetAllowDatabaseSynchronize([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetAllowLibrarySynchronize([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetAutoPosition([MarshalAs(UnmanagedType.I1)] bool argLBoolean5);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetFontID(int argFontID_);
        void SetFormulaText([MarshalAs(UnmanagedType.BStr)] string argText_);
        void SetIsHidden([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetIsMirrored([MarshalAs(UnmanagedType.I1)] bool argLBoolean6);
        void SetJustification(Rt_Schematic.TTextJustification argLTTextJustification);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetOrientation(Rt_Schematic.TRotationBy90 argLTRotationBy);
        void SetParamType(Rt_Schematic.TParameterType argValue);
        void SetReadOnlyState(Rt_Schematic.TParameter_ReadOnlyState argValue);
        void SetShowName([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetText([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetTextHorzAnchor(Rt_Schematic.TTextHorzAnchor argLTTextHorzAnchor);
        void SetTextVertAnchor(Rt_Schematic.TTextVertAnchor argLTTextVertAnchor);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataParametrizedGroup : ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataAliasList
    {
        void Add([MarshalAs(UnmanagedType.BStr)] string argValue);
        void Assign(RT_SchDataModel.ISchDataAliasList argSource);
        void Clear();
        void Delete(int argIndex);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCommaText();
        int GetCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValue(int argIndex);
        void Remove([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetCommaText([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetValue(int argIndex, [MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataLine : ISchDataGraphicalObject, ISchDataObject
    {
        rt_basic.TLocation GetCorner();
        Rt_Schematic.TLineStyle GetLineStyle();
        Rt_Schematic.TSize GetLineWidth();
        void SetCorner(rt_basic.TLocation argValue);
        void SetLineStyle(Rt_Schematic.TLineStyle argValue);
        void SetLineWidth(Rt_Schematic.TSize argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPolygon : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSolid();
        Rt_Schematic.TSize GetLineWidth();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetTransparent();
        RT_SchDataModel.ISchDataVertices GetVertices();
        void SetIsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetLineStyle(Rt_Schematic.TLineStyle argValue);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetTransparent([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPower : ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        int GetFontID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFormulaText();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsCrossSheetConnector();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsMirrored();
        Rt_Schematic.TTextJustification GetJustification();
        Rt_Schematic.TRotationBy90 GetOrientation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowNetName();
        Rt_Schematic.TPowerObjectStyle GetStyle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetText();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUrl();
        void SetFontID(int argLValue);
        void SetFormulaText([MarshalAs(UnmanagedType.BStr)] string argText_);
        void SetIsCrossSheetConnector([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetOrientation(Rt_Schematic.TRotationBy90 argLTRotationBy);
        void SetShowNetName([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetStyle(Rt_Schematic.TPowerObjectStyle argValue);
        void SetText([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataRectangularGroup : ISchDataGraphicalObject, ISchDataObject
    {
        void SetXSize(int argValue);
        void SetYSize(int argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataRectangularEntryContainer : ISchDataRectangularGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.TSize GetLineWidth();
        int GetXSize();
        int GetYSize();
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetXSize(int argLValue);
        void SetYSize(int argLValue2);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataEvent
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataVertices
    {
        void Add(rt_basic.TLocation argLocation);
        void Assign(RT_SchDataModel.ISchDataVertices argSource);
        void Clear();
        int Count();
        void ExportToFile(RT_SchDataModel.ISchDataSerializer argSerializer);
        rt_basic.TLocation GetLocation(int argIndex);
        void ImportFromFile(RT_SchDataModel.ISchDataSerializer argSerializer, [MarshalAs(UnmanagedType.I1)] bool argIncludeExLocations);
        void Insert(int argIndex, rt_basic.TLocation argLocation);
        void Remove(int argIndex);
        void SetCount(int argValue);
        void SetLocation(int argIndex, rt_basic.TLocation argValue);
        void CopyFrom(RT_SchDataModel.ISchDataVertices argSource, int argStartIndex, int argCount);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSheet : ISchDataDocument, ISchDataContainer, ISchDataObject
    {
        uint GetAreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetBorderOn();
        uint GetColor();
        int GetCustomMarginWidth();
        int GetCustomX();
        int GetCustomXZones();
        int GetCustomY();
        int GetCustomYZones();
        Rt_Schematic.TUnit GetDisplayUnit();
        Rt_Schematic.TSheetDocumentBorderStyle GetDocumentBorderStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetHotSpotGridOn();
        int GetHotSpotGridSize();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetItemRevisionGUID();
        int GetMinorVersion();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropsRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPropsVaultGUID();
        Rt_Schematic.TSheetReferenceZoneStyle GetReferenceZoneStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetReferenceZonesOn();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseVaultGUID();
        int GetSheetNumberSpaceSize();
        Rt_Schematic.TSheetStyle GetSheetStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowHiddenPins();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowTemplateGraphics();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSnapGridOn();
        int GetSnapGridSize();
        int GetSystemFont();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateFileName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateItemGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateRevisionGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateRevisionHRID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTemplateVaultHRID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetTitleBlockOn();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUseCustomSheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetVisibleGridOn();
        int GetVisibleGridSize();
        Rt_Schematic.TSheetOrientation GetWorkspaceOrientation();
        void MarkFontEntryInFontTable();
        void MoveSpecialObjectsToTop();
        void ResetPartsGeneralField();
        void SetAreaColor(uint argAreaColor);
        void SetBorderOn([MarshalAs(UnmanagedType.I1)] bool argBorderOn);
        void SetColor(uint argColor);
        void SetCustomMarginWidth(int argCustomMarginWidth);
        void SetCustomX(int argCustomX);
        void SetCustomXZones(int argCustomXZones);
        void SetCustomY(int argCustomY);
        void SetCustomYZones(int argCustomYZones);
        void SetDataFormat([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetDisplayUnit(Rt_Schematic.TUnit argValue);
        void SetDocumentBorderStyle(Rt_Schematic.TSheetDocumentBorderStyle argBorderStyle);
        void SetHotSpotGridOn([MarshalAs(UnmanagedType.I1)] bool argHotSpotGridOn);
        void SetHotSpotGridSize(int argHotSpotGridSize);
        void SetItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argArgS);
        void SetMinorVersion(int argMinorVersionNumber);
        void SetPropsRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argLString11);
        void SetPropsVaultGUID([MarshalAs(UnmanagedType.BStr)] string argLString10);
        void SetReferenceZoneStyle(Rt_Schematic.TSheetReferenceZoneStyle argLTSheetReferenceZoneStyle);
        void SetReferenceZonesOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean13);
        void SetReleaseItemGUID([MarshalAs(UnmanagedType.BStr)] string argLString2);
        void SetReleaseVaultGUID([MarshalAs(UnmanagedType.BStr)] string argLString);
        void SetSheetStyle(Rt_Schematic.TSheetStyle argInputSheetStyle);
        void SetShowHiddenPins([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetShowTemplateGraphics([MarshalAs(UnmanagedType.I1)] bool argLBoolean14);
        void SetSnapGridOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean7);
        void SetSnapGridSize(int argLValue4);
        void SetSystemFont(int argLValue2);
        void SetTemplateFileName([MarshalAs(UnmanagedType.BStr)] string argFileName);
        void SetTemplateItemGUID([MarshalAs(UnmanagedType.BStr)] string argLString6);
        void SetTemplateRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argLString7);
        void SetTemplateRevisionHRID([MarshalAs(UnmanagedType.BStr)] string argLString9);
        void SetTemplateVaultGUID([MarshalAs(UnmanagedType.BStr)] string argLString5);
        void SetTemplateVaultHRID([MarshalAs(UnmanagedType.BStr)] string argLString8);
        void SetTitleBlockOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean5);
        void SetUseCustomSheet([MarshalAs(UnmanagedType.I1)] bool argLBoolean11);
        void SetVisibleGridOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean9);
        void SetVisibleGridSize(int argLValue5);
        void SetWorkspaceOrientation(Rt_Schematic.TSheetOrientation argWorkspaceOrientation);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataDocument : ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.TUnit GetDisplayUnit();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateUniqueId();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsLoading();
        int GetMinorVersion();
        [return: MarshalAs(UnmanagedType.I1)]
        bool IsIdUnique([MarshalAs(UnmanagedType.BStr)] string argValue, RT_SchDataModel.ISchDataObject argObj);
        void MarkFontEntryInFontTable();
        void SetDataFormat([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetItemRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetReleaseItemGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetReleaseVaultGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataModelDatafileLinkList
    {
        Rt_Schematic.ISch_ModelDatafileLink AddNew();
        void Assign(RT_SchDataModel.ISchDataModelDatafileLinkList argSource);
        void Clear();
        int GetCount();
        Rt_Schematic.ISch_ModelDatafileLink GetItem(int argIndex);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataImplementationMap : ISchDataContainer, ISchDataObject
    {
        void Add(RT_SchDataModel.ISchDataObject argValue0);
        void AddMapDefiner(RT_SchDataModel.ISchDataMapDefiner argMapDefiner);
        void Clear();
        Rt_Schematic.ISch_BasicContainer GetOwner();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataModelEventHandler
    {
        void FinalizeStatus();
        [return: MarshalAs(UnmanagedType.I1)]
        bool HandleEvent(int argCode, RT_SchDataModel.ISchDataEvent argEvent);
        void InitializeStatus([MarshalAs(UnmanagedType.BStr)] string argInfo, int argTotalCount);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFileFormat
    {
        void ExportToFile(RT_SchDataModel.ISchDataSerializer argSerializer, RT_SchDataModel.ISchDataObject argObject);
        void ImportFromFile(RT_SchDataModel.ISchDataSerializer argSerializer, RT_SchDataModel.ISchDataObject argObject);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataBlanket : ISchDataCollapsiblePolygon, ISchDataStraightPolygon, ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetAreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCollapsed();
        uint GetColor();
        rt_basic.TLocation GetCorner();
        Rt_Schematic.TLineStyle GetLineStyle();
        Rt_Schematic.TSize GetLineWidth();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        RT_SchDataModel.ISchDataVertices GetVertices();
        void SetAreaColor(uint argLColor2);
        void SetCollapsed([MarshalAs(UnmanagedType.I1)] bool argLBoolean);
        void SetColor(uint argLColor);
        void SetCorner(rt_basic.TLocation argPCorner);
        void SetLineStyle(Rt_Schematic.TLineStyle argLTLineStyle);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetLocation(rt_basic.TLocation argPLocation);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataBus : ISchDataWire, ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        Rt_Schematic.TSize GetLineWidth();
        uint GetUnderlineColor();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        RT_SchDataModel.ISchDataVertices GetVertices();
        void SetColor(uint argColor_);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetUnderlineColor(uint argLColor2);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataBusEntry : ISchDataLine, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        rt_basic.TLocation GetCorner();
        Rt_Schematic.TSize GetLineWidth();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        void SetColor(uint argColor_);
        void SetCorner(rt_basic.TLocation argCorner_);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetLocation(rt_basic.TLocation argLocation_);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCompileMask : ISchDataCollapsibleRectangle, ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetAreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCollapsed();
        uint GetColor();
        rt_basic.TLocation GetCorner();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        void SetAreaColor(uint argLColor2);
        void SetCollapsed([MarshalAs(UnmanagedType.I1)] bool argLBoolean);
        void SetColor(uint argLColor);
        void SetCorner(rt_basic.TLocation argLTLocation2);
        void SetLocation(rt_basic.TLocation argLTLocation);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataEllipse : ISchDataCircle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetAreaColor();
        uint GetColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSolid();
        Rt_Schematic.TSize GetLineWidth();
        rt_basic.TLocation GetLocation();
        int GetRadius();
        int GetSecondaryRadius();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetTransparent();
        void SetAreaColor(uint argAreaColor_);
        void SetColor(uint argColor_);
        void SetIsSolid([MarshalAs(UnmanagedType.I1)] bool argLBoolean);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetLocation(rt_basic.TLocation argLTLocation);
        void SetRadius(int argLValue);
        void SetSecondaryRadius(int argValue);
        void SetTransparent([MarshalAs(UnmanagedType.I1)] bool argLBoolean2);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataEllipticalArc : ISchDataArc, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        double GetEndAngle();
        Rt_Schematic.TSize GetLineWidth();
        rt_basic.TLocation GetLocation();
        int GetRadius();
        int GetSecondaryRadius();
        double GetStartAngle();
        void SetColor(uint argColor_);
        void SetEndAngle(double argEndAngle_);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetLocation(rt_basic.TLocation argLTLocation);
        void SetRadius(int argLValue);
        void SetSecondaryRadius(int argValue);
        void SetStartAngle(double argLLongInt);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataHarnessEntry : ISchDataBasicEntry, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        int GetDistanceFromTop();
        void SetLocation(rt_basic.TLocation argHarnessEntryLocation);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataHighLevelCodeSymbol : ISchDataSheetSymbol, ISchDataRectangularEntryContainer, ISchDataRectangularGroup, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataHyperlink : ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataImage : ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void ClearData();
        [return: MarshalAs(UnmanagedType.I1)]
        bool DataExists();
        uint GetColor();
        rt_basic.TLocation GetCorner();
        byte[] GetData();
        void GetData(out IntPtr argData, out int argSize);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetEmbedImage();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFileName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSolid();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetKeepAspect();
        Rt_Schematic.TSize GetLineWidth();
        rt_basic.TLocation GetLocation();
        Rt_Schematic.TRotationBy90 GetOrientation();
        Rt_Schematic.ISch_BasicContainer GetOwner();
        void SetColor(uint argColor_);
        void SetCorner(rt_basic.TLocation argCorner_);
        void SetEmbedImage([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetFileName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetIsSolid([MarshalAs(UnmanagedType.I1)] bool argLBoolean);
        void SetKeepAspect([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetLocation(rt_basic.TLocation argLTLocation);
        void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataIterator
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataLibrary : ISchDataDocument, ISchDataContainer, ISchDataObject
    {
        void AddComponent(RT_SchDataModel.ISchDataComponent argValue);
        void AddToListForSave(RT_SchDataModel.ISchDataObjectList argBaseList, RT_SchDataModel.ISchDataObjectList argAdditionalList);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAlwaysShowCD();
        uint GetAreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetBorderOn();
        uint GetColor();
        RT_SchDataModel.ISchDataObjectList GetComponentList();
        RT_SchDataModel.ISchDataComponent GetCurrentComponent();
        int GetCustomX();
        int GetCustomY();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        Rt_Schematic.TUnit GetDisplayUnit();
        Rt_Schematic.TSheetDocumentBorderStyle GetDocumentBorderStyle();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFolderGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLifeCycleDefinitionGUID();
        int GetMinorVersion();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetReferenceZonesOn();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReleaseVaultGUID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRevisionNamingSchemeGUID();
        int GetSheetNumberSpaceSize();
        Rt_Schematic.TSheetStyle GetSheetStyle();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowHiddenPins();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSnapGridOn();
        int GetSnapGridSize();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetTitleBlockOn();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetUseCustomSheet();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetVisibleGridOn();
        int GetVisibleGridSize();
        Rt_Schematic.TSheetOrientation GetWorkspaceOrientation();
        void MarkFontEntryInFontTable();
        void SetAlwaysShowCD([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetAreaColor(uint argLColor2);
        void SetBorderOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean);
        void SetColor(uint argLColor);
        void SetDataFormat([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDisplayUnit(Rt_Schematic.TUnit argValue);
        void SetDocumentBorderStyle(Rt_Schematic.TSheetDocumentBorderStyle argLTSheetDocumentBorderStyle);
        void SetFolderGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetLifeCycleDefinitionGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetMinorVersion(int argMinorversion);
        void SetOwnershipFields(RT_SchDataModel.ISchDataObject argObj);
        void SetReferenceZonesOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean12);
        void SetReleaseVaultGUID([MarshalAs(UnmanagedType.BStr)] string argLString2);
        void SetRevisionNamingSchemeGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSheetStyle(Rt_Schematic.TSheetStyle argLTSheetStyle);
        void SetShowHiddenPins([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetSnapGridOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean6);
        void SetSnapGridSize(int argLValue2);
        void SetTitleBlockOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean4);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argUniqueId);
        void SetUseCustomSheet([MarshalAs(UnmanagedType.I1)] bool argLBoolean10);
        void SetVisibleGridOn([MarshalAs(UnmanagedType.I1)] bool argLBoolean8);
        void SetVisibleGridSize(int argLValue3);
        void SetWorkspaceOrientation(Rt_Schematic.TSheetOrientation argLTSheetOrientation);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataLibraryIterator
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataModel
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataModelEventProcessor
    {
        void HandleObjEvent(Rt_Schematic.ISch_BasicContainer argObjOwner, int argCode, RT_SchDataModel.ISchDataEvent argEventForHandling);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataModelHelper
    {
        void AddLocationTo_GlobalNetLabelLocationsToInvalidate(rt_basic.TLocation argValue0);
        void CalculateWireCrossOvers(SCHInterfaces.ISchVirtualParametersContainer argThis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Component_EditPinsWithSelection(SCHInterfaces.ISchVirtualParametersContainer argThis, RT_SafeInterfaceList.ISafeInterfaceList argSelectedPins);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Component_Import_FromUser(SCHInterfaces.ISchVirtualParametersContainer argThis);
        Rt_Schematic.TSourceChangeAction Component_RunComponentSourceChangedDialog([MarshalAs(UnmanagedType.I1)] bool argAllowSelectNew);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Document_ChooseLocationInteractively(ref rt_basic.TLocation argLocation, [MarshalAs(UnmanagedType.BStr)] string argPrompt);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Document_ChooseRectangleInteractively(ref Basic.TCoordRect argRect, [MarshalAs(UnmanagedType.BStr)] string argPrompt1, [MarshalAs(UnmanagedType.BStr)] string argPrompt2);
        System.IntPtr Document_CreateExpressionEngine(SCHInterfaces.IBasicContainer argThis);
        Rt_Schematic.ISch_HitTest Document_CreateHitTest(SCHInterfaces.IBasicContainer argThis, Rt_Schematic.THitTestMode argTestMode, rt_basic.TLocation argLocation);
        void Document_CreateLibraryFromProject(SCHInterfaces.IBasicContainer argThis, [MarshalAs(UnmanagedType.I1)] bool argLibToProject, [MarshalAs(UnmanagedType.BStr)] string argFileName, [MarshalAs(UnmanagedType.I1)] bool argRunQuiet);
        SCHInterfaces.IViewNotifier Document_CreateLibraryViewNotifier(Rt_Schematic.ISch_BasicContainer argThis);
        SCHInterfaces.IViewNotifier Document_CreateViewNotifier(Rt_Schematic.ISch_BasicContainer argThis);
        SCHInterfaces.ISch_SelectionFilter Document_CreateSelectionFilter();
        SCHInterfaces.ISchExpressionManager Document_GetExpressionManager(SCHInterfaces.IBasicContainer argThis);
        void Document_Navigate_Clear(SCHInterfaces.IBasicContainer argThis);
        void Document_RedrawTo(SCHInterfaces.IBasicContainer argThis, object argGraphicCanvas, int argPrintKind, int argPrintWhat);
        void Document_RedrawToDC(SCHInterfaces.IBasicContainer argThis, System.IntPtr argDC, int argPrintKind, int argPrintWhat);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Document_UpdatePartsToLatestRevision(SCHInterfaces.IBasicContainer argThis, Rt_Schematic.TUpdatePartTarget argTarget, object argContextObject, [MarshalAs(UnmanagedType.I1)] bool argNeedConfirm, [MarshalAs(UnmanagedType.I1)] bool argClearMessages, out int argUpdatedCount, out int argCurrentCount, out int argErrorCount);
        void Document_Zoom_Underlined(SCHInterfaces.IBasicContainer argThis, object argWire, uint argUnderlineColor);
        void FileCache_CacheDDBLibraryDocument([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] ref string argFilePath);
        void FreeObject(System.IntPtr argExpressionEngine);
        void FreeWrapper(object argWrapper);
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCoord(ref int argTemp, Rt_Schematic.TUnit argValue1, [MarshalAs(UnmanagedType.BStr)] string argValue2);
        Rt_Schematic.TFileKind GetFileKindFromFileName([MarshalAs(UnmanagedType.BStr)] string argFilePath);
        RT_Workspace.INet GetHarnessNetFromHarnessNetObject(Rt_Schematic.ISch_GraphicalObject argThis);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNetNameForObject(Rt_Schematic.ISch_GraphicalObject argConnectedObject);
        [return: MarshalAs(UnmanagedType.BStr)]
        string Image_InsertPicture([MarshalAs(UnmanagedType.BStr)] string argEmpty);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Implementation_Map_Import_FromUser(Rt_Schematic.ISch_BasicContainer argThis, [MarshalAs(UnmanagedType.I1)] bool argAllowOneToMany);
        [return: MarshalAs(UnmanagedType.I1)]
        bool MapDefiner_Import_FromUser(SCHInterfaces.IBasicContainer argThis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool NoERC_Import_FromUser(SCHInterfaces.IBasicContainer argThis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Polyline_Import_FromUser(SCHInterfaces.IBasicContainer argThis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Polyline_Import_FromUser_Vertex(SCHInterfaces.IBasicContainer argThis, int argVertexIndex);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Polyline_Import_FromUser_VertexReadOnly(SCHInterfaces.IBasicContainer argThis);
        void ResetAllDocumentsNetColorsCache(object argProject);
        Rt_Schematic.ISch_LibraryValidator SchLib_CreateLibraryValidator(Rt_Schematic.ISch_BasicContainer argThis);
        SCHInterfaces.ISch_SelectionFilter SchLib_CreateSelectionFilter();
        Rt_Schematic.ISch_LibraryRuleChecker SchLib_LibraryRuleChecker_Create(Rt_Schematic.ISch_BasicContainer argThis);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SchLib_ShowLibraryEditorWorkSpace(Rt_Schematic.ISch_BasicContainer argThis, [MarshalAs(UnmanagedType.I1)] bool argForceLinkToVault);
        void ServerDocument_ClearUndoRedoStacks(SCHInterfaces.ISCH_DocumentInterface argServerDocument);
        void SetCommandShowStatus([MarshalAs(UnmanagedType.I1)] bool argValue0);
        [return: MarshalAs(UnmanagedType.I1)]
        bool SheetSymbol_SelectSchSheetFileName(SCHInterfaces.IBasicContainer argThis, object argPath, [MarshalAs(UnmanagedType.BStr)] out string argFileName);
        void TIntelligentWire_GetHotObjectsFromHotSpots(SCHInterfaces.ISchDocument argDocument, SCHInterfaces.IHotSpotArray argValue1, rt_basic.IInterfaceList argHotWireArray, rt_basic.IInterfaceList argHotBusArray, rt_basic.IInterfaceList argHotWireObjectArray, rt_basic.IInterfaceList argHotBusObjectArray, rt_basic.IInterfaceList argHotBusOnBusEntryArray, rt_basic.IInterfaceList argHotBusEntryArray);
        SCHInterfaces.IGraphicalObject TIntelligentWire_GetObjectAtInitialVertex(SCHInterfaces.IBasicContainer argThis, SCHInterfaces.ISchDocument argSchDocument);
        void TIntelligentWire_SetStateFromStartLocation(SCHInterfaces.IBasicContainer argThis, SCHInterfaces.ISchDocument argSchDocument);
        [return: MarshalAs(UnmanagedType.I1)]
        bool VFS_FileExists([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
        [return: MarshalAs(UnmanagedType.I1)]
        bool gv_DocumentLineList_GetLinesByLocation(rt_basic.TLocation argIndex, rt_basic.IInterfaceList argLines, [MarshalAs(UnmanagedType.I1)] bool argValue2);
        // Drops onto a sheet: a device sheet symbol made from its placement parameters, the
        // revision path of a managed sheet, the use of an item revision, other dragged objects.
        object CreateDeviceSheet(SCHInterfaces.ISchDocument argDocument, [MarshalAs(UnmanagedType.BStr)] string argParameters);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentRevisionFromGUIDs([MarshalAs(UnmanagedType.BStr)] string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argProjectPath, [MarshalAs(UnmanagedType.BStr)] string argEmpty);
        void SendStatisticUseItemRevision([MarshalAs(UnmanagedType.BStr)] string argVaultGuid, [MarshalAs(UnmanagedType.BStr)] string argRevisionGuid, [MarshalAs(UnmanagedType.BStr)] string argEmpty);
        void HandleDropOtherObjects(SCHInterfaces.ISchDocument argDocument, RT_DragDrop.IDragDropObject argDragDropObject);
        void HandleMoveOtherObjects(SCHInterfaces.ISchDocument argDocument, RT_DragDrop.IDragDropObject argDragDropObject);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataNoERC : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        RT_SchDataModel.ISchDataConnectionPairArray GetConnectionPairsToSuppress();
        RT_Workspace.TErrorKindSet GetErrorKindSetToSuppress();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsActive();
        rt_basic.TLocation GetLocation();
        Rt_Schematic.TRotationBy90 GetOrientation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetSuppressAll();
        Rt_Schematic.TNoERCSymbol GetSymbol();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        void SetColor(uint argColor_);
        void SetErrorKindSetToSuppress(ref RT_Workspace.TErrorKindSet argValue);
        void SetIsActive([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetLocation(rt_basic.TLocation argLocation_);
        void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
        void SetSuppressAll([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetSymbol(Rt_Schematic.TNoERCSymbol argValue);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPin : ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefaultValue();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDescription();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignator();
        uint GetDesignatorCustomColor();
        int GetDesignatorCustomFontID();
        int GetDesignatorCustomPositionMargin();
        Rt_Schematic.TPinTextRotationAnchor GetDesignatorCustomRotationAnchor();
        Rt_Schematic.TRotationBy90 GetDesignatorCustomRotationRelative();
        Rt_Schematic.TPinItemMode GetDesignatorFontMode();
        Rt_Schematic.TPinItemMode GetDesignatorPositionMode();
        RT_Workspace.TPinElectrical GetElectrical();
        Rt_Schematic.TStdLogicState GetFormalType();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetGraphicallyLocked();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHiddenNetName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsAccessible();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsHidden();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        uint GetNameCustomColor();
        int GetNameCustomFontID();
        int GetNameCustomPositionMargin();
        Rt_Schematic.TPinTextRotationAnchor GetNameCustomRotationAnchor();
        Rt_Schematic.TRotationBy90 GetNameCustomRotationRelative();
        Rt_Schematic.TPinItemMode GetNameFontMode();
        Rt_Schematic.TPinItemMode GetNamePositionMode();
        Rt_Schematic.TRotationBy90 GetOrientation();
        int GetOwnerIndexForSave();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetOwnerIndexForSaveAdditionalList();
        byte GetOwnerPartDisplayMode();
        int GetOwnerPartId();
        int GetPinLength();
        int GetPinPackageLength();
        double GetPropagationDelay();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowDesignator();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowName();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSwapIdPair();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSwapIdPartAndPartPin();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSwapIdPin();
        Rt_Schematic.TIeeeSymbol GetSymbolInner();
        Rt_Schematic.TIeeeSymbol GetSymbolInnerEdge();
        Rt_Schematic.TSize GetSymbolLineWidth();
        Rt_Schematic.TIeeeSymbol GetSymbolOuter();
        Rt_Schematic.TIeeeSymbol GetSymbolOuterEdge();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        void MoveByXY(int argX, int argY);
        void Remove(RT_SchDataModel.ISchDataObject argChild);
        void SetColor(uint argColor_);
        void SetDefaultValue([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDescription([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDesignator([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetDesignatorCustomColor(uint argValue);
        void SetDesignatorCustomFontID(int argValue);
        void SetDesignatorCustomPositionMargin(int argValue);
        void SetDesignatorCustomRotationAnchor(Rt_Schematic.TPinTextRotationAnchor argValue);
        void SetDesignatorCustomRotationRelative(Rt_Schematic.TRotationBy90 argValue);
        void SetDesignatorFontMode(Rt_Schematic.TPinItemMode argValue);
        void SetDesignatorPositionMode(Rt_Schematic.TPinItemMode argValue);
        void SetElectrical(RT_Workspace.TPinElectrical argValue);
        void SetFormalType(Rt_Schematic.TStdLogicState argValue);
        void SetGraphicallyLocked([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetHandle([MarshalAs(UnmanagedType.BStr)] string argValue0);
        void SetHiddenNetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetIsAccessible([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetIsHidden([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetLocation(rt_basic.TLocation argLTLocation);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetNameCustomColor(uint argValue);
        void SetNameCustomFontID(int argValue);
        void SetNameCustomPositionMargin(int argValue);
        void SetNameCustomRotationAnchor(Rt_Schematic.TPinTextRotationAnchor argValue);
        void SetNameCustomRotationRelative(Rt_Schematic.TRotationBy90 argValue);
        void SetNameFontMode(Rt_Schematic.TPinItemMode argValue);
        void SetNamePositionMode(Rt_Schematic.TPinItemMode argValue);
        void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
        void SetOwnerIndexForSave(int argLLongInt2);
        void SetOwnerIndexForSaveAdditionalList([MarshalAs(UnmanagedType.I1)] bool argValue0);
        void SetOwnerPartDisplayMode(byte argLByte2);
        void SetOwnerPartId(int argLShortInt2);
        void SetPinLength(int argValue);
        void SetPinPackageLength(int argValue);
        void SetPropagationDelay(double argValue);
        void SetSelectionMemoryFlags(byte argResult);
        void SetShowDesignator([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetShowName([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetSwapIdPair([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSwapIdPartAndPartPin([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSwapIdPin([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetSymbolInner(Rt_Schematic.TIeeeSymbol argValue);
        void SetSymbolInnerEdge(Rt_Schematic.TIeeeSymbol argValue);
        void SetSymbolLineWidth(Rt_Schematic.TSize argValue);
        void SetSymbolOuter(Rt_Schematic.TIeeeSymbol argValue);
        void SetSymbolOuterEdge(Rt_Schematic.TIeeeSymbol argValue);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString21);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPort : ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.THorizontalAlign GetAlignment();
        uint GetAreaColor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAutoSize();
        Rt_Schematic.TSize GetBorderWidth();
        uint GetColor();
        int GetFontID();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetHarnessType();
        int GetHeight();
        Rt_Schematic.TPortIO GetIOType();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        Rt_Schematic.TPortArrowStyle GetStyle();
        uint GetTextColor();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        int GetWidth();
        void SetAlignment(Rt_Schematic.THorizontalAlign argValue);
        void SetAreaColor(uint argAreaColor_);
        void SetAutoSize([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetBorderWidth(Rt_Schematic.TSize argValue);
        void SetColor(uint argColor_);
        void SetFontID(int argValue);
        void SetHarnessType([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetHeight(int argValue);
        void SetIOType(Rt_Schematic.TPortIO argValue);
        void SetLocation(rt_basic.TLocation argLocation_);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argValue);
        void SetStyle(Rt_Schematic.TPortArrowStyle argValue);
        void SetTextColor(uint argValue);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString3);
        void SetWidth(int argValue);
}

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPreferences
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataProbe : ISchDataParameterSet, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();
        Rt_Schematic.TRotationBy90 GetOrientation();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        void SetColor(uint argLColor);
        void SetLocation(rt_basic.TLocation argPLocation);
        void SetName([MarshalAs(UnmanagedType.BStr)] string argLString);
        void SetOrientation(Rt_Schematic.TRotationBy90 argLTRotationBy);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString2);
}

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataRectangle : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetAreaColor();
        uint GetColor();
        rt_basic.TLocation GetCorner();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSolid();
        Rt_Schematic.TSize GetLineWidth();
        rt_basic.TLocation GetLocation();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetTransparent();
        void SetAreaColor(uint argAreaColor_);
        void SetColor(uint argColor_);
        void SetCorner(rt_basic.TLocation argValue);
        void SetIsSolid([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetLocation(rt_basic.TLocation argLTLocation);
        void SetTransparent([MarshalAs(UnmanagedType.I1)] bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSerializer
    {
        void DoFinalize();
        void EndStream();
        void ExportDistanceFromTop(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ASCIIOnlyByte(byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ASCIIOnlyColor(uint argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ASCIIOnlyCoord(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ASCIIOnlyDouble(double argValue, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ASCIIOnlyFontID(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ASCIIOnlyString([MarshalAs(UnmanagedType.BStr)] string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Angle(double argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Binary(byte[] argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Boolean([MarshalAs(UnmanagedType.I1)] bool argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Boolean_WithDefault([MarshalAs(UnmanagedType.I1)] bool argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Byte(byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Color(uint argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Coord(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_DisplayMode(byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_DisplayUnit(Rt_Schematic.TUnit argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_DynamicString([MarshalAs(UnmanagedType.BStr)] string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ErrorKindSet(ref RT_Workspace.TErrorKindSet argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_FontID(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_HorizontalAlign(Rt_Schematic.THorizontalAlign argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_IeeeSymbol(Rt_Schematic.TIeeeSymbol argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Instruction(byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_InstructionEx(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_LeftRightSide(Rt_Schematic.TLeftRightSide argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_LineShape(Rt_Schematic.TLineShape argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_LineStyle(Rt_Schematic.TLineStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_LongInt(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_NoERCSymbol(Rt_Schematic.TNoERCSymbol argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ParameterKind(Rt_Schematic.TParameterType argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ParameterReadOnlyState(Rt_Schematic.TParameter_ReadOnlyState argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ParameterSetStyle(Rt_Schematic.TParameterSetStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_PinElectrical(RT_Workspace.TPinElectrical argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_PortArrowStyle(Rt_Schematic.TPortArrowStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_PortIO(Rt_Schematic.TPortIO argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_PowerObjectStyle(Rt_Schematic.TPowerObjectStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ReferenceZoneStyle(Rt_Schematic.TSheetReferenceZoneStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_RotationBy90(Rt_Schematic.TRotationBy90 argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_SheetDocumentBorderStyle(Rt_Schematic.TSheetDocumentBorderStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_SheetOrientation(Rt_Schematic.TSheetOrientation argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_ShortInt(int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Size(Rt_Schematic.TSize argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_String([MarshalAs(UnmanagedType.BStr)] string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_Text([MarshalAs(UnmanagedType.BStr)] string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_TextHorizontalAnchor(Rt_Schematic.TTextHorzAnchor argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_TextJustification(Rt_Schematic.TTextJustification argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Export_TextVerticalAnchor(Rt_Schematic.TTextVertAnchor argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void FindCloseStream();
        [return: MarshalAs(UnmanagedType.I1)]
        bool FindFirstStream([MarshalAs(UnmanagedType.BStr)] string argName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool FindNextStream();
        void Flush();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetBreakLongLines();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsBOC();
        RT_SchDataModel.TSerializerType GetSerializerType();
        void ImportDistanceFromTop(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ASCIIOnlyByte(ref byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ASCIIOnlyColor(ref uint argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ASCIIOnlyCoord(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ASCIIOnlyDouble(ref double argValue, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ASCIIOnlyFontID(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ASCIIOnlyString([MarshalAs(UnmanagedType.BStr)] ref string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Angle(ref double argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Binary(out byte[] argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Boolean([MarshalAs(UnmanagedType.I1)] ref bool argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Boolean_WithDefault([MarshalAs(UnmanagedType.I1)] ref bool argN, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.I1)] bool argDefault);
        void Import_Byte(ref byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Color(ref uint argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Coord(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Coord_WithDefault(out int argN, [MarshalAs(UnmanagedType.BStr)] string argName, int argDefault);
        void Import_DisplayMode(ref byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_DisplayUnit(ref Rt_Schematic.TUnit argN, [MarshalAs(UnmanagedType.BStr)] string argName, Rt_Schematic.TUnit argDefault);
        void Import_DynamicString([MarshalAs(UnmanagedType.BStr)] ref string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ErrorKindSet_WithDefault(ref RT_Workspace.TErrorKindSet argN, [MarshalAs(UnmanagedType.BStr)] string argName, ref RT_Workspace.TErrorKindSet argDefault);
        [return: MarshalAs(UnmanagedType.I1)]
        bool Import_FontID(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_FullLine([MarshalAs(UnmanagedType.BStr)] out string argData, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_HorizontalAlign(ref Rt_Schematic.THorizontalAlign argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_IeeeSymbol(ref Rt_Schematic.TIeeeSymbol argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Instruction(ref byte argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_InstructionEx(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_LeftRightSide(ref Rt_Schematic.TLeftRightSide argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_LineShape(ref Rt_Schematic.TLineShape argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_LineStyle(ref Rt_Schematic.TLineStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_LongInt(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_NoERCSymbol(ref Rt_Schematic.TNoERCSymbol argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ParameterKind(ref Rt_Schematic.TParameterType argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ParameterReadOnlyState(ref Rt_Schematic.TParameter_ReadOnlyState argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ParameterSetStyle(ref Rt_Schematic.TParameterSetStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_PinElectrical(ref RT_Workspace.TPinElectrical argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_PortArrowStyle(ref Rt_Schematic.TPortArrowStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_PortIO(ref Rt_Schematic.TPortIO argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_PowerObjectStyle(ref Rt_Schematic.TPowerObjectStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ReferenceZoneStyle(ref Rt_Schematic.TSheetReferenceZoneStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName, Rt_Schematic.TSheetReferenceZoneStyle argDefault);
        void Import_RotationBy90(ref Rt_Schematic.TRotationBy90 argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_SheetDocumentBorderStyle(ref Rt_Schematic.TSheetDocumentBorderStyle argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_SheetOrientation(ref Rt_Schematic.TSheetOrientation argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_ShortInt(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_Size(ref Rt_Schematic.TSize argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_String([MarshalAs(UnmanagedType.BStr)] ref string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_StringWithSpaces([MarshalAs(UnmanagedType.BStr)] ref string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_String_WithDefault([MarshalAs(UnmanagedType.BStr)] ref string argN, [MarshalAs(UnmanagedType.BStr)] string argName, [MarshalAs(UnmanagedType.BStr)] string argDefault);
        void Import_Text([MarshalAs(UnmanagedType.BStr)] ref string argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_TextHorizontalAnchor(ref Rt_Schematic.TTextHorzAnchor argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_TextJustification(ref Rt_Schematic.TTextJustification argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Import_TextVerticalAnchor(ref Rt_Schematic.TTextVertAnchor argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        void Peek_Instruction(ref int argN, [MarshalAs(UnmanagedType.BStr)] string argName);
        int Position();
        void Seek(int argPosition);
        void SetBreakLongLines([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetIsBOC([MarshalAs(UnmanagedType.I1)] bool argValue);
        void SetUseMBCS([MarshalAs(UnmanagedType.I1)] bool argValue);
        int Size();
        void StartStream([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName);
        [return: MarshalAs(UnmanagedType.I1)]
        bool StreamExists([MarshalAs(UnmanagedType.BStr)] string argSection, [MarshalAs(UnmanagedType.BStr)] string argName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataWire : ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        uint GetColor();
        Rt_Schematic.TSize GetLineWidth();
        Rt_Schematic.ISch_BasicContainer GetOwner();
        uint GetUnderlineColor();
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();
        RT_SchDataModel.ISchDataVertices GetVertices();
        void SetColor(uint argColor_);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetUnderlineColor(uint argValue);
        void SetUniqueId([MarshalAs(UnmanagedType.BStr)] string argLString);
    }

    /// <summary>
    /// Versions of the schematic file formats. The callers' spellings of the two formats this data
    /// model reads and writes are aliases of eSchV4 and eV5; the older format revisions the engine
    /// objects check during conversions keep values of their own.
    /// </summary>
    public enum TFileFormatVersion
    {
        eSchV4 = 0,
        eV5 = 1,
        Version4 = eSchV4,
        _4 = eSchV4,
        _V4 = eSchV4,
        eVersion4 = eSchV4,
        eVersionV4 = eSchV4,
        eFFV_AD12 = eSchV4,
        Sch = eSchV4,
        FileFormatVersion50 = eV5,
        _V5 = eV5,
        eFF_V5 = eV5,
        eFileFormatVersion5 = eV5,
        eVersion5 = eV5,
        efvSchV5 = eV5,
        v05 = eV5,
        eLatest = eV5,
        eFFV_AD13 = eV5,
        sffvSchPublic = eV5,
        NON_FILE_SPECIFIC = 2,
        cSchFileFormatVersionNone = 3,
        eDesignerPcb = 4,
        eDocumentSaveFormat = 5,
        eFileFormatVersion_1_0 = 6,
        eFileFormatVersion_2_0 = 7,
        eFileFormatVersion_3_0 = 8,
        eFileFormatVersion_Cylelor99Se = 9,
        eFileFormat_Flint = 10,
        file_format_9_3_1_8915 = 11,
    }

    /// <summary>
    /// How far a data iterator descends: the first level (direct children) only, all levels, or
    /// all levels below containers that pass the filters. The callers' many spellings are
    /// aliases of these by meaning; ifheNone is kept apart for the ISch_Iterator "no depth"
    /// setting and, like every non-recursive value, iterates the direct children.
    /// </summary>
    public enum TLookupDepth
    {
        eLookupFirstLevel = 0,
        eLookupAllLevels = 1,
        eLookupFilteredLevels = 2,
        ifheNone = 3,
        // Names the callers use for these members.
        cSchDataLookupDepthOne = eLookupFirstLevel,
        cSchDataLookupDepthThree = eLookupFirstLevel,
        eAllChildren = eLookupAllLevels,
        eAllOwners = eLookupFirstLevel,
        eAnyChild = eLookupFirstLevel,
        eChildObjects = eLookupFirstLevel,
        eChildren = eLookupFirstLevel,
        eDepGetImmediateChildren = eLookupFirstLevel,
        eDepLookIntoChildObject = eLookupAllLevels,
        eDepthEqualsOne = eLookupFirstLevel,
        eDepthWhole = eLookupAllLevels,
        eDIRECT = eLookupFirstLevel,
        eDirectChildren = eLookupFirstLevel,
        eExcludeRecursiveOwner = eLookupFirstLevel,
        eFILTERED = eLookupFilteredLevels,
        eImmediateChildren = eLookupFirstLevel,
        eLD_Children = eLookupFirstLevel,
        eLD_DirectedChildren = eLookupFirstLevel,
        eLegacy_OnlyImmediateChildren = eLookupFirstLevel,
        eLookDepthChild = eLookupFirstLevel,
        eLookDepthCurrent = eLookupFirstLevel,
        eLookIn = eLookupFirstLevel,
        eLookupChildren = eLookupFirstLevel,
        eLookupDeep = eLookupAllLevels,
        eLookupDepth_All = eLookupAllLevels,
        eLookupDepth_Children = eLookupFirstLevel,
        eLookupDepth_DirectChildrenOnly = eLookupFirstLevel,
        eLookupTopLevel = eLookupFirstLevel,
        eOnlyImmediateChildren = eLookupFirstLevel,
        eRECURSIVE = eLookupAllLevels,
        eSelf = eLookupFirstLevel,
        eSimpleChildren = eLookupFirstLevel,
        eThisObject = eLookupFirstLevel,
        eTopLevel = eLookupFirstLevel,
        ifheAll = eLookupAllLevels,
        ifheOne = eLookupFirstLevel,
        LD_ChildAll = eLookupAllLevels,
        LOOKUP_Simple = eLookupFirstLevel,
        PartEx = eLookupFirstLevel,
        RETURN_THIS_OBJECT = eLookupFirstLevel,
        RootUnderPort = eLookupFirstLevel,
        smDefault = eLookupFirstLevel,
        This = eLookupFirstLevel,
        eIterateSubPrims = eLookupAllLevels,
    }

    /// <summary>
    /// Serializers of the data model (SchDataModel.GetSerializer): binary, the read-only V4 ASCII
    /// reader, parameter records in binary and in ASCII, and JSON. The spellings callers use,
    /// including the types the serializers report, are aliases of these five; the XML, library
    /// package and pickle formats keep values of their own.
    /// </summary>
    public enum TSerializerType
    {
        eBinary = 0,
        eAscii = 1,
        eParameters = 2,
        eParametersAscii = 3,
        eJson = 4,
        // Names the callers use for these members.
        ST_Binary = eBinary,
        eSerializerBinary = eBinary,
        eSerializer_Binary = eBinary,
        stBinary = eBinary,
        uBinary = eBinary,
        SchStandardSerializer = eBinary,
        ST_AsciiNet = eAscii,
        SchAsciiSerializer = eAscii,
        ST_Param = eParameters,
        SchParamSerializer = eParameters,
        ST_ASCII = eParametersAscii,
        ST_AsciiDelphi = eParametersAscii,
        stAscii = eParametersAscii,
        stText = eParametersAscii,
        eSerializerText = eParametersAscii,
        ST_JSON = eJson,
        ST_Json = eJson,
        stJson = eJson,
        uJSON = eJson,
        AOJSONB = 5,
        AOXML = 6,
        uXML = 7,
        eSerializer_XML = 8,
        LibData = 9,
        LibPackage = 10,
        Pickle = 11,
        efsLib = 12,
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataMapDefiner : ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignatorInterface();
        RT_SchDataModel.ISchDataImplementationDesignatorList GetImplementationDesignatorList();
        void SetDesignatorInterface([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCircle : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetIsSolid(bool argValue);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetRadius(int argValue);
        void SetTransparent(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataClipBoardContainer : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataStraightPolygon : ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetCorner(rt_basic.TLocation value);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCollapsiblePolygon : ISchDataStraightPolygon, ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetCollapsed(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCollapsibleRectangle : ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetCollapsed(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataColorPreferences
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCommentThread : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetCorner(rt_basic.TLocation value);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCommentThreadChild : ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataCommentThreadNote : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetCorner(rt_basic.TLocation value);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataImportExportEvent : ISchDataEvent
    {
        TFileFormatVersion GetVersion();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataUpdateComponentListEvent : ISchDataEvent
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataIteratorFilter
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool ObjectPassFilter(RT_SchDataModel.ISchDataObject dataObject);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataJunction : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetLocked();
        Rt_Schematic.TSize GetSize();
        void SetLocked(bool argValue);
        void SetSize(Rt_Schematic.TSize argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataNetLabel : ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataTextFrame : ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.THorizontalAlign GetAlignment();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetClipToRect();
        string GetEncodedText();
        int GetFontID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowBorder();
        string GetText();
        uint GetTextColor();
        int GetTextMargin();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetWordWrap();
        void SetAlignment(Rt_Schematic.THorizontalAlign argValue);
        void SetClipToRect(bool argValue);
        void SetEncodedText(string argValue);
        void SetFontID(int argValue);
        void SetShowBorder(bool argValue);
        void SetText(string argValue);
        void SetTextColor(uint argValue);
        void SetTextMargin(int argValue);
        void SetWordWrap(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataNote : ISchDataTextFrame, ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.THorizontalAlign GetAlignment();
        string GetAuthor();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetClipToRect();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetCollapsed();
        string GetEncodedText();
        int GetFontID();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowBorder();
        uint GetTextColor();
        int GetTextMargin();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetWordWrap();
        void SetAlignment(Rt_Schematic.THorizontalAlign argValue);
        void SetAuthor(string argValue);
        void SetClipToRect(bool argValue);
        void SetCollapsed(bool argValue);
        void SetEncodedText(string argValue);
        void SetFontID(int argValue);
        void SetShowBorder(bool argValue);
        void SetTextColor(uint argValue);
        void SetTextMargin(int argValue);
        void SetWordWrap(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataOpenBusDesignator : ISchDataParameter, ISchDataComplexText, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataOpenBusLink : ISchDataBezier, ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetPortIn(string argValue);
        void SetPortOut(string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataOpenBusPinGroup : ISchDataContainer, ISchDataObject
    {
        void SetDesignator(string argValue);
        void SetHarnessType(string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataOpenBusPort : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        void SetAddrBase(int argValue);
        void SetAddrDecodeWidth(int argValue);
        void SetAddrMode(int argValue);
        void SetAddrWidth(int argValue);
        void SetCaption(string argValue);
        void SetDataWidth(int argValue);
        void SetHasInputData(bool argValue);
        void SetHasOutputData(bool argValue);
        void SetHasSelectLines(bool argValue);
        void SetHasText(bool argValue);
        void SetIndex(int argValue);
        void SetLinkId(string argValue);
        void SetNumber(int argValue);
        void SetPortType(Rt_Schematic.TOpenBusPortType argValue);
        void SetPosition(float argValue);
        void SetPrefix(string argValue);
        void SetSide(Rt_Schematic.TOpenBusPortSide argValue);
        void SetZeroDelay(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataParameterList : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataParameterSet : ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        string GetName();
        Rt_Schematic.TRotationBy90 GetOrientation();
        Rt_Schematic.TParameterSetStyle GetStyle();
        void SetName(string argValue);
        void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
        void SetStyle(Rt_Schematic.TParameterSetStyle argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPie : ISchDataArc, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSolid();
        void SetIsSolid(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataPolyline : ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.TLineShape GetEndLineShape();
        Rt_Schematic.TSize GetLineShapeSize();
        Rt_Schematic.TLineStyle GetLineStyle();
        Rt_Schematic.TLineShape GetStartLineShape();
        void SetEndLineShape(Rt_Schematic.TLineShape argValue);
        void SetLineShapeSize(Rt_Schematic.TSize argValue);
        void SetStartLineShape(Rt_Schematic.TLineShape argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataRTFLink : ISchDataRectangularEntryContainer, ISchDataRectangularGroup, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Boolean GetCollapsed();
        String GetRTFFileName();
        void SetCollapsed(Boolean argValue);
        void SetComment(RT_SchDataModel.ISchDataParameter argValue);
        void SetRTFFileName(String argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataRichTextDocument : ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowBorder();
        void SetShowBorder(bool argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataRoundRectangle : ISchDataRectangle, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        int GetCornerXRadius();
        int GetCornerYRadius();
        void SetCornerXRadius(int argValue);
        void SetCornerYRadius(int argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSchGrid : ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSheetEntry : ISchDataBasicEntry, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        Rt_Schematic.TArrowKind GetArrowKind();
        Rt_Schematic.TPortIO GetIOType();
        Rt_Schematic.TPortArrowStyle GetStyle();
        void SetArrowKind(Rt_Schematic.TArrowKind argValue);
        void SetIOType(Rt_Schematic.TPortIO argValue);
        void SetStyle(Rt_Schematic.TPortArrowStyle argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSheetFileName : ISchDataComplexText, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAutoPosition();
        Rt_Schematic.TTextHorzAnchor GetTextHorzAnchor();
        Rt_Schematic.TTextVertAnchor GetTextVertAnchor();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSheetName : ISchDataComplexText, ISchDataLabel, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetAutoPosition();
        Rt_Schematic.TTextHorzAnchor GetTextHorzAnchor();
        Rt_Schematic.TTextVertAnchor GetTextVertAnchor();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSheetSymbol : ISchDataRectangularEntryContainer, ISchDataRectangularGroup, ISchDataParametrizedGroup, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        string GetDesignItemId();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSolid();
        string GetItemGUID();
        string GetRevisionGUID();
        RT_SchDataModel.ISchDataSheetFileName GetSheetFileName();
        RT_SchDataModel.ISchDataSheetName GetSheetName();
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetShowHiddenFields();
        string GetSourceLibraryName();
        Rt_Schematic.TSheetSymbolType GetSymbolType();
        string GetVaultGUID();
        void SetDesignItemId(string argValue);
        void SetIsSolid(bool argValue);
        void SetItemGUID(string argValue);
        void SetRevisionGUID(string argValue);
        void SetSheetFileName(RT_SchDataModel.ISchDataSheetFileName argValue);
        void SetSheetName(RT_SchDataModel.ISchDataSheetName argValue);
        void SetShowHiddenFields(bool argValue);
        void SetSourceLibraryName(string argValue);
        void SetSymbolType(Rt_Schematic.TSheetSymbolType argValue);
        void SetVaultGUID(string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSignalHarness : ISchDataBus, ISchDataWire, ISchDataPolygon, ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataSymbol : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsMirrored();
        Rt_Schematic.TSize GetLineWidth();
        Rt_Schematic.TRotationBy90 GetOrientation();
        int GetScaleFactor();
        Rt_Schematic.TIeeeSymbol GetSymbol();
        void SetIsMirrored(bool argValue);
        void SetLineWidth(Rt_Schematic.TSize argValue);
        void SetOrientation(Rt_Schematic.TRotationBy90 argValue);
        void SetScaleFactor(int argValue);
        void SetSymbol(Rt_Schematic.TIeeeSymbol argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataTaskHolder : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        string GetInstanceName();
        uint GetNameColor();
        string GetProcess();
        string GetText();
        void SetInstanceName(string argValue);
        void SetNameColor(uint argValue);
        void SetProcess(string argValue);
        void SetText(string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataTemplate : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
        string GetFileName();
        void SetFileName(string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchDataVirtualParameter : ISchDataGraphicalObject, ISchDataContainer, ISchDataObject
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchStringPair
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISchStringPairArray
    {
    }

    /// <summary>
    /// Codes passed to IDataModelEventHandler.HandleEvent. The enumerations below name the same
    /// codes under the spellings their callers use, so every spelling of one event has one value
    /// (after-import-document is 8, as Rt_SchematicDefines.ESCH_EVENT; the export pair 9/10 is
    /// what the V4 library exporter passes as literals).
    /// </summary>
    public static class SchDataEvent
    {
        public const int EVT_E_DataObjectCreating = 1;
        public const int EVT_E_DataObjectDestroying = 2;
        public const int EVT_E_DataObjectAfterImport = 3;
        public const int EVT_E_UpdateComponentList = 4;
        public const int EVT_E_DataObjectAlign = 5;
        public const int EVT_E_AddComponentSimImplementation = 6;
        public const int EVT_E_FillAutoJunctionList = 7;
        public const int EVT_E_AfterImportDocument = 8;
        public const int EVT_E_DataObjectBeforeExport = 9;
        public const int EVT_E_DataObjectAfterExport = 10;
        public const int EVT_E_CloneComponentForExport = 11;
        public const int EVT_E_NotifyAboutToBeSaved = 12;
    }

    public enum TDataModelEvents
    {
        dmeCreateForImportExportMode = SchDataEvent.EVT_E_DataObjectCreating,
        dmeDestroyForImportExportMode = SchDataEvent.EVT_E_DataObjectDestroying,
        dmeUpdateOnImportMode = SchDataEvent.EVT_E_DataObjectAfterImport,
        dmeImportExportAlign = SchDataEvent.EVT_E_DataObjectAlign,
        dmeAddComponentSimImplementation = SchDataEvent.EVT_E_AddComponentSimImplementation,
    }

    public enum TCustomizationType
    {
        eCUSTOMIZATIONTYPE_DATA_OBJECT_CREATING_EVENT = SchDataEvent.EVT_E_DataObjectCreating,
        eCUSTOMIZATIONTYPE_DATA_OBJECT_DESTROYING_EVENT = SchDataEvent.EVT_E_DataObjectDestroying,
        eCUSTOMIZATIONTYPE_DATA_OBJECT_EXPORT_IMPORT_EVENT = SchDataEvent.EVT_E_DataObjectAfterImport,
        eCUSTOMIZATIONTYPE_UPDATE_COMPONENT_LIST = SchDataEvent.EVT_E_UpdateComponentList,
    }

    public enum ESchDataEventType
    {
        eDataObjectCreatingEvent = SchDataEvent.EVT_E_DataObjectCreating,
        eDataObjectImportEvent = SchDataEvent.EVT_E_DataObjectAfterImport,
        eSchDataUpdateComponentListEvent = SchDataEvent.EVT_E_UpdateComponentList,
        eDataObjectAlignEvent = SchDataEvent.EVT_E_DataObjectAlign,
        eSchDataAddComponentSimImplementationEvent = SchDataEvent.EVT_E_AddComponentSimImplementation,
    }

    public enum TSchDataApiEventId
    {
        cSchDataApiEventRequestFillAutoJunctionList = SchDataEvent.EVT_E_FillAutoJunctionList,
        cSchDataApiEventCloneComponentForExport = SchDataEvent.EVT_E_CloneComponentForExport,
        cSchDataApiEventNotifyAboutToBeSaved = SchDataEvent.EVT_E_NotifyAboutToBeSaved,
    }

    public enum TEventDefs
    {
        eDataObjectBeforeExport = SchDataEvent.EVT_E_DataObjectBeforeExport,
        eDataObjectAfterExport = SchDataEvent.EVT_E_DataObjectAfterExport,
    }

    public enum SchDataEvents
    {
        SchDataEvent_FillAutoJunctionList = SchDataEvent.EVT_E_FillAutoJunctionList,
    }

    /// <summary>
    /// Codes sent to whole documents and to the engine objects that own data objects. The
    /// per-object import notification shares the code of Rt_SchematicDefines.ESCH_EVENT_IMPORT_EXPORT.
    /// </summary>
    public enum TSchDataModelEvents
    {
        sm_AfterImportDocumentObject = SchDataEvent.EVT_E_DataObjectAfterImport,
        sm_AfterImportDocument = SchDataEvent.EVT_E_AfterImportDocument,
    }

    /// <summary>
    /// Integer spelling of the document event codes, for callers that pass them uncast.
    /// </summary>
    public static class TSchDataEventType
    {
        public const int eAfterImportDocumentEvent = SchDataEvent.EVT_E_AfterImportDocument;
    }

    /// <summary>
    /// An engine object that owns a data object and receives the data model's object events.
    /// </summary>
    public interface ISchDataObjectOwner
    {
        ISchDataObject GetDataObject();

        bool HandleEvent(int argCode, ISchDataEvent argEvent);
    }

    /// <summary>
    /// A line of a net map made of vertices (GetCount of them, numbered from 1).
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISegment : ISchDataObject
    {
        int GetCount();
    }
}
