/*
 * Describes a source of application-wide schematic settings, such as editor options, junction
 * sizes, grids for each unit system, sheet styles, folder paths, and superscript and expansion
 * modes. Most members are getters. SetDelayProjectLoad is the only setter, and Init and Refresh
 * are the only other members that return nothing.
 */
using System.Collections.Generic;
using Rt_Schematic;
using RT_Workspace;

namespace Melnotro.Sch.Base.Settings
{
  public interface IGlobalSettings
  {
    IReadOnlyList<SheetFolderInfo> DeviceSheetsFolders { get; }

    void Init();

    void Refresh();

    bool IsNoGUIMode();

    bool IsSheetsCacheEnabled();

    /// <summary>
    /// Returns the grids for the given unit system, each with its own size and on flag.
    /// </summary>
    IReadOnlyList<Grid> GetGrids(TUnitSystem unitSystem);

    /// <summary>
    /// Maps a sheet style value to its integer sizes, zone counts and margin width.
    /// </summary>
    SheetStyle GetSheetStyle(TSheetStyle sheetStyle);

    string GetMelnotroSystemFolderPath();

    string GetDefaultLibraryPath();

    string GetDefaultRecoveryPath();

    string GetReleaseTemporaryFolderPath();

    bool GetConvertSpecialStrings();

    TSuperscriptMode GetSuperscriptDesignator();

    TSuperscriptMode GetSuperscriptNetLabel();

    TSuperscriptMode GetSuperscriptPort();

    TSuperscriptMode GetSuperscriptSheetNumber();

    TSuperscriptMode GetSuperscriptDocumentNumber();

    bool GetDisplayStringAsRotated();

    bool GetDisplayCrossOvers();

    bool GetNetColorOverride();

    MultiPartNaming GetMultiPartNaming();

    /// <summary>
    /// There are three separate junction sizes (manual, wire auto and bus auto), each with a
    /// matching display getter below.
    /// </summary>
    TSize GetManualJunctionsSize();

    TSize GetWireAutoJunctionsSize();

    TSize GetBusAutoJunctionsSize();

    bool GetProtectGraphicallyLockedObjects();

    bool GetExpandComponentDesignators();

    bool GetExpandNetLabelsText();

    bool GetExpandPortsName();

    bool GetExpandSheetNumber();

    bool GetExpandDocumentNumber();

    int GetAFThickenDelay();

    TUnitSystem GetDefaultUnitSystem();

    bool GetUseOrcadPortWidth();

    bool GetManualJunctionsDisplay();

    bool GetWireAutoJunctionsDisplay();

    bool GetBusAutoJunctionsDisplay();

    bool GetAllowDeviceSheetEditing();

    int GetPinNameMargin();

    bool IsDelayProjectLoad();

    string GetRevisionsTemporaryFolderPath();

    bool GetDefaultPrimOverridesLibraryComment();

    bool GetDefaultPrimOverridesLibraryDesignator();

    void SetDelayProjectLoad(bool delayEnabled);

    bool GetReplaceEmptyValueWithName();

    TLibraryScope GetLibraryScope();

    bool GetDefaultPrimsPermanent();

    TCursorShape GetGraphicsCursorStyle();
  }
}
