/*
 * Declares the COM contracts through which .NET code calls model editors, model and datafile type
 * registries, report tables, search results and sub-library data implemented in unmanaged code,
 * plus the enums passed to them. Every interface is IUnknown-based, so the runtime binds each
 * method to a vtable slot by its position after the three IUnknown slots; reordering, inserting or
 * removing a member misroutes every call after it. The MarshalAs attributes fix the wire form of
 * each value: BStr for COM strings, LPWStr for wide C strings, I1 for one-byte booleans. The
 * interface-typed results link the types: IModelTypeManager hands out IModelType and
 * IModelDatafileType, IModelType hands out its IModelEditor, and the editor creates IModelDatafile
 * and IServerModel objects.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_IntegratedLibrary
{
    /// <summary>
    /// ComVisible exposes the interface to COM, InterfaceIsIUnknown gives a plain vtable with no
    /// IDispatch slots, and the Guid is the IID the runtime queries for when a COM object is cast
    /// to this interface, so it has to match the unmanaged declaration exactly or the cast fails.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D07CE7EF-C253-4727-A819-FD357DFFDB9E")]
    public interface IModelDatafile
    {
        /// <summary>
        /// For a BStr return the runtime copies the returned BSTR into a managed string and then
        /// frees the BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string FullPath();

        int EntityCount();

        /// <summary>
        /// EntityName takes an index with no range check on the managed side, so what an index
        /// outside 0 to EntityCount() - 1 produces is up to the unmanaged implementation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string EntityName(int argnIndex);

        void AddEntity([MarshalAs(UnmanagedType.BStr)] string argName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("86EEBB30-1C59-4CD8-BD5C-4A5C4300F105")]
    public interface IModelDatafileType
    {
        /// <summary>
        /// For an LPWStr return the runtime reads a null-terminated UTF-16 string from the returned
        /// pointer into a new StringBuilder, so editing the result does not reach the unmanaged
        /// side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder FileKind();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder ExtensionFilter();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder Description();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder EntityType();

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelType ModelType();

        /// <summary>
        /// I1 makes the bool cross as a single byte, zero for false and nonzero for true, instead
        /// of the two-byte VARIANT_BOOL that COM interfaces use by default.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SupportsParameters();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B384FBF0-5441-4222-BC6B-38178DCB3E51")]
    public interface IModelEditor
    {
        /// <summary>
        /// This is the first of two EditModel overloads. Each one has its own vtable slot in
        /// declaration order, so the later overload that takes IModel is a separate unmanaged
        /// method despite the shared name.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModel([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchModel, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, TModelEditContext argContext);

        /// <summary>
        /// The path is sent as a wide C string built from the StringBuilder's current text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        IModelDatafile CreateDatafile([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatafilePath);

        void StartingLibraryCompile();

        void FinishedLibraryCompile();

        [return: MarshalAs(UnmanagedType.I1)]
        bool PrepareModel([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argModel);

        [return: MarshalAs(UnmanagedType.Interface)]
        IServerModel CreateServerModel([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IComponentImplementation argModel);

        [return: MarshalAs(UnmanagedType.Interface)]
        RT_ClientServerInterface.IExternalForm GetExternalForm();

        void DrawModel([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatafilePath);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEntityParameters([MarshalAs(UnmanagedType.BStr)] string argEntityName, [MarshalAs(UnmanagedType.BStr)] string argDatafilePath);

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetDefaultModelState([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchModel, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, [MarshalAs(UnmanagedType.I1)] bool argIsLibrary);

        void CrossProbeEntity([MarshalAs(UnmanagedType.BStr)] string argEntityName, [MarshalAs(UnmanagedType.BStr)] string argDatafilePath);

        /// <summary>
        /// [In] limits the BStr arguments to caller-to-callee marshaling. The two enum arguments
        /// cross as their underlying integer values.
        /// </summary>
        void DrawModelToMetaFile([In, MarshalAs(UnmanagedType.BStr)] string argFileName, [In, MarshalAs(UnmanagedType.BStr)] string argModelName, [In, MarshalAs(UnmanagedType.BStr)] string argDatafilePath, Rt_Util.TPaintColorMode argPaintColorMode, rt_basic.TPaintScaleMode argPaintScaleMode);

        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModel([MarshalAs(UnmanagedType.Interface)] IModel argModel, [MarshalAs(UnmanagedType.Interface)] Rt_MelnotroLibrary.IDItemRevision argDItemRevision, [MarshalAs(UnmanagedType.Interface)] Rt_MelnotroLibrary.IMelnotroLibrary argltiumLibrary);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DrawModel_FromModel([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.Interface)] IModel argModel);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DrawModel_FromSchImpl([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchImpl);

        /// <summary>
        /// The two ref strings are marshaled both ways: the current values go in as BSTRs, and
        /// whatever BSTRs the callee leaves in them replace the caller's strings on return.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModelMap([In, MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IULB_ItemRevision argModelRevision, [In, MarshalAs(UnmanagedType.Interface)] Rt_EDMS.IEDMS_Vault argVault, [In, MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, [MarshalAs(UnmanagedType.BStr)] ref string argMapAsString, [MarshalAs(UnmanagedType.BStr)] ref string argExcludedParts);

        [return: MarshalAs(UnmanagedType.I1)]
        bool DrawModel_FromStepFile([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argStepFilePath);
    }

    /// <summary>
    /// Passed to EditModel and EditModel_ReadOnly as its underlying int. The first four members
    /// take 0 through 3 implicitly, so IsSch = 4 and IsSchLib = 5 are separate values, not aliases;
    /// a check against eModelEditContext_Schematic (0) will not match IsSch.
    /// </summary>
    public enum TModelEditContext
    {
        eModelEditContext_Schematic,
        eModelEditContext_Library,
        eModelEditContext_MelnotroLibrary,
        eModelEditContext_DesignItemManager,
        // Names the callers use for these members.
        IsSch = 4,
        IsSchLib = 5,
    }

    /// <summary>
    /// This extension interface has its own IID. A caller reaches it by casting an editor object,
    /// which issues a QueryInterface and throws InvalidCastException if the unmanaged editor does
    /// not implement it.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("23527D3A-FCA5-4157-8582-E7C3BA2A031F")]
    public interface IModelEditor2
    {
        void Config([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.BStr)] string argParameters);

        /// <summary>
        /// argComponentHandle crosses as a raw pointer-sized value, with no marshaling or lifetime
        /// handling by the runtime.
        /// </summary>
        void DrawModel_FromHandle([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, IntPtr argComponentHandle);

        /// <summary>
        /// The primitive is typed as object but marshaled as an interface pointer rather than a
        /// VARIANT, so the argument has to be a COM object or a COM-visible managed object.
        /// </summary>
        void DrawModel_FromPCBPrimitive([MarshalAs(UnmanagedType.Interface)] RT_ClientServerInterface.IExternalForm argExternalForm, [MarshalAs(UnmanagedType.Interface)] object argPCBPrimitive);
    }

    /// <summary>
    /// Reached through a separate cast and QueryInterface like IModelEditor2; the slot order here
    /// is independent of the other editor interfaces.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8C4CF51C-D505-49C1-9488-AE79036D39A2")]
    public interface IModelEditor3
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool EditModel_ReadOnly([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchModel, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp, TModelEditContext argContext);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEntityParametersSkipModels([MarshalAs(UnmanagedType.BStr)] string argEntityName, [MarshalAs(UnmanagedType.BStr)] string argDatafilePath);

        [return: MarshalAs(UnmanagedType.BStr)]
        string ReadComponentParamsTOCFromLibraryFile([In, MarshalAs(UnmanagedType.BStr)] string argDatafilePath);
    }

    /// <summary>
    /// An editor that lacks this IID makes the cast to IModelEditor4 throw, so a caller can use
    /// InitModel only after a successful cast.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("1898B40D-DCB9-4F50-803D-6CF7C5001F8C")]
    public interface IModelEditor4
    {
        [return: MarshalAs(UnmanagedType.I1)]
        bool InitModel([MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Implementation argSchModel, [MarshalAs(UnmanagedType.Interface)] Rt_Schematic.ISch_Component argSchComp);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B1945B1A-D23C-47AF-BD6E-8C83AC06762C")]
    public interface IModelEditorSelectionManagerController
    {
        void SetManager([In, MarshalAs(UnmanagedType.Interface)] IModelEditorSelectionManager argManager);

        void ResetManager();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("11BB275A-A45F-48EB-B669-4DAD027ED4AA")]
    public interface IModelType
    {
        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder Name();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder Description();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder ServerName();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder PortDescriptor();

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelEditor Editor();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Previewable();

        [return: MarshalAs(UnmanagedType.I1)]
        bool Highlightable();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder ViewableDocKind();

        [return: MarshalAs(UnmanagedType.BStr)]
        string NameW();

        [return: MarshalAs(UnmanagedType.BStr)]
        string DescriptionW();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("54EEF3EC-8B6C-4EE0-9B5B-0F0530AAEA80")]
    public interface IModelTypeManager
    {
        int ModelTypeCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelType ModelTypeAt(int argnIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelType ModelTypeFromName([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argName);

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelType ModelTypeFromServerName([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argName);

        int ModelDatafileTypeCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelDatafileType ModelDatafileTypeAt(int argnIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        IModelDatafileType ModelDatafileTypeFromKind([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argKind);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("4DDDDE4E-2789-455B-A991-4E35EC89FD43")]
    public interface IReportParameters
    {
        int GetParameterCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterName(int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetParameterValue(int argIndex);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("72486F19-B480-4815-BB36-80516723E776")]
    public interface IReportTableInfo
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTitle();

        int GetColumnCount();

        /// <summary>
        /// GetCurRowCell takes no row argument, so on this interface the current row can only be
        /// moved by SetFirstRow and SetNextRow, and their bool results are the only
        /// row-availability signal it exposes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool SetFirstRow();

        [return: MarshalAs(UnmanagedType.I1)]
        bool SetNextRow();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurRowCell(int argColumn);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("782ACD1B-874C-45BF-A4A3-031AA7B70C99")]
    public interface ISearchComponentResult
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        ILibraryComponentData ComponentData();

        [return: MarshalAs(UnmanagedType.BStr)]
        string LibraryGUID();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8F927A0A-C0F0-4B41-B416-B2D971C52270")]
    public interface ISearchComponentResultList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// Interop does not carry base-interface methods into a derived COM interface's vtable, so
        /// these seventeen placeholders redeclare the rt_basic.IInterfaceList slots and put
        /// GetSearchComponentResult in the slot after them. The placeholders mark position only;
        /// removing or reordering any of them shifts GetSearchComponentResult onto a different
        /// unmanaged method.
        /// </summary>
        void DoNotUse_Get_0();
        void DoNotUse_GetCapacity_1();
        void DoNotUse_GetCount_2();
        void DoNotUse_Put_3();
        void DoNotUse_SetCapacity_4();
        void DoNotUse_SetCount_5();
        void DoNotUse_Clear_6();
        void DoNotUse_Delete_7();
        void DoNotUse_Exchange_8();
        void DoNotUse_First_9();
        void DoNotUse_IndexOf_10();
        void DoNotUse_Add_11();
        void DoNotUse_Insert_12();
        void DoNotUse_Last_13();
        void DoNotUse_Remove_14();
        void DoNotUse_Lock_15();
        void DoNotUse_Unlock_16();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISearchComponentResult GetSearchComponentResult(int argI);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("6E26E045-860E-4266-93CE-976E124DE40F")]
    public interface IServerModel
    {
        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder Name();

        int PortCount();

        [return: MarshalAs(UnmanagedType.LPWStr)]
        StringBuilder PortName(int argnIndex);

        void AddPort([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argName);

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckSchPins();

        [return: MarshalAs(UnmanagedType.I1)]
        bool CheckModelPins();
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("3E58F87C-FB59-4DE0-9A8A-7E5B9166BDA4")]
    public interface IServerModel2
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState_Parameters();

        void SetState_Parameters([MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("AF2DC8EE-746C-4BA6-8C67-58E011031370")]
    public interface ISubLibraryData
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        string GUID();

        [return: MarshalAs(UnmanagedType.BStr)]
        string Name();

        /// <summary>
        /// Next takes no argument, so the walk over components relies on a position kept by the
        /// implementing object between First and Next calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ILibraryComponentData First();

        [return: MarshalAs(UnmanagedType.Interface)]
        ILibraryComponentData Next();

        int KeyFieldCount();

        /// <summary>
        /// [In] on a by-value int changes nothing, because the int already travels one way only.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetKeyField([In] int argIndex);

        [return: MarshalAs(UnmanagedType.Interface)]
        ILibraryComponentData FindComponentByGUID([In, MarshalAs(UnmanagedType.BStr)] string argGUID);

        int FieldCount();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetField([In] int argIndex);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("8B4BDF97-9587-4CDA-8334-70A94922F023")]
    public interface ISubLibraryDataList : rt_basic.IInterfaceList
    {
        /// <summary>
        /// These are the same seventeen position-only slots as in ISearchComponentResultList, and
        /// they keep GetSubLibraryData after the inherited list methods.
        /// </summary>
        void DoNotUse_Get_0();
        void DoNotUse_GetCapacity_1();
        void DoNotUse_GetCount_2();
        void DoNotUse_Put_3();
        void DoNotUse_SetCapacity_4();
        void DoNotUse_SetCount_5();
        void DoNotUse_Clear_6();
        void DoNotUse_Delete_7();
        void DoNotUse_Exchange_8();
        void DoNotUse_First_9();
        void DoNotUse_IndexOf_10();
        void DoNotUse_Add_11();
        void DoNotUse_Insert_12();
        void DoNotUse_Last_13();
        void DoNotUse_Remove_14();
        void DoNotUse_Lock_15();
        void DoNotUse_Unlock_16();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISubLibraryData GetSubLibraryData(int argI);
    }

    /// <summary>
    /// The first twelve members take 0 through 11 implicitly. LibraryTypeDatabase, eDatabaseLib,
    /// eltDatabase and ltDatabase all equal eLibDatabase (3). INTLIB_LIBRARY_TYPE_SIMULATION and
    /// LibraryTypeSimulation equal eLibSimLib (9). LibraryTypeIntegrated, LibraryTypeSource and
    /// LibraryTypeDatafile equal 0, 1 and 2. The remaining names take new numbers 12 through 27, so
    /// TLibraryType_Database (21) is not eLibDatabase. Because values repeat, ToString on 3 may
    /// give any of its names, so compare values, not names.
    /// </summary>
    public enum TLibraryType
    {
        eLibIntegrated,
        eLibSource,
        eLibDatafile,
        eLibDatabase,
        eLibNone,
        eLibQuery,
        eLibMelnotro,
        eLibDesignItems,
        eLibVault,
        eLibSimLib,
        eLibSimMdl,
        eLibSimCkt,
        // Names the callers use for these members.
        INTEGRATEDLIBRARY_LIBRARY = 12,
        INTLIB_LIBRARY_TYPE_MIXEDSIM = 13,
        INTLIB_LIBRARY_TYPE_POWERSIM = 14,
        INTLIB_LIBRARY_TYPE_SIMULATION = eLibSimLib,
        Intlib = 15,
        LT_BOMLibrary = 16,
        LibraryTypeComponent = 17,
        LibraryTypeDatabase = eLibDatabase,
        LibraryTypeDatafile = eLibDatafile,
        LibraryTypeIntegrated = eLibIntegrated,
        LibraryTypeSimulation = eLibSimLib,
        LibraryTypeSimulationSource = 18,
        LibraryTypeSource = eLibSource,
        Pcblib = 19,
        Schlib = 20,
        TLibraryType_Database = 21,
        TLibraryType_Integrated = 22,
        Xsilib = 23,
        eDatabaseLib = eLibDatabase,
        ePcbLib = 24,
        eltDatabase = eLibDatabase,
        ltDatabase = eLibDatabase,
        ltLocalDbLib = 25,
        ltLocalLib = 26,
        ltLocalSVNDbLib = 27,
    }
}
