using System;
using System.Runtime.InteropServices;
using RT_ClientServerInterface;
using RT_InteractiveProcess;
using RT_Library;
using RT_PCB;

namespace EDP.Common.Notifications
{
	/// <summary>
	/// Derives from INotification; the methods here come after the inherited ones in the interface.
	/// </summary>
	[ComVisible(true), Guid("0E7AF13A-0D43-4DEE-BB44-5B4051169250"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IShowObjectsPropertiesNotification : INotification
	{
		/// <summary>
		/// Returns the view parameters as a single BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ViewParameters();
	}

	/// <summary>
	/// Uses IUnknown layout, so the declaration order of the methods here fixes their slots.
	/// </summary>
	[ComVisible(true), Guid("D47129F0-4277-4A3A-B150-E598468B82D2"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IADInteractiveProcessNotification : INotification
	{
		/// <summary>
		/// Returns the working object as an untyped interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		object GetState_WorkingObject();

		TInteractiveProcessType GetState_InteractiveProcessType();

		int GetCode();
	}


	/// <summary>
	/// Interface definition for IFastCrossSelectNotification
	/// </summary>
	[ComVisible(true), Guid("1B58F233-096E-4B2C-9622-EFC4B28A1592"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IFastCrossSelectNotification : INotification
	{
		/// <summary>
		/// Interface definition for GetCode
		/// </summary>
		int GetCode();

		/// <summary>
		/// Interface definition for GetState_ObjectType.
		/// Type of the object - e.g. Pad, Text, Net and so on.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ObjectType();

		/// <summary>
		/// Interface definition for GetState_ObjectDesignator.
		/// Designator or name of the object - e.g. Net name, Component designator
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ObjectDesignator();

		/// <summary>
		/// Interface definition for GetState_SourceKind.
		/// KindSource of the object - e.g. Schematic document, PCB document, Library etc.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_SourceKind();

		/// <summary>
		/// Interface definition for GetState_SelectionState
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_SelectionState();

		/// <summary>
		/// Interface definition for GetState_ParameterString
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_ParameterString();

		/// <summary>
		/// Interface definition for GetState_LibIdentifierKind
		/// </summary>
		TLibIdentifierKind GetState_LibIdentifierKind();

		/// <summary>
		/// Interface definition for GetState_LibIdentifier
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_LibIdentifier();

		/// <summary>
		/// Interface definition for GetState_DesignItemId
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_DesignItemId();

		/// <summary>
		/// Interface definition for GetState_ClearExisting
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ClearExisting();
	}
}
