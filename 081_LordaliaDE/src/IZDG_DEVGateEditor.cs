/*
 * Declares a COM interop contract for driving an external gate editor object. Calls go straight to
 * the COM object through its dual interface. Strings travel as BSTRs, and pin lists and property
 * sets travel as VARIANTs. A COM import interface does not inherit its base's vtable slots, so the
 * members are declared in vtable order. Moving, adding or removing one shifts every later slot and
 * breaks calls. The lifecycle members Activate, Open, Close and Save come first. After them come
 * members that read or write gate and pin data, keyed by a vset string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Lordalia.DE
{
    [Guid("59AAB26F-808F-4E67-B8E7-98FF3DF09DB2")]
    [TypeLibType(4288)]
    [ComImport]
    public interface IZDG_DEVGateEditor : IZDG_Editor
    {
        /// <summary>
        /// Name through Save carry lower DispIds than the gate members that start at
        /// CurrVGateCDBName, so their slots must stay ahead of them.
        /// </summary>
        string Name { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743808)] get; }
        string Caption { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610743809)] get; }
        object Application { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743810)] get; }
        object Parent { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610743811)] get; }
        /// <summary>
        /// The getter and setter share one DispId because they are the two accessors of a single
        /// COM property.
        /// </summary>
        bool Visible { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743812)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610743812)][param: In] set; }
        int Type { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809344)] get; }
        bool IsActive { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809345)] get; }
        bool IsOpen { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610809346)] get; }
        object Object { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.IDispatch)][DispId(1610809347)] get; }
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        void Activate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809349)]
        void Open([In] int opMode);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        void Close();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        void Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874880)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CurrVGateCDBName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874881)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CurrCDBName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874882)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CurrSubComponentName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610874883)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CurrSymbolFileName();
        /// <summary>
        /// The pins come back as a VARIANT converted to object, so the caller must cast it to
        /// whatever the COM side stored.
        /// </summary>
        object CurrVGatePins { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)][DispId(1610874884)] get; }
        /// <summary>
        /// Metadata names this indexer VGatePinProperty; editor["A", 3, "x"] reads property x of
        /// pin 3 in vset A, and assigning to it writes a string through the same DispId.
        /// </summary>
        [IndexerName("VGatePinProperty")]
        string this[[In][MarshalAs(UnmanagedType.BStr)] string vset, [In] int pinid, [In][MarshalAs(UnmanagedType.BStr)] string Name] { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.BStr)][DispId(1610874885)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610874885)][param: In][param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// This get_ and set_ pair share DispId 1610874887 and are marked SpecialName because they
        /// are one COM property that takes a vset argument, which C# can only express as two
        /// methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610874887)]
        object get_VGatePinProperties([In][MarshalAs(UnmanagedType.BStr)] string vset);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874887)]
        void set_VGatePinProperties([In][MarshalAs(UnmanagedType.BStr)] string vset, [In][MarshalAs(UnmanagedType.Struct)] object pPins);
        /// <summary>
        /// Same pattern as VGatePinProperties under DispId 1610874889, but it carries the whole
        /// gate property set of one vset as a single VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610874889)]
        object get_VGateProperties([In][MarshalAs(UnmanagedType.BStr)] string vset);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874889)]
        void set_VGateProperties([In][MarshalAs(UnmanagedType.BStr)] string vset, [In][MarshalAs(UnmanagedType.Struct)] object pProps);
        /// <summary>
        /// The getter returns and the setter writes one named gate property of a vset as a string,
        /// under DispId 1610874891.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1610874891)]
        string get_VGateProperty([In][MarshalAs(UnmanagedType.BStr)] string vset, [In][MarshalAs(UnmanagedType.BStr)] string Name);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1610874891)]
        void set_VGateProperty([In][MarshalAs(UnmanagedType.BStr)] string vset, [In][MarshalAs(UnmanagedType.BStr)] string Name, [In][MarshalAs(UnmanagedType.BStr)] string pValue);
        object UserPinPropertyList { [MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)][DispId(1610874893)] get; }
        /// <summary>
        /// The int is returned exactly as the COM object reports it.
        /// </summary>
        int PriorityPinLibrary { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1610874894)] get; }
    }
}
