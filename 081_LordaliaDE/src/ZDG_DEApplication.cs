/*
 * Declares the managed view of a COM application object and the enumerations that cross its
 * boundary as plain integers. Every member of ZDG_DEApplicationClass is extern, so each call goes
 * through the runtime's COM wrapper, which converts strings to BSTRs and objects to IDispatch or
 * VARIANT as each MarshalAs says. Events are wired through the connection-point interface named in
 * ComSourceInterfaces. Some enums are ordinals, while ZDG_DE_DRC_STATUS, ZDG_SCH_ADVISE_STATUS,
 * ZDG_DOCKBAR_ALIGN and ZDG_DE_LOCK_STATUS hold power-of-two bits that can be combined. Each value
 * has to match the native number exactly.
 */
namespace Lordalia.DE
{
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// ComImport gives the class no managed body, so constructing it creates the COM object
  /// registered under this Guid, which FCanCreate marks as creatable. ClassInterfaceType.None means
  /// no class interface is generated, so members are reached only through the listed interfaces.
  /// The double-null-terminated string is the list format ComSourceInterfaces expects for event
  /// interface names.
  /// </summary>
  [ComImport]
  [Guid("48757100-6F95-11D2-A7C4-00A0C96E4F98")]
  [TypeLibType(TypeLibTypeFlags.FCanCreate)]
  [ClassInterface(ClassInterfaceType.None)]
  [ComSourceInterfaces("Lordalia.DE._ZDG_DEAppEvents\0\0")]
  public class ZDG_DEApplicationClass : IZDG_DEApplication, ZDG_DEApplication, _ZDG_DEAppEvents_Event
  {
    //
    // IZDG_DEApplication
    //
    // Window and Design (the members 0x60020000 onward that add-ins read), as IZDG_DEApplication declares them.
    [DispId(0x60020000)]
    public virtual extern IZDG_DEMainWindow Window { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    /// <summary>
    /// Each read crosses into the native object and returns a fresh wrapper reference, so comparing
    /// two reads by reference proves nothing. DispIds 0x60020002, 0x60020010, 0x60020011 and
    /// 0x60020013 have no member in this class.
    /// </summary>
    [DispId(0x60020001)]
    public virtual extern IZDG_DEDesign Design { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    /// <summary>
    /// The command string is copied into a BSTR for the call and freed afterwards, because it is
    /// marked [In]. A failing HRESULT from the native side surfaces as a COMException, since
    /// PreserveSig is not set.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020003)]
    public virtual extern void InterpretCmd([In, MarshalAs(UnmanagedType.BStr)] string Command);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020004)]
    public virtual extern bool AddCommand([In] int dwCookie,
                                          [In, MarshalAs(UnmanagedType.BStr)] string bName,
                                          [In, MarshalAs(UnmanagedType.BStr)] string bdescript,
                                          [In, MarshalAs(UnmanagedType.IDispatch)] object cmdInterface);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020005)]
    public virtual extern bool AddCommandBarButton([In] int dwCookie,
                                                   [In, MarshalAs(UnmanagedType.BStr)] string cmdname,
                                                   [In, MarshalAs(UnmanagedType.BStr)] string cmdcaption,
                                                   [In, MarshalAs(UnmanagedType.BStr)] string cmdttip,
                                                   [In] int bitmapoffset);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020006)]
    public virtual extern void ReceiveMessage([In] int ivent,
                                              [In] short button,
                                              [In] int posX,
                                              [In] int posY);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020007)]
    public virtual extern void OpenDesign([In, MarshalAs(UnmanagedType.BStr)] string bDsnName);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020008)]
    public virtual extern void CloseDesign([In] bool fSave);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020009)]
    public virtual extern void CreateDesign();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002000A)]
    public virtual extern void Close();
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002000B)]
    public virtual extern void CopySymbol([In, MarshalAs(UnmanagedType.BStr)] string bSrcSymbPath,
                                          [In, MarshalAs(UnmanagedType.BStr)] string bDstDirectory);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002000C)]
    public virtual extern int CreatePanelMenu([In, MarshalAs(UnmanagedType.BStr)] string bName,
                                              [In, MarshalAs(UnmanagedType.BStr)] string bCaption,
                                              [In] bool fEnableDocking,
                                              [In, ComAliasName("Lordalia.DE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockAlign,
                                              [In] bool fTabLinked,
                                              [In] bool fView,
                                              [In, ComAliasName("Lordalia.DE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockBarID);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002000D)]
    public virtual extern void RemovePanelMenu([In, MarshalAs(UnmanagedType.BStr)] string bName);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002000E)]
    public virtual extern void RegisterPanelContent([In, MarshalAs(UnmanagedType.BStr)] string bDlgName,
                                                    [In] int lBarID);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002000F)]
    public virtual extern void DoAction([In] int CmdID);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020012)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string get_Enterprise();
    /// <summary>
    /// The getter and setter share DispId 0x60020012 because they are the two halves of one COM
    /// property, so both carry the same type, a string.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020012)]
    public virtual extern void set_Enterprise([In, MarshalAs(UnmanagedType.BStr)] string pbEnterprise);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020014)]
    public virtual extern void MainFrame([In, MarshalAs(UnmanagedType.BStr)] string bLicName,
                                         [In] bool pMainFrame);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020015)]
    public virtual extern void SkipLicense([In, MarshalAs(UnmanagedType.BStr)] string bLicName);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002001A)]
    public virtual extern void ProbeMsg([In, MarshalAs(UnmanagedType.Struct)] object __MIDL__IZDG_DEApplication0004,
                                        int __MIDL__IZDG_DEApplication0005);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002001B)]
    public virtual extern void SaveConstraintBrowser(int __MIDL__IZDG_DEApplication0006);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002001C)]
    public virtual extern void Freeze([In] bool __MIDL__IZDG_DEApplication0007,
                                      int __MIDL__IZDG_DEApplication0008);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x6002001D)]
    public virtual extern void OpenDesign3([In, MarshalAs(UnmanagedType.BStr)] string __MIDL__IZDG_DEApplication0009,
                                           [In] bool __MIDL__IZDG_DEApplication0010);
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0x60020023)]
    public virtual extern void MacroFileToCircuit([In, MarshalAs(UnmanagedType.BStr)] string CircuitName,
                                                  [In, MarshalAs(UnmanagedType.Struct)] ref object pObjects,
                                                  [In, MarshalAs(UnmanagedType.BStr)] string MacroFile);
    // _ZDG_DEAppEvents_Event: the events add-ins subscribe to.
    public virtual extern event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
    public virtual extern event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
    public virtual extern event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
    public virtual extern event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
  }

  /// <summary>
  /// These are consecutive ordinals 0 to 3, and the numbers themselves carry no bit meaning.
  /// </summary>
  [Guid("60C507BE-8905-4E3E-906E-91BCD134589A")]
  public enum ZDG_LEADLINE_DIRECTION {
    ZDG_LEADLINE_UP = 0,
    ZDG_LEADLINE_DOWN = 1,
    ZDG_LEADLINE_RIGHT = 2,
    ZDG_LEADLINE_LEFT = 3,
  }

  /// <summary>
  /// These are plain ordinals 0 to 3 naming the four corners, and any other integer matches no
  /// member.
  /// </summary>
  [Guid("AE2B4965-110F-438E-B297-B85121AB94B8")]
  public enum ZDG_ZONE_ORIGIN {
    ZDG_ZONE_ORIGIN_LO_L = 0,
    ZDG_ZONE_ORIGIN_LO_R = 1,
    ZDG_ZONE_ORIGIN_UP_L = 2,
    ZDG_ZONE_ORIGIN_UP_R = 3,
  }

  [Guid("FC036791-F7C2-4EEE-8512-F22DFC4797A2")]
  public enum ZDG_ZONE_OFFSET_MODE {
    /// <summary>
    /// MANUAL is 0, so a zero-initialised field selects manual offset.
    /// </summary>
    ZDG_ZONE_OFFSET_MANUAL = 0,
    ZDG_ZONE_OFFSET_AUTO_CENTEREND = 1,
    ZDG_ZONE_OFFSET_AUTO_CENTERCROSS = 2,
  }

  /// <summary>
  /// The members with _LO_, _CE_ or _UP_ in their names take 0, 4 or 8, and the _L, _C or _R suffix
  /// adds 0, 1 or 2. For example, CE_R is 4 + 2 = 6 and UP_C is 8 + 1 = 9. Values 3, 7 and 11 match
  /// no member.
  /// </summary>
  [Guid("859231C7-D3BF-4529-B09B-AD10496D024D")]
  public enum ZDG_TEXT_JUSTIFY {
    ZDG_TEXT_JUST_LO_L = 0,
    ZDG_TEXT_JUST_LO_C = 1,
    ZDG_TEXT_JUST_LO_R = 2,
    ZDG_TEXT_JUST_CE_L = 4,
    ZDG_TEXT_JUST_CE_C = 5,
    ZDG_TEXT_JUST_CE_R = 6,
    ZDG_TEXT_JUST_UP_L = 8,
    ZDG_TEXT_JUST_UP_C = 9,
    ZDG_TEXT_JUST_UP_R = 10,
  }

  [Guid("AF25443A-023C-474C-856C-C6EE75A08E79")]
  public enum ZDG_NETLABEL_STATUS {
    /// <summary>
    /// ZDG_NETLABEL_OK is 0, so a zero value means no problem. The other three values name distinct
    /// failure cases and are not combined.
    /// </summary>
    ZDG_NETLABEL_OK = 0,
    ZDG_NETLABEL_EMPTY = 1,
    ZDG_NETLABEL_DUPLICATE = 2,
    ZDG_NETLABEL_NO_HEADER = 3,
  }

  [Guid("207C3E42-3656-430C-ABEC-AFF90B2818C6")]
  public enum ZDG_ESCH_COMPARE_TYPE {
    /// <summary>
    /// These six values are plain ordinals 0 to 5, and the C# comparison operators applied to them
    /// do not evaluate them.
    /// </summary>
    ZDG_ESCH_COMP_EQ = 0,
    ZDG_ESCH_COMP_NE = 1,
    ZDG_ESCH_COMP_GT = 2,
    ZDG_ESCH_COMP_GE = 3,
    ZDG_ESCH_COMP_LT = 4,
    ZDG_ESCH_COMP_LE = 5,
  }

  [Guid("5D47859C-1CE4-47FE-A956-4B0D2C354EA9")]
  public enum ZDG_ESCH_LOGICAL_OPERATOR {
    /// <summary>
    /// AND is 0, so a default-initialised value picks AND.
    /// </summary>
    ZDG_ESCH_LOGICAL_AND = 0,
    ZDG_ESCH_LOGICAL_OR = 1,
  }

  [Guid("AC381000-079E-479A-9B7F-77FBEEE76343")]
  public enum ZDG_ESCH_OBJECT_TYPE {
    /// <summary>
    /// Numbering starts at 1, so a zero or default value of this enum matches no member.
    /// </summary>
    ZDG_TYPE_N_PROPERTY = 1,
    ZDG_TYPE_N_ENET = 2,
    ZDG_TYPE_N_NET = 3,
    ZDG_TYPE_N_NET_PINPAIR = 4,
    ZDG_TYPE_N_CATEGORY = 5,
    ZDG_TYPE_N_NETGROUP = 6,
    ZDG_TYPE_N_DIFFPAIR = 7,
    ZDG_TYPE_N_DIFF_NETPAIR = 8,
    ZDG_TYPE_N_DIFF_PINPAIR = 9,
    ZDG_TYPE_N_SKEWGROUP = 10,
    ZDG_TYPE_N_ENET_PINPAIR = 11,
    ZDG_TYPE_N_DPAR_PINPAIR = 12,
    ZDG_TYPE_N_COMPONENT = 13,
    ZDG_TYPE_N_CPIN = 14,
    ZDG_TYPE_N_NETCLASS = 15,
    ZDG_TYPE_N_ENETCLASS = 16,
    ZDG_TYPE_N_DPARCLASS = 17,
    ZDG_TYPE_N_CLRCCLASS = 18,
    ZDG_TYPE_N_NCPIN = 19,
    ZDG_TYPE_N_CLRCCLASSCTG = 20,
    ZDG_TYPE_N_NCPINCTG = 21,
  }

  [Guid("A50F8985-A17E-4B68-901C-79A9C825BFAB")]
  public enum ZDG_NET_POINT_STYLE {
    ZDG_NET_POINT_NONE = 0,
    ZDG_NET_POINT_NODE = 1,
    ZDG_NET_POINT_HOOK = 2,
    ZDG_NET_POINT_CURL = 3,
  }

  [Guid("B419889F-407A-450B-82F9-BD0B47EFE84A")]
  public enum ZDG_RIPPER_DIRECTION {
    ZDG_RIPPER_NONE = 0,
    ZDG_RIPPER_CCW = 1,
    ZDG_RIPPER_CW = 2,
    ZDG_RIPPER_BOTH = 3,
  }

  [Guid("32EE16C1-D851-43B8-BBE7-E29AE38D7934")]
  public enum ZDG_NUI_OPEN_MODE {
    ZDG_NUI_OPEN_RDONLY = 0,
    ZDG_NUI_OPEN_RDWR = 1,
  }

  [Guid("59BF7CFB-77C4-465F-A5EE-1DF9E6CD6E5D")]
  public enum ZDG_DE_DRC_STATUS {
    /// <summary>
    /// Each status is its own bit, from 1 up to 64, so several can be reported together. For
    /// example, COMPLETE with WARNIG_OCCUR is 1 | 32 = 33, and testing a bit needs a mask, not
    /// equality.
    /// </summary>
    ZDG_DE_DRC_COMPLETE = 1,
    ZDG_DE_DRC_ERROR_BREAK = 2,
    ZDG_DE_DRC_USER_BREAK = 4,
    ZDG_DE_DRC_MESS_LIMIT_BREAK = 8,
    ZDG_DE_DRC_ERROR_OCCUR = 16,
    ZDG_DE_DRC_WARNIG_OCCUR = 32,
    ZDG_DE_DRC_FAITAL_DATA = 64,
  }

  [Guid("57545B0C-7CC8-4CA2-8179-4BC4CB2AC141")]
  public enum ZDG_OBJECT_TYPE {
    /// <summary>
    /// Numbering starts at 1, so default(ZDG_OBJECT_TYPE) is 0 and names no object kind.
    /// </summary>
    ZDG_TYPE_CIRCUIT = 1,
    ZDG_TYPE_SHEET_NODE = 2,
    ZDG_TYPE_BLOCK_NODE = 3,
    ZDG_TYPE_SCHEMA_SHEET = 4,
    ZDG_TYPE_SYMBOL_SHEET = 5,
    ZDG_TYPE_PROPERTY = 6,
    ZDG_TYPE_PROPERTY_VIEWER = 7,
    ZDG_TYPE_COMPONENT = 8,
    ZDG_TYPE_COMPONENT_PIN = 9,
    ZDG_TYPE_NET = 10,
    ZDG_TYPE_NET_SEGMENT = 11,
    ZDG_TYPE_NET_POINT = 12,
    ZDG_TYPE_CIRCLE = 13,
    ZDG_TYPE_POLYLINE = 14,
    ZDG_TYPE_POLYGON = 15,
    ZDG_TYPE_TEXT = 16,
    ZDG_TYPE_FRAME = 17,
    ZDG_TYPE_GRID = 18,
    ZDG_TYPE_ZONE = 19,
    ZDG_TYPE_SYMBOL_PIN = 20,
  }

  [Guid("F4C5D665-E9A9-48C4-8DC1-946F2411CDCE")]
  public enum ZDG_VERTEX_TYPE {
    /// <summary>
    /// POINT is 0, so a zero-initialised vertex reads as a point, not an arc.
    /// </summary>
    ZDG_VERTEX_POINT = 0,
    ZDG_VERTEX_ARC = 1,
  }

  [Guid("DAE72BCE-87A7-4F5E-B754-4C19D1B471BF")]
  public enum ZDG_PVIEWER_STYLE {
    ZDG_PVIEWER_VALUE = 0,
    ZDG_PVIEWER_BOTH = 1,
  }

  /// <summary>
  /// This enum and the four that follow carry no Guid attribute, unlike the other enums here.
  /// </summary>
  public enum _ZDG_CLNCRSC_INTERNALOPTION {
    ZDG_CLNCRSC_INTERNALOPTION_DEFAULT = 0,
    ZDG_CLNCRSC_INTERNALOPTION_PERCENTAGE = 1,
    ZDG_CLNCRSC_INTERNALOPTION_BOARDLEVEL = 2,
  }

  public enum _ZDG_BLOCK_TYPE {
    ZDG_BLOCK_NOT = 0,
    ZDG_BLOCK_LINK = 1,
    ZDG_BLOCK_SHARE = 2,
    ZDG_BLOCK_COPY = 3,
    ZDG_BLOCK_EMBED = 4,
  }

  public enum _ZDG_ARC_DIRECTION {
    ZDG_ARC_CCW = 0,
    ZDG_ARC_CW = 1,
  }

  public enum _ZDG_CLEARANCE_TYPE {
    ZDG_CLEARANCE_TYPE_EXT = 0,
    ZDG_CLEARANCE_TYPE_INT = 1,
    ZDG_CLEARANCE_TYPE_BOTH = 2,
  }

  public enum _ZDG_ADDIN_TYPE {
    ZDG_TYPE_COMMANDMACRO = 0,
    ZDG_TYPE_VBSCRIPTMACRO = 1,
    ZDG_TYPE_ADDIN = 2,
  }

  [Guid("17B1120F-AAD0-4A93-AC6C-E4A1B1B6E7B2")]
  public enum ZDG_SCH_ADVISE_STATUS {
    /// <summary>
    /// CHANGE_NONE is 0, meaning no bits are set, and every other member is a single bit. 262144
    /// and 524288 are skipped between DELETE_SYMBOL and ADD_VARIATION. For example, ADD_SHEET with
    /// DELETE_SHEET is 4096 | 8192 = 12288.
    /// </summary>
    ZDG_SCH_ADVISE_CHANGE_NONE = 0,
    ZDG_SCH_ADVISE_CHANGE_ATTRIBUTE = 1,
    ZDG_SCH_ADVISE_ADD_PROPERTY = 2,
    ZDG_SCH_ADVISE_DELETE_PROPERTY = 4,
    ZDG_SCH_ADVISE_CHANGE_PROPERTY = 8,
    ZDG_SCH_ADVISE_ADD_PROP_BOX = 16,
    ZDG_SCH_ADVISE_DELETE_PROP_BOX = 32,
    ZDG_SCH_ADVISE_CHANGE_PROP_BOX = 64,
    ZDG_SCH_ADVISE_ADD_DATA = 128,
    ZDG_SCH_ADVISE_DELETE_DATA = 256,
    ZDG_SCH_ADVISE_MOVE_DATA = 512,
    ZDG_SCH_ADVISE_SAVE = 1024,
    ZDG_SCH_ADVISE_QUIT = 2048,
    ZDG_SCH_ADVISE_ADD_SHEET = 4096,
    ZDG_SCH_ADVISE_DELETE_SHEET = 8192,
    ZDG_SCH_ADVISE_ADD_CIRCUIT = 16384,
    ZDG_SCH_ADVISE_DELETE_CIRCUIT = 32768,
    ZDG_SCH_ADVISE_ADD_SYMBOL = 65536,
    ZDG_SCH_ADVISE_DELETE_SYMBOL = 131072,
    ZDG_SCH_ADVISE_ADD_VARIATION = 1048576,
    ZDG_SCH_ADVISE_DELETE_VARIATION = 2097152,
    ZDG_SCH_ADVISE_CHANGE_VARIATION = 4194304,
    ZDG_SCH_ADVISE_ADD_BLOCK = 8388608,
    ZDG_SCH_ADVISE_DELETE_BLOCK = 16777216,
  }

  public enum _ZDG_CB_EVENT {
    /// <summary>
    /// These are consecutive ordinals 0 to 13, one event per value, and are not bits to combine.
    /// </summary>
    ENETDB_MUSTRELOAD = 0,
    ENETDB_NEEDRELOAD = 1,
    ENETDB_POST_CHANGE = 2,
    ENETDB_GRP_CREATED = 3,
    ENETDB_GRP_DELETED = 4,
    ENETDB_GRP_CHANGED = 5,
    ENETDB_GRP_STRUCT_CHANGED = 6,
    ENETDB_PINPAIR_CHANGED = 7,
    ENETDB_REFRESH = 8,
    PROPSPEC_CHANGE = 9,
    ENETDB_PRECLOSE = 10,
    ENETDB_CLEARANCE_CHANGE = 11,
    ENETDB_NCPIN_CHANGE = 12,
    ENETDB_OPEN_CB_CLEARANCE_DLG = 13,
  }

  [Guid("5A0D26F0-CBE8-49D6-9FC5-F993BDDD460F")]
  public enum ZDG_DOCKBAR_ALIGN {
    /// <summary>
    /// The four sides are single bits in the 0xF000 range. ANY is their union, 0x1000 | 0x2000 |
    /// 0x4000 | 0x8000 = 0xF000, so a mask test for any one side also succeeds on ANY.
    /// </summary>
    ZDG_DOCKBAR_ALIGN_LEFT = 0x1000,
    ZDG_DOCKBAR_ALIGN_TOP = 0x2000,
    ZDG_DOCKBAR_ALIGN_RIGHT = 0x4000,
    ZDG_DOCKBAR_ALIGN_BOTTOM = 0x8000,
    ZDG_DOCKBAR_ALIGN_ANY = 0xF000,
  }

  [Guid("2AE183EA-1F71-4EBA-A979-D54861AF3A8D")]
  public enum ZDG_DE_LOCK_STATUS {
    /// <summary>
    /// NOT_LOCKED is 0, and the other members are single bits from 1 up to 32. For example,
    /// READONLY_SHEET with MODAL_ACTIVE is 2 | 16 = 18, so a value is unlocked only when it equals
    /// 0.
    /// </summary>
    ZDG_DE_LOCK_STS_NOT_LOCKED = 0,
    ZDG_DE_LOCK_STS_READONLY_DESIGN = 1,
    ZDG_DE_LOCK_STS_READONLY_SHEET = 2,
    ZDG_DE_LOCK_STS_COMMAND_ACTIVE = 4,
    ZDG_DE_LOCK_STS_LOCK_BY_ADDIN = 8,
    ZDG_DE_LOCK_STS_MODAL_ACTIVE = 16,
    ZDG_DE_LOCK_STS_NOT_ACT_SHTEDT = 32,
  }
}
