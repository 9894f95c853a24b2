/*
 * Exposes one node of a group tree over COM. Each group has a GUID, an ID, a path, a parent and
 * child groups. It also holds its own model choices, parameters, component types, component
 * definitions and component set, and a 32-bit state index. The GUID accessors from
 * IGloballyIdentifiedObject are declared again here, which gives them slots in IGroup's own
 * vtable. Those slots are assigned in the order shown.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("5B17BF6A-9CB3-4B88-879D-C0BCF972BDE4")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IGroup : IAbstractGroup, IAbstractItem, IGloballyIdentifiedObject, IAbstractObject
	{
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetGUID();
		void SetGUID([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetID();
		void SetID([MarshalAs(UnmanagedType.BStr)] string argValue);
		/// <summary>
		/// The parent is typed as IAbstractGroup rather than IGroup. A caller that needs IGroup
		/// members must query the returned object for that interface.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IAbstractGroup GetParentGroup();
		void SetParentGroup([MarshalAs(UnmanagedType.Interface)] IAbstractGroup argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IModelChoiceList ModelChoices();
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameterList Parameters();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentType ComponentTypes();
		/// <summary>
		/// Looks up a parameter by its name, which is passed in only. The result is typed as
		/// IParameter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IParameter FindParameterByName([In, MarshalAs(UnmanagedType.BStr)] string argName);
		int GetStateIndex();
		void SetStateIndex(int argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemNamingScheme();
		void SetItemNamingScheme([MarshalAs(UnmanagedType.BStr)] string argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentSet GetComponentSet();
		void SetComponentSet([MarshalAs(UnmanagedType.Interface)] IComponentSet argValue);
		[return: MarshalAs(UnmanagedType.Interface)]
		IGroupList Groups();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentDefinitionList ComponentDefinitions();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPath();
		/// <summary>
		/// Managed callers bind to this exact spelling, while native callers bind to its vtable
		/// slot. Renaming it therefore affects only managed code.
		/// </summary>
		void SetPAth([MarshalAs(UnmanagedType.BStr)] string argValue);
	}
}
