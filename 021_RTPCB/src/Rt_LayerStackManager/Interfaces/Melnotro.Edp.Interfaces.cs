/*
 * Declares the managed side of a set of COM interfaces, and the enums and structs they pass,
 * covering layer stacks and transmission lines, pin report tables, and schematic component
 * previews. Every interface is IUnknown-based, so calls are bound by vtable slot in declaration
 * order. Method order, signatures, enum numbers and struct layouts must therefore match the native
 * side exactly. Stackups hand out collections, collections hand out items, and items report their
 * state through GetState_ getters. Pin tables hold pin infos whose fields are reached either by
 * index or by field kind.
 */
using System;
using System.Runtime.InteropServices;

/*--------------------------------------------------------
********************   START OF UNIT   ********************
--------------------------------------------------------*/

namespace Rt_LayerStackManager.Interfaces
{
/*-------------------------- ENUMS -----------------------*/

public enum TLayerStackDocumentFormat
{
  /// <summary>
  /// Explicit numbers are what crosses the interop boundary as plain integers; renumbering a member
  /// changes its meaning to the native side.
  /// </summary>
  dfDefault = 0,
  dfXml = 1,
  // Names the callers use for these members.
  lsdfXml = dfXml,
}


/// <summary>
/// Like the other enums here, numbering starts at 0 and is contiguous, so a cast from an unlisted
/// integer yields an unnamed value rather than an error.
/// </summary>
public enum TLsmSdkTLCalcMode
{
  LsmTLCalcMode_Manual = 0,
  LsmTLCalcMode_TraceWidth = 1,
  LsmTLCalcMode_TraceClearance = 2,
  LsmTLCalcMode_Impedance = 3
}


public enum TLsmSdkImpedanceProfileType
{
  LsmTLImpedance_Single = 0,
  LsmTLImpedance_Differential = 1,
  LsmTLImpedance_SingleCoplanar = 2,
  LsmTLImpedance_DifferentialCoplanar = 3
}


public enum TLsmSdkViaSpanType
{
  LsmViaSpanType_ThruVia = 0,
  LsmViaSpanType_BlindVia = 1,
  LsmViaSpanType_BuriedVia = 2,
  LsmViaSpanType_StackedMicroVia = 3,
  LsmViaSpanType_SkipMicroVia = 4
}


public enum TLsmSdkDrillSpanType
{
  LsmDrillSpanType_Unspecified = 0,
  LsmDrillSpanType_BackDrill = 1
}


public enum TLsmSdkRoughnessModelType
{
  LsmTLRoughnessModel_NoRoughness = 0,
  LsmTLRoughnessModel_MHammerstad = 1,
  LsmTLRoughnessModel_HuraySnowball = 2,
  LsmTLRoughnessModel_MGroiss = 3,
  LsmTLRoughnessModel_Hemispherical = 4,
  LsmTLRoughnessModel_HurayBracken = 5
}


public enum TLsmSdkStackupType
{
  LsmStackup_Standard = 0,
  LsmStackup_Printed = 1
}


/*------------------------- RECORDS ----------------------*/

[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct TLsmSdkNullableDouble
{
  /// <summary>
  /// Marshalled as one byte, not the default four-byte Win32 BOOL. With Pack = 8 the double that
  /// follows starts at offset 8, so the struct is 16 bytes with seven padding bytes.
  /// </summary>
  [MarshalAsAttribute(UnmanagedType.I1)]
  public bool HasValue;

  /// <summary>
  /// Read together with HasValue. The pair takes the place of double?, because the generic
  /// Nullable&lt;double&gt; cannot be marshalled as an interop struct field.
  /// </summary>
  public double Value;
}



/// <summary>
/// Identifies a transmission line by three strings; the whole struct is passed back to GetItemById
/// for lookup.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct TLsmSdkTLId
{
  /// <summary>
  /// Each field is a length-prefixed COM BSTR. Because the struct holds reference fields it is not
  /// blittable, and the marshaller converts it on every call instead of pinning it.
  /// </summary>
  [MarshalAsAttribute(UnmanagedType.BStr)]
  public string ProfileId;

  [MarshalAsAttribute(UnmanagedType.BStr)]
  public string LayerId;

  [MarshalAsAttribute(UnmanagedType.BStr)]
  public string StackId;
}



/// <summary>
/// Six 16-byte nullable pairs laid out back to back, 96 bytes in all; each value can be absent on
/// its own through its own HasValue flag.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 8)]
public struct TLsmSdkTLElectricParams
{
  public TLsmSdkNullableDouble Z_ohm;

  public TLsmSdkNullableDouble Ze_ohm;

  public TLsmSdkNullableDouble Zo_ohm;

  public TLsmSdkNullableDouble TP_ns_per_m;

  public TLsmSdkNullableDouble L_nH_per_m;

  public TLsmSdkNullableDouble C_pF_per_m;
}


/// <summary>
/// Without [PreserveSig], each method is really an HRESULT call whose return value comes back
/// through a trailing out parameter, and a failing HRESULT is thrown as an exception. Inserting,
/// removing or reordering a method shifts every later vtable slot.
/// </summary>
[Guid("9342C530-F95E-42C5-B734-803B01312363")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ILsmSdkTransmissionLine
{
  /// <summary>
  /// Returns by value the same id struct that ILsmSdkTransmissionLineCollection.GetItemById
  /// accepts.
  /// </summary>
  TLsmSdkTLId GetState_Id();
  
  /// <summary>
  /// I1 makes the marshaller read a single byte; without it, a four-byte BOOL would be expected and
  /// the result misread.
  /// </summary>
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsEnabled();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsDifferential();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_HasPlating();
  
  TLsmSdkTLCalcMode GetState_CalcMode();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_TopRefLayerId();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_BottomRefLayerId();
  
  /// <summary>
  /// Geometry values come as nullable pairs, so callers check HasValue before using Value.
  /// </summary>
  TLsmSdkNullableDouble GetState_TraceWidth_mm();
  
  TLsmSdkNullableDouble GetState_EtchFactor();
  
  TLsmSdkNullableDouble GetState_TraceGap_mm();
  
  /// <summary>
  /// Returns all six electric values in one 96-byte struct rather than one call per value.
  /// </summary>
  TLsmSdkTLElectricParams GetState_ElectricParameters();
  
  TLsmSdkNullableDouble GetState_ImpedanceErrorPercent();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_TLTypeName();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsCoated();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_CoatedLayerId();
  
  TLsmSdkNullableDouble GetState_CoatedHeight1_mm();
  
  TLsmSdkNullableDouble GetState_CoatedHeight2_mm();
  
  TLsmSdkNullableDouble GetState_ClearanceToPlane_mm();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsCoplanar();
}

/// <summary>
/// Offers two routes to a line: by position through GetCount and GetItem, or by its id struct
/// through GetItemById.
/// </summary>
[Guid("5EDEC761-C292-4668-917E-62D998C502EA")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ILsmSdkTransmissionLineCollection
{
  int GetCount();

  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkTransmissionLine GetItem([In] int argIndex);

  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkTransmissionLine GetItemById([In] TLsmSdkTLId argId);
}

/// <summary>
/// Carries both a custom name and an auto name as separate strings, plus the span type as a
/// TLsmSdkViaSpanType integer.
/// </summary>
[Guid("7F321E87-9B5C-44DB-B6F9-306AB27B03BD")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ILsmSdkViaSpan
{
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Id();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_CustomName();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_AutoName();
  
  TLsmSdkViaSpanType GetState_Type();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsSymmetric();
}

/// <summary>
/// Exposes three child collections through getters (layers, via spans and drill spans) alongside
/// the stack's own flags.
/// </summary>
[Guid("79DDD23D-43DB-4FA0-ADC5-0A190EFF63EE")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ILsmSdkLayerStack
{
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Id();
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Name();
  
  /// <summary>
  /// Typed with an enum from the RT_PCB namespace, which crosses the boundary as that enum's
  /// integer value.
  /// </summary>
  RT_PCB.TLayerStackType GetState_Type();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsSymmetric();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsFlex();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsManaged();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkLayerCollection GetState_Layers();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkViaSpanCollection GetState_ViaSpans();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkDrillSpanCollection GetState_DrillSpans();
}

/// <summary>
/// Root of the stackup graph: stacks, impedance profiles and transmission lines are reached through
/// its three collection getters.
/// </summary>
[Guid("82E5374B-8411-4915-9DDA-8D0C63B651B7")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface ILsmSdkStackup
{
  TLsmSdkStackupType GetState_Type();
  
  [return: MarshalAs(UnmanagedType.I1)]
  bool GetState_IsSymmetric();
  
  TLsmSdkRoughnessModelType GetState_RoughnessModelType();
  
  /// <summary>
  /// Plain doubles, not nullable pairs, so these two roughness getters always return a number
  /// whatever the model type.
  /// </summary>
  double GetState_RoughnessFactorModelSR_mm();
  
  double GetState_RoughnessFactorModelRFPercent();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkLayerStackCollection GetState_Stacks();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkImpedanceProfileCollection GetState_ImpedanceProfiles();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  ILsmSdkTransmissionLineCollection GetState_TransmissionLines();
}
}




namespace Rt_PinInfo.Interfaces
{

/*-------------------------- ENUMS -----------------------*/

public enum TPinReportFileKind
{
  /// <summary>
  /// The prfk_ members 0 to 4 are the distinct kinds; every later name is an alias holding one of
  /// those integers.
  /// </summary>
  prfk_Unknown = 0,
  prfk_Melnotro = 1,
  prfk_Altera = 2,
  prfk_Xilinx = 3,
  prfk_ISE = 4,
  // Names the callers use for these members.
  Altera = prfk_Altera,
  /// <summary>
  /// Aliases share the value, so CSV_Melnotro == Melnotro == prfk_Melnotro. Enum.ToString on such a
  /// value may return any of the equal names, so compare values, not names.
  /// </summary>
  CSV_Melnotro = prfk_Melnotro,
  ISE = prfk_ISE,
  Melnotro = prfk_Melnotro,
  Undefined = prfk_Unknown,
  Unknown = prfk_Unknown,
  Xilinx = prfk_Xilinx,
  XilinxISE = prfk_ISE,
  eKind_Unknown = prfk_Unknown,
  prfkMelnotro = prfk_Melnotro,
  prfkAlteraQuartus = prfk_Altera,
  prfkXilinxVivado = prfk_Xilinx,
  prfkXilinxISE = prfk_ISE,
}


/// <summary>
/// The prff_ members run 0 to 11. The alias block reuses those numbers except for six names that
/// take their own values 14, 15 and 21 to 24; no member has 12, 13 or 16 to 20.
/// </summary>
public enum TPinReportFileFieldKind
{
  prff_Designator = 0,
  prff_NetName = 1,
  prff_IoBank = 2,
  prff_IoStandard = 3,
  prff_DiffPair = 4,
  prff_SlewRate = 5,
  prff_DriveStrength = 6,
  prff_IoPin = 7,
  prff_VrefPin = 8,
  prff_ClkPin = 9,
  prff_ConfigPin = 10,
  prff_SpecialPin = 11,
  // Names the callers use for these members.
  BankNumber = prff_IoBank,
  CurrentStrength = prff_DriveStrength,
  /// <summary>
  /// Has its own value rather than being a prff_ alias, so a switch over the prff_ members alone
  /// will not match it.
  /// </summary>
  DefaultIoStandard = 14,
  DiffPair = prff_DiffPair,
  DifferentialPair = prff_DiffPair,
  IoBank = prff_IoBank,
  IoStandard = prff_IoStandard,
  Location = 15,
  MelnotroPinType_CLK = prff_ClkPin,
  MelnotroPinType_Config = prff_ConfigPin,
  MelnotroPinType_IOPin = prff_IoPin,
  MelnotroPinType_Special = prff_SpecialPin,
  MelnotroPinType_VREF = prff_VrefPin,
  NetName = prff_NetName,
  NetNameMapped = 21,
  Pin = 22,
  PinName = prff_Designator,
  PullResistor = 23,
  Slew = prff_SlewRate,
  SlewRate = prff_SlewRate,
  Strength = prff_DriveStrength,
  VccVolt = 24,
  /// <summary>
  /// The Pdc_ names land on the same twelve prff_ values; for example, Pdc_DisplayName maps to
  /// prff_DiffPair (4) and Pdc_BoundaryScanPinInfo to prff_SpecialPin (11).
  /// </summary>
  Pdc_PinName = prff_Designator,
  Pdc_NetName = prff_NetName,
  Pdc_BankNumber = prff_IoBank,
  Pdc_IoStandard = prff_IoStandard,
  Pdc_SlewRate = prff_SlewRate,
  Pdc_Drive = prff_DriveStrength,
  Pdc_DisplayName = prff_DiffPair,
  Pdc_IoPinType = prff_IoPin,
  Pdc_VRefPinName = prff_VrefPin,
  Pdc_ClockNetName = prff_ClkPin,
  Pdc_DedicatedPinInfo = prff_ConfigPin,
  Pdc_BoundaryScanPinInfo = prff_SpecialPin,
}


/// <summary>
/// Gives per-component access to a pin table: GetPinTable returns one, CreatePinTable takes a list
/// of field names, and RemovePinTable takes no arguments.
/// </summary>
[Guid("841EF282-0BF6-448D-B9D6-15279DDC10C1")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IComponentInfo
{
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetKey();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinTable GetPinTable();
  
  /// <summary>
  /// global:: resolves RT_CommonInterfaces from the root namespace, so a same-named type or
  /// namespace nested under Rt_PinInfo cannot capture the lookup.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinTable CreatePinTable([In, MarshalAs(UnmanagedType.Interface)] global::RT_CommonInterfaces.IStrings argFieldNames);
  
  void RemovePinTable();
}

/// <summary>
/// Links two IPinInfo objects; IPinInfo hands out this type from both GetNetDiffPair and
/// GetPinDiffPair.
/// </summary>
[Guid("6787A6E3-BE98-49B5-8AA2-35B588807885")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IDifferentialPair
{
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetName();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinInfo GetPositive();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinInfo GetNegative();
}

/// <summary>
/// Field access comes in two parallel forms, by index and by kind. Because aliases share values,
/// passing IoBank or Pdc_BankNumber sends the same integer, 2.
/// </summary>
[Guid("8F4072E7-BA39-4ABC-BA27-E993AA4AAE84")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IPinInfo
{
  int GetIndex();
  
  int GetFieldCount();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinTableField GetFieldByIndex(int argIndex);
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinTableField GetFieldByKind(TPinReportFileFieldKind argKind);
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetDesignator();
  
  void SetDesignator([In, MarshalAs(UnmanagedType.BStr)] string argValue);
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetValueByIndex(int argFieldIndex);
  
  /// <summary>
  /// The value goes in as a BSTR copy that the marshaller allocates for the call, so the managed
  /// string itself is left untouched.
  /// </summary>
  void SetValueByIndex(int argFieldIndex,
		[In, MarshalAs(UnmanagedType.BStr)] string argValue);
  
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetValueByKind(TPinReportFileFieldKind argFieldKind);
  
  void SetValueByKind(TPinReportFileFieldKind argFieldKind,
		[In, MarshalAs(UnmanagedType.BStr)] string argValue);
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IDifferentialPair GetNetDiffPair();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IDifferentialPair GetPinDiffPair();
}

/// <summary>
/// Holds a report file name and kind, a field list, and a list of IPinInfo reachable by index or by
/// designator.
/// </summary>
[Guid("A6786627-9135-4B2C-9715-78D40D5A4DCD")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IPinTable
{
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetPinReportFile();
  
  void SetPinReportFile([In, MarshalAs(UnmanagedType.BStr)] string argFileName);
  
  TPinReportFileKind GetPinReportFileKind();
  
  void SetPinReportFileKind(TPinReportFileKind argKind);
  
  int GetFieldCount();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinTableField GetFieldByIndex(int argIndex);
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinTableField GetFieldByKind(TPinReportFileFieldKind argKind);
  
  void BeginDataUpdate();
  
  void EndDataUpdate();
  
  int GetPinInfoCount();
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinInfo GetPinInfo(int argIndex);
  
  /// <summary>
  /// Returns the added pin's interface; its designator is the same string FindPinInfo searches by.
  /// </summary>
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinInfo AddPinInfo([In, MarshalAs(UnmanagedType.BStr)] string argDesignator);
  
  void RemovePinInfo(int argIndex);
  
  [return: MarshalAs(UnmanagedType.Interface)]
  IPinInfo FindPinInfo([In, MarshalAs(UnmanagedType.BStr)] string argDesignator);
}
}




namespace Rt_Schematic
{

/// <summary>
/// A separate IComponentInfo with its own GUID, unrelated to Rt_PinInfo.IComponentInfo; code
/// importing both namespaces must qualify the name.
/// </summary>
[Guid("60D445EF-4DD0-4F8C-A504-451AF69654D4")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IComponentInfo
{
  int GetState_Offset();

  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_AliasName();

  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_CompName();

  int GetState_PartCount();

  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Description();

  [return: MarshalAs(UnmanagedType.BStr)]
  string GetPartName(int argPartNumber);
}

/// <summary>
/// COM interop does not carry base methods into a derived IUnknown interface's vtable, so each base
/// method is declared again with new, in base order, before the added getters.
/// </summary>
[Guid("2737DE9E-6FD0-4AEC-B469-4903D7F8AE73")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IComponentFullInfo : IComponentInfo
{
  /// <summary>
  /// These six fill slots 3 to 8, after the three IUnknown slots, and must keep the base
  /// interface's order.
  /// </summary>
  new int GetState_Offset();

  [return: MarshalAs(UnmanagedType.BStr)]
  new string GetState_AliasName();

  [return: MarshalAs(UnmanagedType.BStr)]
  new string GetState_CompName();

  new int GetState_PartCount();

  [return: MarshalAs(UnmanagedType.BStr)]
  new string GetState_Description();

  [return: MarshalAs(UnmanagedType.BStr)]
  new string GetPartName(int argPartNumber);

  /// <summary>
  /// First method beyond the base, at slot 9; GetState_ParametersVisibility follows at slot 10.
  /// </summary>
  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_Parameters();

  [return: MarshalAs(UnmanagedType.BStr)]
  string GetState_ParametersVisibility();
}

/// <summary>
/// Loads a component either by library reference and path or by an ISch_Component handle, each with
/// a part index, then adjusts how its pins are shown.
/// </summary>
[Guid("CBE63AB1-B0DA-4E5D-9AA1-9A14D53171FF")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IComponentPainterView
{
  void SetComponent([MarshalAs(UnmanagedType.BStr)] string argLibReference,
		[MarshalAs(UnmanagedType.BStr)] string argLibraryPath,
		int argPartIndex,
		[MarshalAs(UnmanagedType.I1)] bool argHideTextualDescription);

  void SetComponentByHandle([MarshalAs(UnmanagedType.Interface)] ISch_Component argHandle,
		int argPartIndex);

  /// <summary>
  /// Pin names arrive as one string and the two colors as unsigned 32-bit values, passed through
  /// unchanged.
  /// </summary>
  void HighLightComponentPins([MarshalAs(UnmanagedType.BStr)] string argPinNameList,
		uint argHighlightColor,
		uint argNonHighlightColor);

  void ShowSpecifiedPinsOnly([MarshalAs(UnmanagedType.BStr)] string argPinNameList);

  void ShowAllPins();

  void RenameSpecifiedPins([MarshalAs(UnmanagedType.BStr)] string argPinNamesParam);

  void HideComponentTextualDescriptions();

  void ShowPinsAsSelected([MarshalAs(UnmanagedType.BStr)] string argPinNameList);

  void RegisterListener([MarshalAs(UnmanagedType.Interface)] IComponentPinSelectionListener argPinSelectionListener);
}

/// <summary>
/// Redeclares all nine base methods with new in the same order for the same vtable reason as
/// IComponentFullInfo.
/// </summary>
[Guid("49272833-21F7-418F-8964-5BD5D101A26D")]

[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[ComVisible(true)]
public interface IComponentPainterView2 : IComponentPainterView
{
  new void SetComponent([MarshalAs(UnmanagedType.BStr)] string argLibReference,
		[MarshalAs(UnmanagedType.BStr)] string argLibraryPath,
		int argPartIndex,
		[MarshalAs(UnmanagedType.I1)] bool argHideTextualDescription);

  new void SetComponentByHandle([MarshalAs(UnmanagedType.Interface)] ISch_Component argHandle,
		int argPartIndex);

  new void HighLightComponentPins([MarshalAs(UnmanagedType.BStr)] string argPinNameList,
		uint argHighlightColor,
		uint argNonHighlightColor);

  new void ShowSpecifiedPinsOnly([MarshalAs(UnmanagedType.BStr)] string argPinNameList);

  new void ShowAllPins();

  new void RenameSpecifiedPins([MarshalAs(UnmanagedType.BStr)] string argPinNamesParam);

  new void HideComponentTextualDescriptions();

  new void ShowPinsAsSelected([MarshalAs(UnmanagedType.BStr)] string argPinNameList);

  new void RegisterListener([MarshalAs(UnmanagedType.Interface)] IComponentPinSelectionListener argPinSelectionListener);

  /// <summary>
  /// Sits at slot 12, after the three IUnknown slots and the nine redeclared methods in slots 3 to
  /// 11.
  /// </summary>
  void ConfigView([MarshalAs(UnmanagedType.BStr)] string argParameters);
}



/*--------------------------------------------------------
*******************  END OF INTERFACE UNIT  ***************
--------------------------------------------------------*/
}
