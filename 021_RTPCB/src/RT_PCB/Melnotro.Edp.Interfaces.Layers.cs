/*
 * Declares the managed COM views of a PCB layer model. It covers building and combining layer
 * sets, the layer stack with its ordered layer objects and Z positions, an older stack interface
 * that reorders layers, a stackup painter, a layer-to-color map, layer naming and classification
 * helpers, and a layer value iterator. Every interface is IUnknown-based, so native calls bind by
 * vtable slot in declaration order rather than by name. The DoNotUse_ members keep their positions
 * so that later slots stay aligned. IPCB_LayerSet is the shared currency: utilities produce it,
 * and stack helpers and iterator filters take it back as an argument.
 */
using System;
using System.Runtime.InteropServices;

namespace RT_PCB
{
  /// <summary>
  /// Builds and combines layer sets. There is no dispatch, so reordering, inserting or removing any
  /// member shifts every later slot and binds calls to the wrong native method.
  /// </summary>
  [ComVisible(true), 
   Guid("BBD6146A-A3DE-4117-8898-878461EF3010"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerSetUtils 
  {
    /// <summary>
    /// The three Factory overloads are separate slots in the order written, even though C# picks
    /// among them by argument type; moving one changes which native entry each call reaches.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  Factory(Basic.TV7_Layer argL);
    /// <summary>
    /// A reserved slot with no parameters or result, kept so that FactoryA and everything after it
    /// stay at their native positions.
    /// </summary>
    void DoNotUse_Factory_1();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  FactoryA(Basic.TV7_Layer[] argLs);
    /// <summary>
    /// The set structure is passed as a pointer through ref, and marked In to declare it as input
    /// only.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  Factory([In] ref RT_PCB.TV6_LayerSet argLayerSet);
    /// <summary>
    /// Accepts an existing layer iterator as its source, so a filtered iterator can be turned into
    /// a set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  Factory([MarshalAs(UnmanagedType.Interface)] IPCB_LayerIterator argL);
    /// <summary>
    /// Set operations take and return interface pointers, so results compose by nesting calls, for
    /// example Intersection(Union(A, B), SignalLayers()).
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  Complement([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetA);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  Union([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetA, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetB);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  Intersection([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetA, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetB);
    /// <summary>
    /// Booleans in these interfaces are marshaled as one byte (I1) instead of the four-byte Win32
    /// BOOL default. Removing the attribute changes the width read or written across the boundary.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool AreDisjoint([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetA, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetB);
    [return: MarshalAs(UnmanagedType.I1)]
    bool Equal([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetA, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argSetB);
    /// <summary>
    /// These parameterless members each return a set interface and take their own slot in the order
    /// shown.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  EmptySet();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  NonEditableLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  CreateLayerSet();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  InternalPlaneLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  AllLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  SignalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  StandardLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerSet  MechanicalLayers();
    /// <summary>
    /// Two reserved trailing slots. Any new member belongs after them so the existing order holds.
    /// </summary>
    void DoNotUse_SerializeFromString_18();
    void DoNotUse_SerializeToString_19();
  }

  /// <summary>
  /// The full layer stack. COM interop lays out only the members declared on an interface itself,
  /// so the first group repeats IPCB_LayerStackBase member for member, in the same order, to fill
  /// the base slots before the stack-specific members begin.
  /// </summary>
  [ComVisible(true), 
   Guid("5D253893-E569-414B-9FCD-853E8B25006C"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerStack : RT_PCB.IPCB_LayerStackBase
  {
    /// <summary>
    /// This block must stay identical in order and signature to IPCB_LayerStackBase. An edit to one
    /// without the other misaligns every stack-specific slot.
    /// </summary>
    IntPtr I_ObjectAddress();
    string GetState_Name();
    void SetState_Name(string argName);
    void SetState_IsFlex([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsFlex();
    string Id();
    int StateID();
    int Count();
    /// <summary>
    /// Count and Iterator each come in three slots: unfiltered, narrowed by layer class, and
    /// narrowed by class with start and stop layer objects as bounds.
    /// </summary>
    int Count(TLayerClassID argT);
    int Count(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObjectIterator  Iterator();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObjectIterator  Iterator(TLayerClassID argT);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObjectIterator  Iterator(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  First(TLayerClassID argT);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  Last(TLayerClassID argT);
    /// <summary>
    /// Next and Previous step relative to a reference layer object within one layer class, so a
    /// walk starts from First or Last and feeds each result back in.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  Next(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  Previous(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer);
    int Get_ZTop([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
    int Get_ZBottom([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
    /// <summary>
    /// LayerNumberInStack accepts either a layer key or a layer object; the In attribute only marks
    /// direction.
    /// </summary>
    int LayerNumberInStack([In] Basic.TV7_Layer argLayer);
    int LayerNumberInStack([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayerObject);
    string GetDisplayName(TLayerNameDisplayMode argDisplayMode);
    /// <summary>
    /// These members begin the slots that exist only on IPCB_LayerStack, after the repeated base
    /// block.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowTopDielectric();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowBotDielectric();
    void SetState_ShowTopDielectric([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_ShowBotDielectric([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board  Board();
    /// <summary>
    /// LayerObject has one slot for the TV6_Layer key and one for Basic.TV7_Layer, in that order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  LayerObject(TV6_Layer argLayer);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  LayerObject(Basic.TV7_Layer argLayer);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_SolderMaskLayer  DielectricTop();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_SolderMaskLayer  DielectricBottom();
    TLayerStackType GetState_LayerStackType();
    void SetState_LayerStackType(TLayerStackType argValue);
    void SetState_IsService([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsService();
    /// <summary>
    /// The color is an opaque unsigned value, the same type IPCB_LayerToColor stores per layer.
    /// </summary>
    void SetState_Color(uint argColor);
    uint GetState_Color();
  }

  /// <summary>
  /// Base stack interface. Its member order defines the first slots of IPCB_LayerStack, so any
  /// change here must be mirrored there.
  /// </summary>
  [ComVisible(true), 
   Guid("2B38C7EF-7A92-4000-BCAC-A386E1ED2411"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerStackBase 
  {
    IntPtr I_ObjectAddress();
    string GetState_Name();
    void SetState_Name(string argName);
    void SetState_IsFlex([MarshalAs(UnmanagedType.I1)] bool argValue);
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_IsFlex();
    string Id();
    int StateID();
    int Count();
    int Count(TLayerClassID argT);
    int Count(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObjectIterator  Iterator();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObjectIterator  Iterator(TLayerClassID argT);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObjectIterator  Iterator(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStart, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argStop);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  First(TLayerClassID argT);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  Last(TLayerClassID argT);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  Next(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject  Previous(TLayerClassID argT, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argRefLayer);
    int Get_ZTop([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
    int Get_ZBottom([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayer);
    int LayerNumberInStack([In] Basic.TV7_Layer argLayer);
    int LayerNumberInStack([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject argLayerObject);
    string GetDisplayName(TLayerNameDisplayMode argDisplayMode);
  }

  /// <summary>
  /// An older stack interface that also edits order. Traversal starts with FirstLayer or LastLayer
  /// and passes each result to NextLayer or PreviousLayer.
  /// </summary>
  [ComVisible(true), 
   Guid("72C21AAF-03C8-4383-BBEE-D3F1D294FA04"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerStack_V7 
  {
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_Board  GetState_Board();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  GetState_LayerObject(TV6_Layer argL);
    TLayerStackStyle GetState_LayerStackStyle();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_DielectricObject  GetState_DielectricTop();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_DielectricObject  GetState_DielectricBottom();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowTopDielectric();
    [return: MarshalAs(UnmanagedType.I1)]
    bool GetState_ShowBotDielectric();
    void SetState_ShowTopDielectric([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_ShowBotDielectric([MarshalAs(UnmanagedType.I1)] bool argValue);
    void SetState_LayerStackStyle(TLayerStackStyle argSS);
    /// <summary>
    /// RemoveFromStack and the two insert methods change the order that the traversal members walk.
    /// In the inserts, the reference layer comes first and the layer being placed comes second.
    /// </summary>
    void RemoveFromStack([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argL);
    void InsertInStackBelow([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argRefL, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argL);
    void InsertInStackAbove([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argRefL, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argL);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  FirstLayer();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  NextLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argL);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  PreviousLayer([MarshalAs(UnmanagedType.Interface)] IPCB_LayerObject_V7 argL);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  LastLayer();
    void InsertLayer(TV6_Layer argL);
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_InternalPlane_V7  LastInternalPlane();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  FirstAvailableSignalLayer();
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_InternalPlane_V7  FirstAvailableInternalPlane();
    int SignalLayerCount();
    int LayersInStackCount();
    /// <summary>
    /// Placed last so that this TV7-keyed lookup does not move the TV6-keyed GetState_LayerObject
    /// slot.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerObject_V7  GetState_LayerObject_V7(Basic.TV7_Layer argL);
  }

  /// <summary>
  /// Binds a server document to a stackup view.
  /// </summary>
  [ComVisible(true), 
   Guid("0AA3E2C8-563C-4547-9B8E-DFEC4A707E74"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerStackupDocumentPainterView 
  {
    void SetState_DocumentToPaint([In, MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IServerDocument argDocument);
    /// <summary>
    /// Takes no arguments, so it acts on whatever document was last passed to
    /// SetState_DocumentToPaint.
    /// </summary>
    void Refresh();
  }

  /// <summary>
  /// A map from layer key to an unsigned color value, with bulk transfer, comparison and iteration
  /// over its keys.
  /// </summary>
  [ComVisible(true), 
   Guid("F5F132A5-6F6B-4C3F-B880-72E23EE2714D"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerToColor 
  {
    /// <summary>
    /// GetData and SetData are keyed by Basic.TV7_Layer; Exists reports whether a key has an entry.
    /// </summary>
    uint GetData([In] Basic.TV7_Layer argKey);
    void SetData([In] Basic.TV7_Layer argKey, [In] uint argData);
    /// <summary>
    /// CopyTo and ReplicateTo both take another map as the target argument, argRight.
    /// </summary>
    void CopyTo([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerToColor argRight);
    void ReplicateTo([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerToColor argRight);
    IntPtr I_ObjectAddress();
    void Clear();
    int Count();
    /// <summary>
    /// Returns the value iterator declared below, which walks the layers this map holds.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    IPCB_LayerValueIterator  LayerIterator();
    [return: MarshalAs(UnmanagedType.I1)]
    bool EqualTo([In, MarshalAs(UnmanagedType.Interface)] IPCB_LayerToColor argOther);
    [return: MarshalAs(UnmanagedType.I1)]
    bool Exists([In] Basic.TV7_Layer argLayer);
  }

  /// <summary>
  /// Helpers for converting layer keys to and from text, classifying keys, and picking layers.
  /// </summary>
  [ComVisible(true), 
   Guid("0E8E1613-961F-41A7-A33E-99EA3EC7367B"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerUtils 
  {
    /// <summary>
    /// Strings cross the boundary as BSTR in both directions. AsString pairs with FromString, and
    /// the short display forms pair with each other.
    /// </summary>
    [return: MarshalAs(UnmanagedType.BStr)]
    string AsString(Basic.TV7_Layer argL);
    Basic.TV7_Layer  FromString([MarshalAs(UnmanagedType.BStr)] string argS);
    [return: MarshalAs(UnmanagedType.BStr)]
    string AsShortDisplayString(Basic.TV7_Layer argL);
    Basic.TV7_Layer  FromShortDisplayString([MarshalAs(UnmanagedType.BStr)] string argS);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsElectricalLayer(Basic.TV7_Layer argL);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsMidLayer(Basic.TV7_Layer argL);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsMechanicalLayer(Basic.TV7_Layer argL);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsSignalLayer(Basic.TV7_Layer argL);
    [return: MarshalAs(UnmanagedType.I1)]
    bool IsInternalPlaneLayer(Basic.TV7_Layer argL);
    /// <summary>
    /// Takes a partition and a set of layers to skip and returns one layer key. The excluded set
    /// can be built with IPCB_LayerSetUtils, for example Union of two sets.
    /// </summary>
    Basic.TV7_Layer  FirstLayerInRange(RT_PCB.TLayerPartition argLayerType, [MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argUnAvaiableLayers);
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerListIterator  LayerIterator_PossibleLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerListIterator  LayerIterator_PossibleSummer09Layers();
    /// <summary>
    /// The index is unsigned, which rules out negative values at the call site.
    /// </summary>
    Basic.TV7_Layer MechanicalLayer(uint argI);
  }

  /// <summary>
  /// The members declared here form this interface's own vtable after IUnknown. The two listed base
  /// interfaces do not add slots to it through interop.
  /// </summary>
  [ComVisible(true), 
   Guid("85688C02-3D25-4029-A5F5-A3F70AF20A2B"), 
   InterfaceType(ComInterfaceType.InterfaceIsIUnknown)
  ]
  public interface IPCB_LayerValueIterator : ILayerValueIterator, RT_PCB.IPCB_LayerIterator
  {
    /// <summary>
    /// Iteration either starts with First or with SetBeforeFirst followed by Next, continuing while
    /// the result is true; Layer reads the current key.
    /// </summary>
    [return: MarshalAs(UnmanagedType.I1)]
    bool First();
    void SetBeforeFirst();
    [return: MarshalAs(UnmanagedType.I1)]
    bool Next();
    Basic.TV7_Layer Layer();
    /// <summary>
    /// Each AddFilter member returns the iterator typed as IPCB_LayerIterator, the type that
    /// IPCB_LayerSetUtils.Factory accepts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerIterator  AddFilter_SignalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerIterator  AddFilter_ElectricalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerIterator  AddFilter_InternalPlaneLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerIterator  AddFilter_MechanicalLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerIterator  AddFilter_MiscLayers();
    [return: MarshalAs(UnmanagedType.Interface)]
    RT_PCB.IPCB_LayerIterator  AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] IPCB_LayerSet argLayerSet);
    /// <summary>
    /// Three reserved slots that hold the positions after the filters; they must keep their place
    /// in the order.
    /// </summary>
    void DoNotUse_AddFilter_LayerSet_10();
    void DoNotUse_GetValue_0();
    void DoNotUse_SetValue_1();
  }
}
