/*
 * Declares managed COM interop views of unmanaged interfaces, so that .NET code can call them
 * through runtime callable wrappers. IZDG_DECadvMessage is opened with a flag and two path
 * strings. It then hands out IZDG_DECadvCategory objects, by position or through get_Category, and
 * IZDG_DECadvCheckStatus objects of counts, per category or in total. Each category yields
 * IZDG_DECadvMessageItem objects, addressed by a message type and an index. IZDG_DECmpBrowser
 * describes an editor-like object with open, close, save and named pages, and IZDG_DECmpBrowser2
 * extends it with one command method.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    /// <summary>
    /// COM looks this interface up by its Guid, so the Guid must match the unmanaged interface ID.
    /// InterfaceIsDual makes early-bound calls use vtable slots in declaration order, while
    /// late-bound IDispatch callers use the DispIds. Reordering, inserting or removing members
    /// shifts every later slot, and calls then reach the wrong unmanaged method.
    /// </summary>
    [ComImport, Guid("053E1CBF-D193-497D-AC99-3C72F355E448"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DECadvMessage
    {
        /// <summary>
        /// Both paths cross as BSTRs. For a COM interface like this one, the managed bool is
        /// marshalled as VARIANT_BOOL by default.
        /// </summary>
        [DispId(0x60020000)]
        void Open([In] bool fIsCadv, [In, MarshalAs(UnmanagedType.BStr)] string bstrCirPath, [In, MarshalAs(UnmanagedType.BStr)] string bstrFilePath);

        [DispId(0x60020001)]
        bool IsCircuitMode { get; }

        [DispId(0x60020002)]
        string CircuitPath { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020003)]
        string SheetPath { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020004)]
        int CategorySize { get; }

        /// <summary>
        /// IndexerName changes the indexer's metadata name from Item to CategoryAt, which is the
        /// name reflection and COM see. C# callers still write message[i].
        /// </summary>
        [DispId(0x60020005)]
        [IndexerName("CategoryAt")]
        IZDG_DECadvCategory this[[In] int Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// This is a method rather than a second indexer because C# allows only one indexer per
        /// type. A get_ method and a property getter take the same kind of vtable slot. It takes
        /// RuleNo, an argument separate from the indexer's Index.
        /// </summary>
        [DispId(0x60020006)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_DECadvCategory get_Category([In] int RuleNo);

        /// <summary>
        /// This is declared as a method for the same reason as get_Category. It returns the same
        /// status shape as TotalCheckStatus, so per-category counts and total counts are read
        /// alike.
        /// </summary>
        [DispId(0x60020007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IZDG_DECadvCheckStatus get_CheckStatus([In] int cateID);

        [DispId(0x60020008)]
        IZDG_DECadvCheckStatus TotalCheckStatus { [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x60020009)]
        void ClearSelected();
    }

    /// <summary>
    /// Every member is read-only except Selected.
    /// </summary>
    [ComImport, Guid("594E3016-E55C-4ECA-BE4C-839C608D8097"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DECadvMessageItem
    {
        [DispId(0x60020000)]
        string Message { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        int Number { get; }

        [DispId(0x60020002)]
        string Info { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020003)]
        string InfoEx { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020004)]
        string SheetID { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020005)]
        string ObjectIdPath { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020006)]
        string ObjectIdPath2 { [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Selected is the only writable member of a message item; its setter sends a bool back to
        /// the unmanaged object.
        /// </summary>
        [DispId(0x60020007)]
        bool Selected { get; [param: In] set; }

        [DispId(0x60020009)]
        int ObjectIdPathCount { get; }

        /// <summary>
        /// The ObjectIdPathCount getter and this indexer are separate cross-boundary calls.
        /// </summary>
        [DispId(0x6002000a)]
        [IndexerName("ObjectIdPathAt")]
        string this[[In] int Index]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// A category reports four counts, and its messages are reached through a two-argument indexer.
    /// </summary>
    [ComImport, Guid("BC296C13-382B-48D0-BC32-AE59A0DFBE69"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DECadvCategory
    {
        [DispId(0x60020000)]
        int RuleNo { get; }

        [DispId(0x60020001)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020002)]
        int OKCount { get; }

        [DispId(0x60020003)]
        int ErrorCount { get; }

        [DispId(0x60020004)]
        int WarningCount { get; }

        [DispId(0x60020005)]
        int DisableCount { get; }

        /// <summary>
        /// The indexer takes a _ZDG_DE_DRC_MSGTYPE value and an index. The enum crosses as its
        /// underlying integer, and the returned interface pointer is wrapped for managed use.
        /// </summary>
        [DispId(0x60020006)]
        [IndexerName("MessageItem")]
        IZDG_DECadvMessageItem this[[In] _ZDG_DE_DRC_MSGTYPE Type, [In] int Index]
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// This interface holds plain integer counts only, with no methods.
    /// </summary>
    [ComImport, Guid("448064A8-CA10-4A2D-BC32-B8E6C76D183C"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DECadvCheckStatus
    {
        [DispId(0x60020000)]
        int OKCount { get; }

        [DispId(0x60020001)]
        int ErrorCount { get; }

        [DispId(0x60020002)]
        int WarningCount { get; }

        [DispId(0x60020003)]
        int DisableCount { get; }

        [DispId(0x60020004)]
        int EnableCount { get; }

        [DispId(0x60020005)]
        int TargetCount { get; }

        [DispId(0x60020006)]
        int PartsCount { get; }
    }

    /// <summary>
    /// For a ComImport interface, the runtime builds the vtable only from the members declared
    /// here, after the IDispatch slots. Inheriting IZDG_Editor gives managed type compatibility but
    /// adds no slots.
    /// </summary>
    [ComImport, Guid("A0D6ABC5-B0F1-11D3-A787-00A0C96E4F98"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DECmpBrowser : IZDG_Editor
    {
        [DispId(0x60020000)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020002)]
        object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020003)]
        object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020004)]
        bool Visible { get; [param: In] set; }

        [DispId(0x60030000)]
        int Type { get; }

        [DispId(0x60030001)]
        bool IsActive { get; }

        [DispId(0x60030002)]
        bool IsOpen { get; }

        [DispId(0x60030003)]
        object Object { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60030004)]
        void Activate();

        [DispId(0x60030005)]
        void Open([In] int opMode);

        [DispId(0x60030006)]
        void Close();

        [DispId(0x60030007)]
        void Save();

        /// <summary>
        /// ActivePage is read and written as a BSTR.
        /// </summary>
        [DispId(0x60040000)]
        string ActivePage { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x60040002)]
        void AppendPage([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(0x60040003)]
        void RemovePage([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }

    /// <summary>
    /// Every IZDG_DECmpBrowser member is repeated here with new, in the same order and with the
    /// same DispIds, because inherited members get no vtable slots. As a result, DoCommand takes
    /// the slot right after RemovePage.
    /// </summary>
    [ComImport, Guid("A56AD542-A2A0-433C-AF8A-1F096A2DCA28"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IZDG_DECmpBrowser2 : IZDG_DECmpBrowser
    {
        [DispId(0x60020000)]
        new string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020001)]
        new string Caption { [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(0x60020002)]
        new object Application { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020003)]
        new object Parent { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60020004)]
        new bool Visible { get; [param: In] set; }

        [DispId(0x60030000)]
        new int Type { get; }

        [DispId(0x60030001)]
        new bool IsActive { get; }

        [DispId(0x60030002)]
        new bool IsOpen { get; }

        [DispId(0x60030003)]
        new object Object { [return: MarshalAs(UnmanagedType.IDispatch)] get; }

        [DispId(0x60030004)]
        new void Activate();

        [DispId(0x60030005)]
        new void Open([In] int opMode);

        [DispId(0x60030006)]
        new void Close();

        [DispId(0x60030007)]
        new void Save();

        [DispId(0x60040000)]
        new string ActivePage { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }

        [DispId(0x60040002)]
        new void AppendPage([In, MarshalAs(UnmanagedType.BStr)] string Name);

        [DispId(0x60040003)]
        new void RemovePage([In, MarshalAs(UnmanagedType.BStr)] string Name);

        /// <summary>
        /// Both arguments cross as IDispatch pointers, so callers pass COM objects, not strings.
        /// The method returns void, so no result comes back as a return value.
        /// </summary>
        [DispId(0x60050000)]
        void DoCommand([In, MarshalAs(UnmanagedType.IDispatch)] object pCommandXML, [In, MarshalAs(UnmanagedType.IDispatch)] object pResultXML);
    }
}
