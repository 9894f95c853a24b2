/*
 * Declares two creatable COM classes whose methods and events have no managed body; the runtime
 * forwards each call to the underlying COM object. Both classes carry the same members with the
 * same DispIds and signatures. They differ in CLSID and in one implemented interface, so code
 * written against IZDG_LibApplication works with either. Several methods return further COM
 * interfaces, which come back wrapped for managed use. Events arrive through the source interfaces
 * named in ComSourceInterfaces once a handler is attached.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Lordalia.LE
{
	/// <summary>
	/// ComSourceInterfaces takes one string holding both event interface names, each ended by a
	/// null character, with a second null ending the list. With ComImport and this Guid, new
	/// ZDG_SymbolEditorClass() creates the COM object by CLSID. ClassInterface None means no class
	/// interface is generated for it.
	/// </summary>
	[ComSourceInterfaces("Lordalia.LE._ZDG_LibAppEvents\x0000Lordalia.LE._ZDG_DEAppEvents\x0000\x0000"), ClassInterface(ClassInterfaceType.None), Guid("92243A46-464A-11D3-828D-00E02932A7B8"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport()]
	public class ZDG_SymbolEditorClass : IZDG_LibApplication, ZDG_SymbolEditor, _ZDG_LibAppEvents_Event, _ZDG_DEAppEvents_Event
	{
		/// <summary>
		/// DispId 0x60030003 is the number IDispatch callers use for this member. A null Command
		/// crosses as a null BSTR, and a failing HRESULT from the COM side is turned into an
		/// exception rather than returned.
		/// </summary>
		[DispId(0x60030003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void InterpretCmd([In(), MarshalAs(UnmanagedType.BStr)] string Command);
		/// <summary>
		/// The bool result marshals as VARIANT_BOOL by default for a COM call. cmdInterface is
		/// forced to IDispatch, so a managed object passed here reaches the COM side through a
		/// COM-callable wrapper that exposes IDispatch.
		/// </summary>
		[DispId(0x60030004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern bool AddCommand([In()] int dwCookie, [In(), MarshalAs(UnmanagedType.BStr)] string bName, [In(), MarshalAs(UnmanagedType.BStr)] string bdescript, [In(), MarshalAs(UnmanagedType.IDispatch)] object cmdInterface);
		/// <summary>
		/// As In parameters, the three strings are copied into BSTRs that live only for the call,
		/// and bitmapoffset passes as a plain 32-bit int.
		/// </summary>
		[DispId(0x60030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern bool AddCommandBarButton([In()] int dwCookie, [In(), MarshalAs(UnmanagedType.BStr)] string cmdName, [In(), MarshalAs(UnmanagedType.BStr)] string cmdcaption, [In(), MarshalAs(UnmanagedType.BStr)] string cmdttip, [In()] int bitmapoffset);
		/// <summary>
		/// button is a short, so the value handed over is 16-bit and must fit in -32768 to 32767.
		/// The other three arguments are 32-bit ints.
		/// </summary>
		[DispId(0x60030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ReceiveMessage([In()] int ivent, [In()] short button, [In()] int posX, [In()] int posY);
		[DispId(0x60030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void OpenDesign([In(), MarshalAs(UnmanagedType.BStr)] string bDsnName);
		/// <summary>
		/// fSave travels as VARIANT_BOOL, so true arrives as -1 and false as 0.
		/// </summary>
		[DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CloseDesign([In()] bool fSave);
		[DispId(0x60030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CreateDesign();
		[DispId(0x6003000A), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Close();
		[DispId(0x6003000B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CopySymbol([In(), MarshalAs(UnmanagedType.BStr)] string bSrcSymbPath, [In(), MarshalAs(UnmanagedType.BStr)] string bDstDirectory);
		/// <summary>
		/// ComAliasName on the two ZDG_DOCKBAR_ALIGN arguments records the type-library alias for
		/// tools and reflection, while the values themselves cross as the enum's underlying
		/// integer. The int result is returned as is.
		/// </summary>
		[DispId(0x6003000C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int CreatePanelMenu([In(), MarshalAs(UnmanagedType.BStr)] string bName, [In(), MarshalAs(UnmanagedType.BStr)] string bCaption, [In()] bool fEnableDocking, [In(), ComAliasName("Lordalia.LE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockAlign, [In()] bool fTabLinked, [In()] bool fView, [In(), ComAliasName("Lordalia.LE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockBarID);
		[DispId(0x6003000D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void RemovePanelMenu([In(), MarshalAs(UnmanagedType.BStr)] string bName);
		[DispId(0x6003000E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void RegisterPanelContent([In(), MarshalAs(UnmanagedType.BStr)] string bDlgName, [In()] int lBarID);
		[DispId(0x6003000F), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void DoAction([In()] int CmdID);
		/// <summary>
		/// op is marshalled as a VARIANT because it is an object marked UnmanagedType.Struct, and
		/// the Optional attribute lets callers leave it out. The same pairing appears on
		/// OpenLibrary and get_ApplicationEx.
		/// </summary>
		[DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CreateLibrary([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In(), MarshalAs(UnmanagedType.Struct), Optional()] object op);
		[DispId(0x60030017), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void OpenLibrary([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In(), MarshalAs(UnmanagedType.Struct), Optional()] object op);
		[DispId(0x60030018), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CloseLibrary([In()] bool fSave);
		[DispId(0x6003001B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ResetCmdLineArg();
		[DispId(0x6003001C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void AddCmdLineArg([In(), MarshalAs(UnmanagedType.BStr)] string bstrArg);
		[DispId(0x6003001D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void SetLibDllNames([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibSelectDll, [In(), MarshalAs(UnmanagedType.BStr)] string bstrLibAccessDll);
		/// <summary>
		/// The returned interface pointer is wrapped in a runtime callable wrapper typed as
		/// ZDG_LibParam. A null pointer from the COM side comes back as null, so check the result
		/// before use.
		/// </summary>
		[DispId(0x6003001E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ZDG_LibParam GetLibOpenParam();
		/// <summary>
		/// Although named like a getter, it takes bstrLibName and the optional op, so C# calls it
		/// as a method, get_ApplicationEx(name), rather than as a property.
		/// </summary>
		[DispId(0x6003001F), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IZDG_LibApplication get_ApplicationEx([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In(), MarshalAs(UnmanagedType.Struct), Optional()] object op);
		/// <summary>
		/// Same return handling as GetLibOpenParam: an interface pointer wrapped for managed use,
		/// or null.
		/// </summary>
		[DispId(0x60030020), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IZDG_LcdbSaveParam GetLibSaveParam();
		/// <summary>
		/// get_Enterprise and set_Enterprise share DispId 0x60030021 as the get and put halves of
		/// one property, so both carry the same type, a BSTR.
		/// </summary>
		[DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Enterprise();
		[DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void set_Enterprise([In(), MarshalAs(UnmanagedType.BStr)] string pbEnterprise);
		/// <summary>
		/// pMainFrame is passed by value as VARIANT_BOOL, and bLicName as a BSTR.
		/// </summary>
		[DispId(0x60030023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void MainFrame([In(), MarshalAs(UnmanagedType.BStr)] string bLicName, [In()] bool pMainFrame);
		/// <summary>
		/// These extern events belong to the _ZDG_DEAppEvents_Event interface the class implements.
		/// Adding the first handler makes the runtime connect a sink to the COM object's connection
		/// point for that source interface, and removing the last one disconnects it.
		/// </summary>
		public virtual extern event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
		public virtual extern event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
		public virtual extern event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
		public virtual extern event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
	}
	/// <summary>
	/// Only the Guid, which is the CLSID used on creation, and the ZDG_LibraryEditor interface set
	/// this class apart from ZDG_SymbolEditorClass. Its DispIds and signatures match that class
	/// line for line, so a change to one member list needs the same change in the other.
	/// </summary>
	[ComSourceInterfaces("Lordalia.LE._ZDG_LibAppEvents\x0000Lordalia.LE._ZDG_DEAppEvents\x0000\x0000"), ClassInterface(ClassInterfaceType.None), Guid("55327596-4BA9-11D3-828E-00E02932A7B8"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComImport()]
	public class ZDG_LibraryEditorClass : IZDG_LibApplication, ZDG_LibraryEditor, _ZDG_LibAppEvents_Event, _ZDG_DEAppEvents_Event
	{
		[DispId(0x60030003), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void InterpretCmd([In(), MarshalAs(UnmanagedType.BStr)] string Command);
		[DispId(0x60030004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern bool AddCommand([In()] int dwCookie, [In(), MarshalAs(UnmanagedType.BStr)] string bName, [In(), MarshalAs(UnmanagedType.BStr)] string bdescript, [In(), MarshalAs(UnmanagedType.IDispatch)] object cmdInterface);
		[DispId(0x60030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern bool AddCommandBarButton([In()] int dwCookie, [In(), MarshalAs(UnmanagedType.BStr)] string cmdName, [In(), MarshalAs(UnmanagedType.BStr)] string cmdcaption, [In(), MarshalAs(UnmanagedType.BStr)] string cmdttip, [In()] int bitmapoffset);
		[DispId(0x60030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ReceiveMessage([In()] int ivent, [In()] short button, [In()] int posX, [In()] int posY);
		[DispId(0x60030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void OpenDesign([In(), MarshalAs(UnmanagedType.BStr)] string bDsnName);
		[DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CloseDesign([In()] bool fSave);
		[DispId(0x60030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CreateDesign();
		[DispId(0x6003000A), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void Close();
		[DispId(0x6003000B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CopySymbol([In(), MarshalAs(UnmanagedType.BStr)] string bSrcSymbPath, [In(), MarshalAs(UnmanagedType.BStr)] string bDstDirectory);
		/// <summary>
		/// lDockAlign and lDockBarID share the ZDG_DOCKBAR_ALIGN type, so the compiler expects
		/// values of that enum, though any integer cast to it also passes and crosses unchanged.
		/// </summary>
		[DispId(0x6003000C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern int CreatePanelMenu([In(), MarshalAs(UnmanagedType.BStr)] string bName, [In(), MarshalAs(UnmanagedType.BStr)] string bCaption, [In()] bool fEnableDocking, [In(), ComAliasName("Lordalia.LE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockAlign, [In()] bool fTabLinked, [In()] bool fView, [In(), ComAliasName("Lordalia.LE.ZDG_DOCKBAR_ALIGN")] ZDG_DOCKBAR_ALIGN lDockBarID);
		[DispId(0x6003000D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void RemovePanelMenu([In(), MarshalAs(UnmanagedType.BStr)] string bName);
		[DispId(0x6003000E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void RegisterPanelContent([In(), MarshalAs(UnmanagedType.BStr)] string bDlgName, [In()] int lBarID);
		[DispId(0x6003000F), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void DoAction([In()] int CmdID);
		[DispId(0x60030016), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CreateLibrary([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In(), MarshalAs(UnmanagedType.Struct), Optional()] object op);
		[DispId(0x60030017), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void OpenLibrary([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In(), MarshalAs(UnmanagedType.Struct), Optional()] object op);
		[DispId(0x60030018), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void CloseLibrary([In()] bool fSave);
		[DispId(0x6003001B), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void ResetCmdLineArg();
		[DispId(0x6003001C), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void AddCmdLineArg([In(), MarshalAs(UnmanagedType.BStr)] string bstrArg);
		/// <summary>
		/// Both DLL names go across as separate BSTRs, and a null string becomes a null BSTR rather
		/// than an empty one.
		/// </summary>
		[DispId(0x6003001D), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void SetLibDllNames([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibSelectDll, [In(), MarshalAs(UnmanagedType.BStr)] string bstrLibAccessDll);
		[DispId(0x6003001E), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ZDG_LibParam GetLibOpenParam();
		/// <summary>
		/// The result is typed as IZDG_LibApplication, the interface both classes here implement,
		/// so the returned object accepts the same calls; it is null if the COM side returns no
		/// pointer.
		/// </summary>
		[DispId(0x6003001F), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IZDG_LibApplication get_ApplicationEx([In(), MarshalAs(UnmanagedType.BStr)] string bstrLibName, [In(), MarshalAs(UnmanagedType.Struct), Optional()] object op);
		[DispId(0x60030020), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern IZDG_LcdbSaveParam GetLibSaveParam();
		/// <summary>
		/// The get half returns a BSTR that the runtime converts to a string and frees after
		/// copying.
		/// </summary>
		[DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public virtual extern string get_Enterprise();
		/// <summary>
		/// The put half copies pbEnterprise into a temporary BSTR for the call only.
		/// </summary>
		[DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void set_Enterprise([In(), MarshalAs(UnmanagedType.BStr)] string pbEnterprise);
		[DispId(0x60030023), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		public virtual extern void MainFrame([In(), MarshalAs(UnmanagedType.BStr)] string bLicName, [In()] bool pMainFrame);
		/// <summary>
		/// As in the other class, these four events come from _ZDG_DEAppEvents and connect to the
		/// COM object only once a handler is added.
		/// </summary>
		public virtual extern event _ZDG_DEAppEvents_MDIChildActivateEventHandler MDIChildActivate;
		public virtual extern event _ZDG_DEAppEvents_MDIChildDeactivateEventHandler MDIChildDeactivate;
		public virtual extern event _ZDG_DEAppEvents_DesignOpenEventHandler DesignOpen;
		public virtual extern event _ZDG_DEAppEvents_DesignCloseEventHandler DesignClose;
	}
}
