/*
 * Declares COM-visible interfaces, all based on IUnknown, through which managed code reaches board
 * objects: a 3D model exporter, a board collection, two board extension interfaces, a board
 * iterator, a named layer set and a manager for such sets. None holds code. Each method is a
 * vtable slot placed by declaration order, so adding, removing or reordering members moves every
 * later slot. Booleans cross as one byte through MarshalAs I1 rather than the default four-byte
 * form, and interface-typed arguments and results travel as interface pointers. Most settings are
 * exposed as GetState_/SetState_ pairs.
 */
using System;
using System.Runtime.InteropServices;

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// The Guid fixes the interface identity, and together with member order it must match the
   /// implementation on the other side of the COM boundary.
   /// </summary>
   [ComVisible(true), Guid("5EA4B2BC-D613-42EE-9FFD-988C47B7746E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_Board3DModelExporter
   {
   /// <summary>
   /// The DoNotUse_ names carry a suffix equal to the zero-based position among this interface's
   /// own declarations, so this is slot 0 and must stay first to keep the real methods aligned.
   /// </summary>
   void DoNotUse_ExportBoard3DModel_0();
   /// <summary>
   /// The document, board and project are all passed as COM interface pointers.
   /// </summary>
   void ExportBoard3DModelToOCCDoc([MarshalAsAttribute(UnmanagedType.Interface)] RT_OccWrapper.IOCCDocument argOccDoc, [MarshalAsAttribute(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard, [MarshalAsAttribute(UnmanagedType.Interface)] RT_Workspace.IProject argProject);
   /// <summary>
   /// The return attribute sends the result back as a single byte; the setter below marshals its
   /// argument the same way.
   /// </summary>
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_ExportFoldedBoard();
   void SetState_ExportFoldedBoard([MarshalAs(UnmanagedType.I1)] bool argValue);
   int GetState_ExportFoldedBoardRate();
   void SetState_ExportFoldedBoardRate(int argValue);
   RT_PCB.TBoard3DModelExportComponentOptions GetState_ExportComponentOptions();
   void SetState_ExportComponentOptions(RT_PCB.TBoard3DModelExportComponentOptions argValue);
   RT_PCB.TBoard3DModelExportModelsOptions GetState_ExportModelsOption();
   void SetState_ExportModelsOption(RT_PCB.TBoard3DModelExportModelsOptions argValue);
   RT_PCB.TBoard3DModelExportHolesOptions GetState_ExportHolesOption();
   void SetState_ExportHolesOption(RT_PCB.TBoard3DModelExportHolesOptions argValue);
   RT_PCB.TBoard3DModelExportCopperOptions GetState_ExportCopperOption();
   void SetState_ExportCopperOption(RT_PCB.TBoard3DModelExportCopperOptions argValue);
   /// <summary>
   /// The copper layer uses the Basic.TV7_Layer type, not the RT_PCB.TV6_Layer type seen in the
   /// layer set manager.
   /// </summary>
   Basic.TV7_Layer GetState_ExportCopperLayer();
   void SetState_ExportCopperLayer(Basic.TV7_Layer argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_CanSelectPrimitives();
   void SetState_CanSelectPrimitives([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_IncludeMechanicalPadHoles();
   void SetState_IncludeMechanicalPadHoles([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_IncludeElectricalPadHoles();
   void SetState_IncludeElectricalPadHoles([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_IncludeFreePadHoles();
   void SetState_IncludeFreePadHoles([MarshalAs(UnmanagedType.I1)] bool argValue);
   RT_PCB.TBoard3DModelExportComponentSuffix GetState_ComponentSuffixType();
   void SetState_ComponentSuffixType(RT_PCB.TBoard3DModelExportComponentSuffix argValue);
   /// <summary>
   /// These two take the zero-based positions 26 and 27, since the preceding twelve getter/setter
   /// pairs plus the two leading methods fill slots 0 to 25.
   /// </summary>
   void DoNotUse_GetState_ComponentSuffix_26();
   void DoNotUse_SetState_ComponentSuffix_27();
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_ExportPadAndViaBarrelsOnly();
   void SetState_ExportPadAndViaBarrelsOnly([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_IncludeCoverLayer();
   void SetState_IncludeCoverLayer([MarshalAs(UnmanagedType.I1)] bool argValue);
   /// <summary>
   /// Options arrive as a plain int, with a further int that caps vertices per body.
   /// </summary>
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_CopperBodyList GetCopperBodyList([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard, int argOptions, int argMaxVertexPerBody);
   /// <summary>
   /// Same board and options as GetCopperBodyList, without the vertex cap argument.
   /// </summary>
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_CopperBodyList GetCopperBodyList2([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard, int argOptions);
}
}

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// Boards are addressed by an int index next to GetCount, or added and removed by interface
   /// reference.
   /// </summary>
   [ComVisible(true), Guid("1DF11078-FE9C-4F04-8898-11A06113F333"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_BoardCollection
   {
   int GetCount();
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_Board GetBoard(int argIndex);
   void AddBoard([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
   void RemoveBoard([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Board argBoard);
   void Clear();
}
}

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// Extends the board with read-only mode, file load/save in several formats, rule handling and
   /// signal delay queries.
   /// </summary>
   [ComVisible(true), Guid("AF9B7AA2-3290-463A-A02C-0A1EB9E791F0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_BoardEx
   {
   void SelectedObjects_SetFilterDisabled([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool SelectedObjects_GetFilterDisabled();
   /// <summary>
   /// Both read-only mode calls report their outcome as a one-byte bool.
   /// </summary>
   [return:MarshalAs(UnmanagedType.I1)]
   bool BeginReadOnlyMode();
   [return:MarshalAs(UnmanagedType.I1)]
   bool EndReadOnlyMode();
   [return:MarshalAs(UnmanagedType.I1)]
   bool IsReadOnly();
   void LoadFromJSONFile(string argFilename);
   void SaveToJSONFile(string argFilename);
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_ExpressionManager GetExpressionManager();
   void LoadFromPCBFile(string argFilename);
   void SaveToPCBFile(string argFilename);
   void LoadFromASCIIFile(string argFilename);
   void SaveToASCIIFile(string argFilename);
   /// <summary>
   /// The second argument's name is kept as declared and crosses as a one-byte bool.
   /// </summary>
   void LoadFromPCBLibraryFile(string argFilename, [MarshalAs(UnmanagedType.I1)] bool argrrangeComponents);
   void SaveToPCBLibraryFile(string argFilename);
   void LoadFromCMPCBFile(string argFilename);
   void SaveToCMPCBFile(string argFilename);
   /// <summary>
   /// Both config strings and the file name are marked In, so they are only copied toward the
   /// callee. DPI and the top/bottom flag are plain values, and the int result is marshaled as a
   /// four-byte integer.
   /// </summary>
   [return:MarshalAs(UnmanagedType.I4)]
   int RenderToPNG([In] string argOutputFileName, int argDPI, [MarshalAs(UnmanagedType.I1)] bool argTop, [In]  string argConfigType, [In]  string argConfig);
   void RemoveNonExistedCoverlayOutlines();
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_ViaManager GetState_ViaManager();
   /// <summary>
   /// Slots 19 and 20, counted from SelectedObjects_SetFilterDisabled at 0.
   /// </summary>
   void DoNotUse_GetState_MechanicalLayerKindMapping_19();
   void DoNotUse_SetState_MechanicalLayerKindMapping_20();
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_ZoomOnViolations();
   void SetState_ZoomOnViolations([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_IsLocked();
   void SetState_IsLocked([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I4)]
   int PlaceAssemblyDesignators([MarshalAs(UnmanagedType.I1)] bool argUpdateExisting);
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_DesignVariants GetState_DesignVariants();
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_FullComponents GetState_FullComponents();
   string GetState_ConstraintManagerData();
   void SetState_ConstraintManagerData(string argValue);
   void SortRulesByPriority();
   void InvalidatePadCaches();
   void LoadFromCSPCBFile(string argFilename);
   void SaveToCSPCBFile(string argFilename);
   void ResetDelaysCalculator();
   /// <summary>
   /// Both delay queries take a primitive as an interface pointer and return a double.
   /// </summary>
   double GetSignalDelayForPrim([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
   double GetSignalDelayPerMeter([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
   [return:MarshalAs(UnmanagedType.I4)]
   int Drillmanager_GetDrillSymbolIndex([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_Primitive argPrimitive);
   void SetState_UseConstraintManager([MarshalAs(UnmanagedType.I1)] bool argValue);
   [return:MarshalAs(UnmanagedType.I1)]
   bool GetState_UseConstraintManager();
   [return:MarshalAs(UnmanagedType.I1)]
   bool SaveRulesToFile(string argFilename);
   /// <summary>
   /// The rule set returns as an RT_PCB.TRuleSet value with no MarshalAs attribute, while saving
   /// returns a one-byte bool.
   /// </summary>
   RT_PCB.TRuleSet LoadRulesFromFile(string argFilename);
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_Region GetVoidsOnPlaneLayer(Basic.TV7_Layer argLayer);
}
}

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// Answers point queries from two int coordinates, returning the board region or layer stack
   /// found there.
   /// </summary>
   [ComVisible(true), Guid("B98F0060-105E-4F03-A2F5-5A9169EC83B4"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_BoardEx2
   {
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_BoardRegion GetBoardRegionAtPoint(int argX, int argY);
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_LayerStack GetLayerStackAtPoint(int argX, int argY);
}
}

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// Derives from IPCB_AbstractIterator and adds a First/Next pair that yields primitives, plus
   /// filters of several kinds.
   /// </summary>
   [ComVisible(true), Guid("44CB3F23-0DEE-42E7-AD0C-13F2C878FD25"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_BoardIterator :  RT_PCB.IPCB_AbstractIterator
   {
   /// <summary>
   /// The result is a raw pointer-sized value, not an interface.
   /// </summary>
   System.IntPtr I_ObjectAddress();
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_Primitive FirstPCBObject();
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_Primitive NextPCBObject();
   void SetState_FilterAll();
   void AddFilter_ObjectSet(RT_PCB.TObjectSet argObjectSet);
   /// <summary>
   /// This overload passes the TV6_LayerSet struct by pointer. The In attribute means changes are
   /// not copied back.
   /// </summary>
   void AddFilter_LayerSet([In] ref RT_PCB.TV6_LayerSet argLayerSet);
   void AddFilter_LayerSet([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet);
   /// <summary>
   /// Slot 7 sits between the two interface-taking layer set filters, so neither may move across
   /// it.
   /// </summary>
   void DoNotUse_AddFilter_LayerSet_7();
   void AddFilter_IPCB_LayerSet([MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayerSet);
   /// <summary>
   /// LPArray passes only a pointer to the first element. No length goes with it, since no size
   /// parameter is given.
   /// </summary>
   void AddFilter_LayerSetA([MarshalAs(UnmanagedType.LPArray)] Basic.TV7_Layer[] argLayerSet);
   /// <summary>
   /// Two corner points given as four ints.
   /// </summary>
   void AddFilter_Area(int argx1, int argy1, int argx2, int argy2);
   void AddFilter_AllLayers();
   void AddFilter_Method(RT_PCB.TIterationMethod argMethod);
   void AddFilter_ProcessSpecialLayers();
}
}

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// A named layer set exposing its layers and a name returned as a BSTR.
   /// </summary>
   [ComVisible(true), Guid("E586579B-2412-4CDE-8C7A-65548ED63505"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_BoardLayerSet
   {
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_LayerSet GetLayers();
   [return:MarshalAs(UnmanagedType.BStr)]
   string GetName();
}
}

//=============================================================================
namespace RT_PCB
{
   /// <summary>
   /// Layer sets are found by name or by index within GetState_Count. Creation and update each come
   /// in a TV6 form (struct by reference) and a V7 form (interface plus Basic.TV7_Layer).
   /// </summary>
   [ComVisible(true), Guid("4A429001-58D6-4E5E-A8E1-4D7CD042FD70"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
   public interface IPCB_BoardLayerSetManager
   {
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_BoardLayerSet GetState_LayerSetByName([In]  string argSetName);
   int GetState_Count();
   /// <summary>
   /// Returns an int after creating the set from a name, its layers, the active layer, locked and
   /// current flags, and a position.
   /// </summary>
   int NewLayerSet([In]  string argSetName, [In] ref RT_PCB.TV6_LayerSet argLayers, [In]  RT_PCB.TV6_Layer argActive, [In] [MarshalAs(UnmanagedType.I1)] bool argLocked, [In] [MarshalAs(UnmanagedType.I1)] bool argCurrent, [In]  int argPosition);
   int NewLayerSetV7([In]  string argSetName, [In] [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayers, [In]  Basic.TV7_Layer argActive, [In] [MarshalAs(UnmanagedType.I1)] bool argLocked, [In] [MarshalAs(UnmanagedType.I1)] bool argCurrent, [In]  int argPosition);
   /// <summary>
   /// Unlike NewLayerSet, the active layer comes before the layer set here. The trailing bool is
   /// one byte.
   /// </summary>
   [return:MarshalAs(UnmanagedType.I1)]
   bool UpdateLayerSet([In]  string argSetName, [In]  RT_PCB.TV6_Layer argActive, [In] ref RT_PCB.TV6_LayerSet argLayers, [In] [MarshalAs(UnmanagedType.I1)] bool argFromBot);
   [return:MarshalAs(UnmanagedType.I1)]
   bool UpdateLayerSetV7([In]  string argSetName, [In]  Basic.TV7_Layer argActive, [In] [MarshalAs(UnmanagedType.Interface)] RT_PCB.IPCB_LayerSet argLayers, [In] [MarshalAs(UnmanagedType.I1)] bool argFromBot);
   /// <summary>
   /// Takes a position as an int and returns an int.
   /// </summary>
   int MakeCurrent([In]  int argPos);
   [return:MarshalAs(UnmanagedType.Interface)]
   RT_PCB.IPCB_BoardLayerSet GetState_LayerSetByIndex([In]  int argIndex);
}
}
