/*
 * Declares the COM contract, built on IUnknown, through which a system-design object graph is read
 * and partly edited from .NET. Navigation starts at ISdDocument, which lists modules, connections
 * and conflicts. Modules lead to functional blocks, components and module entries, and connections
 * lead to physical connections that join one net to two entries. Components, entries and nets hand
 * out an ISdPinList whose pins point back to their component, net and mated pin. Collections are
 * read as Count/Get(index) pairs, and most nodes are ISdParametrizedObject, so parameters are
 * reached the same way.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using RT_SystemDesign.ECO;
namespace Rt_SystemDesign.Interfaces
{
    // ReSharper disable InheritdocConsiderUsage
    [Guid("8F5848BC-3573-4768-A356-2B020CC13137"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdObject
    {
        /// <summary>
        /// The return value crosses as a BSTR: the interop marshaler copies it into a managed
        /// string and frees the native one, so the implementation must hand out a freshly allocated
        /// BSTR on each call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPath();
    }

    /// <summary>
    /// Crosses COM as its underlying int. The alias shares value 0 with the prefixed member, so the
    /// two compare equal and formatting the value may yield either name.
    /// </summary>
    public enum TSdConflictKind
    {
        sdckConflict_PinNetName = 0,
        // Names the callers use for these members.
        Conflict_PinNetName = sdckConflict_PinNetName,
    }

    /// <summary>
    /// An IUnknown interface gets no COM slots from its managed base interfaces, so GetId and
    /// GetPath are redeclared with new ahead of the own members. The vtable order is the
    /// declaration order, so moving, removing or inserting a member shifts every later slot and
    /// breaks any COM client or implementation built against this layout.
    /// </summary>
    [Guid("60A4FCE5-DD18-42F4-8A72-805886623F98"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdConflict : ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        /// <summary>
        /// Callers can branch on this value to pick a more specific interface, such as
        /// ISdPinNetNameConflict, before casting.
        /// </summary>
        TSdConflictKind GetConflictKind();

        /// <summary>
        /// Typed as the base ISdObject, so a caller that needs more than id and path must cast to,
        /// and thereby query for, the concrete interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISdObject GetRelatedObject();

        /// <summary>
        /// I1 marshals the bool as a single byte, where the default would be a four-byte Win32
        /// BOOL; the implementation must return one byte for this slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsValid();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsResolved();
    }

    /// <summary>
    /// Common base for objects with parameters: callers read them by looping an index against
    /// GetParameterCount and passing it to GetParameter.
    /// </summary>
    [Guid("3A163579-27A5-4612-9311-8A386F1CE4EF"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdParametrizedObject : ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdParameter GetParameter([In] int argIndex);
    }

    /// <summary>
    /// A single named parameter whose value is exposed only as text, both for reading and for
    /// writing.
    /// </summary>
    [Guid("64B58018-98FC-487A-B5C3-743DA3FC8A3F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdParameter : ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetValue();

        /// <summary>
        /// [In] makes the string one-way: the marshaler passes a BSTR copy for the duration of the
        /// call and frees it afterwards, so the implementation must copy the text if it keeps it.
        /// </summary>
        void SetValue([In, MarshalAs(UnmanagedType.BStr)] string argValue);
    }

    /// <summary>
    /// Repeating ISdObject in the base list adds nothing, since ISdParametrizedObject already
    /// derives from it. The COM layout comes only from the members redeclared below: ISdObject's
    /// first, then ISdParametrizedObject's, then the net's own.
    /// </summary>
    [Guid("35D2A88C-95FC-441C-BA85-32A30E54128B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdNet : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDefinedName();

        /// <summary>
        /// Same pin list type that components and entries return, so pin-walking code can serve all
        /// three.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISdPinList GetPins();
    }

    /// <summary>
    /// Not derived from ISdObject, so a pin list has no id or path of its own; it is only an
    /// indexed view of ISdPin objects.
    /// </summary>
    [Guid("80890424-706F-41B5-ACDE-7F606CBABA36"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdPinList
    {
        int GetCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdPin Get([In] int argIndex);
    }

    [Guid("1012EE95-5761-4CB6-877E-7D19C57FE883"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdPin : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetName();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPinId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetNumber();

        /// <summary>
        /// Together with GetNet and GetMatedPin, this lets a caller move from a pin to its
        /// component, its net or its partner pin, each returned as a COM interface pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISdComponent GetComponent();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdNet GetNet();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdPin GetMatedPin();
    }

    /// <summary>
    /// Redeclares all six ISdConflict members in the same order, including the two that ISdConflict
    /// itself repeats from ISdObject, before adding its own two. This keeps its slot layout a
    /// strict extension of ISdConflict's.
    /// </summary>
    [Guid("58055509-FB96-4E42-B91E-CF16CC3A1401"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdPinNetNameConflict : ISdConflict
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new TSdConflictKind GetConflictKind();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdObject GetRelatedObject();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetIsValid();

        [return: MarshalAs(UnmanagedType.I1)]
        new bool GetIsResolved();

        /// <summary>
        /// Old and current values are returned as separate strings, leaving any comparison to the
        /// caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOldValue();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCurrentValue();
    }

    /// <summary>
    /// Same member order as ISdEntry up to GetPins, but without GetMatedEntry; the identical prefix
    /// does not make the two interchangeable, since each has its own GUID.
    /// </summary>
    [Guid("1B1F1BDF-3A8B-474A-8A7B-257A3A72CCBE"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdComponent : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComment();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdPinList GetPins();
    }

    [Guid("25DFE167-1294-4697-BF40-CD686E6936C9"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdEntry : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComment();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdPinList GetPins();

        /// <summary>
        /// Returns the entry at the other side as a plain ISdEntry, so a caller needs a cast to
        /// learn whether the mate is a module or a connection entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISdEntry GetMatedEntry();
    }

    /// <summary>
    /// Repeats the eight ISdEntry members in ISdEntry's order and only then adds GetIsSystem, so
    /// its first eight slots line up with ISdEntry's.
    /// </summary>
    [Guid("5D3D2C41-E12A-46E1-967A-15A4CC0AFE1F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdModuleEntry : ISdEntry, ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetDesignator();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetComment();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdPinList GetPins();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdEntry GetMatedEntry();

        [return: MarshalAs(UnmanagedType.I1)]
        bool GetIsSystem();
    }

	/// <summary>
	/// Adds nothing to ISdEntry; its own GUID lets callers tell a connection entry from a module
	/// entry by testing which interface the object supports.
	/// </summary>
	[Guid("D1B18A87-9100-4CC5-BA68-14EB037AFD93"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdConnectionEntry : ISdEntry, ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetDesignator();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetComment();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdPinList GetPins();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdEntry GetMatedEntry();
    }

	/// <summary>
	/// Holds three independent Count/Get pairs, for functional blocks, components and entries, and
	/// each index goes with its own count.
	/// </summary>
	[Guid("0E97B0D9-2B46-417F-94F3-04133C1A2470"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdModule : ISdParametrizedObject, ISdObject
	{
		[return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

		[return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

		new int GetParameterCount();

		[return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDesignator();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetTitle();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSource();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBoardFileName();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetIsSystem();

		int GetFunctionalBlockCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISdFunctionalBlock GetFunctionalBlock([In] int argIndex);

		int GetComponentCount();

		[return: MarshalAs(UnmanagedType.Interface)]
        ISdComponent GetComponent([In] int argIndex);

        int GetEntryCount();

		/// <summary>
		/// Returns the narrower ISdModuleEntry rather than ISdEntry, so GetIsSystem is reachable
		/// without a cast.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		ISdModuleEntry GetEntry([In] int argIndex);
	}

	[Guid("4F31F811-9BE4-44B7-99B1-5A07B7E2DBFE"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdFunctionalBlock : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignator();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTitle();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSource();
    }

	[Guid("E13F60BC-002B-496F-B147-08B180474EE9"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdConnection : ISdParametrizedObject, ISdObject
	{
		[return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

		[return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

		new int GetParameterCount();

		[return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDesignator();

		TSdConnectionType GetConnectionType();

		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSource();

		int GetPhysicalConnectionCount();

		[return: MarshalAs(UnmanagedType.Interface)]
		ISdPhysicalConnection GetPhysicalConnection([In] int argIndex);
	}

	/// <summary>
	/// Ties one net to two entries; GetEntry1 and GetEntry2 return the base ISdEntry, so either end
	/// may need a cast to reach module- or connection-specific members.
	/// </summary>
	[Guid("14D61EB8-2DD7-4C9C-A58F-7B4886EE9547"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdPhysicalConnection : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDesignator();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdNet GetNet();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdEntry GetEntry1();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdEntry GetEntry2();
    }

	/// <summary>
	/// Adds no members to ISdPhysicalConnection; the separate GUID is what distinguishes a wire
	/// from other physical connections.
	/// </summary>
	[Guid("7AB7C70F-B2DB-4FEB-A2FD-2466EF016C17"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ISdWire : ISdPhysicalConnection, ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetDesignator();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdNet GetNet();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdEntry GetEntry1();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdEntry GetEntry2();
    }

	/// <summary>
	/// Root of the graph: modules, connections and conflicts are each reached through a Count/Get
	/// pair. Apart from parameter values, the unique id is the only value here that can be set.
	/// </summary>
	[Guid("D83ED2E7-9EB1-48D8-89FE-F13F21A98B07"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ISdDocument : ISdParametrizedObject, ISdObject
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetId();

        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetPath();

        new int GetParameterCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        new ISdParameter GetParameter([In] int argIndex);

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUniqueId();

        void SetUniqueId([In, MarshalAs(UnmanagedType.BStr)] string argValue);

        /// <summary>
        /// An integer id, separate from the string ids returned by GetId and GetUniqueId.
        /// </summary>
        int GetDocumentId();

        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDocumentPath();

        int GetModuleCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdModule GetModule([In] int argIndex);

        int GetConnectionCount();

        [return: MarshalAs(UnmanagedType.Interface)]
        ISdConnection GetConnection([In] int argIndex);

        int GetConflictCount();

        /// <summary>
        /// Conflicts come back typed as the base ISdConflict; GetConflictKind can guide which
        /// specific interface to cast to.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ISdConflict GetConflict([In] int argIndex);
    }
}
