/*
 * Declares the managed view of a native COM application object so that C# code can drive it. The
 * runtime supplies every body, because ComImport with InternalCall and MethodCodeType.Runtime
 * leaves no managed code to run. Each call reaches the native object either through its vtable
 * slot or, since the interface is marked dual, through IDispatch by DispId. Strings cross as
 * BSTRs, and bool values use the COM VARIANT_BOOL form by default. Three methods return further
 * COM interfaces, and one of those is this same type. No state lives on the managed side; all of
 * it is held by the native object.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Lordalia.LE
{
    /// <summary>
    /// The GUID must equal the interface ID the native object accepts in QueryInterface, or casting
    /// a COM object to this type throws InvalidCastException.
    /// </summary>
    [GuidAttribute("98676A81-7AE4-11D3-82B2-00E02932A7B8")]
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IZDG_LibApplication
    {
        /// <summary>
        /// Declaration order fixes the vtable slot each method binds to, so inserting, removing or
        /// reordering members would send early-bound calls to the wrong native function; the DispId
        /// values only steer late-bound IDispatch calls.
        /// </summary>
        [DispId(1610743811)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void InterpretCmd([In, MarshalAs(UnmanagedType.BStr)] string Command);

        /// <summary>
        /// cmdInterface is marshalled as an IDispatch pointer, so the object passed must be
        /// reachable through IDispatch; the bool result arrives as a VARIANT_BOOL.
        /// </summary>
        [DispId(1610743812)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool AddCommand([In] int dwCookie, [In, MarshalAs(UnmanagedType.BStr)] string bName, [In, MarshalAs(UnmanagedType.BStr)] string bdescript, [In, MarshalAs(UnmanagedType.IDispatch)] object cmdInterface);

        [DispId(1610743813)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool AddCommandBarButton([In] int dwCookie, [In, MarshalAs(UnmanagedType.BStr)] string cmdName, [In, MarshalAs(UnmanagedType.BStr)] string cmdcaption, [In, MarshalAs(UnmanagedType.BStr)] string cmdttip, [In] int bitmapoffset);

        /// <summary>
        /// button is a 16-bit short while the event code and both coordinates are 32-bit ints;
        /// changing any of these widths would break the native call signature.
        /// </summary>
        [DispId(1610743814)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ReceiveMessage([In] int ivent, [In] short button, [In] int posX, [In] int posY);

        [DispId(1610743815)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OpenDesign([In, MarshalAs(UnmanagedType.BStr)] string bDsnName);

        [DispId(1610743816)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CloseDesign([In] bool fSave);

        [DispId(1610743817)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CreateDesign();

        [DispId(1610743818)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Close();

        [DispId(1610743819)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CopySymbol([In, MarshalAs(UnmanagedType.BStr)] string bSrcSymbPath, [In, MarshalAs(UnmanagedType.BStr)] string bDstDirectory);

        /// <summary>
        /// Both alignment arguments use ZDG_DOCKBAR_ALIGN; ComAliasName only records the type
        /// library alias and does not change how the enum is marshalled.
        /// </summary>
        [DispId(1610743820)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int CreatePanelMenu([In, MarshalAs(UnmanagedType.BStr)] string bName, [In, MarshalAs(UnmanagedType.BStr)] string bCaption, [In] bool fEnableDocking, [In, ComAliasName("Lordalia.LE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockAlign, [In] bool fTabLinked, [In] bool fView, [In, ComAliasName("Lordalia.LE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockBarID);

        [DispId(1610743821)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RemovePanelMenu([In, MarshalAs(UnmanagedType.BStr)] string bName);

        [DispId(1610743822)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void RegisterPanelContent([In, MarshalAs(UnmanagedType.BStr)] string bDlgName, [In] int lBarID);

        [DispId(1610743823)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DoAction([In] int CmdID);

        /// <summary>
        /// op is an optional VARIANT, so C# callers may omit it; the compiler then passes
        /// Type.Missing, which reaches native code as a missing-argument VARIANT rather than as
        /// null.
        /// </summary>
        [DispId(1610743830)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CreateLibrary([In, MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object op);

        /// <summary>
        /// Takes the same optional op as CreateLibrary and follows the same rule when it is
        /// omitted.
        /// </summary>
        [DispId(1610743831)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OpenLibrary([In, MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object op);

        [DispId(1610743832)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CloseLibrary([In] bool fSave);

        [DispId(1610743835)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void ResetCmdLineArg();

        [DispId(1610743836)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddCmdLineArg([In, MarshalAs(UnmanagedType.BStr)] string bstrArg);

        [DispId(1610743837)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetLibDllNames([In, MarshalAs(UnmanagedType.BStr)] string bstrLibSelectDll, [In, MarshalAs(UnmanagedType.BStr)] string bstrLibAccessDll);

        /// <summary>
        /// The result comes back as a COM interface pointer that the runtime wraps in a managed
        /// object of the declared type.
        /// </summary>
        [DispId(1610743838)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ZDG_LibParam GetLibOpenParam();

        /// <summary>
        /// COM property getters that take arguments are imported as get_ methods, which is why this
        /// one is a method; it returns another IZDG_LibApplication and accepts the same optional
        /// op.
        /// </summary>
        [DispId(1610743839)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LibApplication get_ApplicationEx([In, MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In, Optional, MarshalAs(UnmanagedType.Struct)] object op);

        [DispId(1610743840)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_LcdbSaveParam GetLibSaveParam();

        /// <summary>
        /// get_Enterprise shares its DispId with set_Enterprise, so the two are the get and put
        /// halves of one COM property; keep the getter declared first, because that order fixes
        /// their vtable slots.
        /// </summary>
        [DispId(1610743841)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Enterprise();

        /// <summary>
        /// The setter takes a BStr, as the getter returns one; change neither type on its own.
        /// </summary>
        [DispId(1610743841)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_Enterprise([In, MarshalAs(UnmanagedType.BStr)] string pbEnterprise);

        [DispId(1610743843)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void MainFrame([In, MarshalAs(UnmanagedType.BStr)] string bLicName, [In] bool pMainFrame);
    }
}
