/*
 * Exposes a component template over COM so callers can read and replace its settings: a version
 * string, a vault, lifecycle, revision-naming, item-naming and default-folder settings, parameter,
 * model-link and component-type lists, and three GUID strings. Each sub-setting comes back as its
 * own COM interface, and the caller reads or edits it through that object's getters and setters.
 * The interface is IUnknown-based, so its vtable slots follow declaration order. Reordering,
 * inserting or removing a member therefore breaks native callers built against this layout.
 */
using System;
using System.Runtime.InteropServices;
namespace Rt_ComponentLibrary
{
	[Guid("E50BDE79-1BE0-4AE1-8797-7B3CCD2605A1")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComVisible(true)]
	public interface IComponentTemplate : IAbstractObject
	{
		/// <summary>
		/// Holds the first slot after the IUnknown methods. The value is pointer-sized: 4 bytes in
		/// a 32-bit process and 8 in a 64-bit one.
		/// </summary>
		IntPtr I_ObjectAddress();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetVersion();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateVault GetTargetVault();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateLifecyleDefinition GetLifecycleDefinition();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateRevisionNamingScheme GetRevisionNamingScheme();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateItemNamingTemplate GetItemNamingTemplate();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateDefaultFolder GetDefaultFolder();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateParameterList GetParameters();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateModelLinkList GetModelLinks();
		[return: MarshalAs(UnmanagedType.Interface)]
		IComponentTemplateComponentTypeList GetComponentTypes();
		/// <summary>
		/// All setters follow all getters in the vtable. Only getters appear here for model links
		/// and component types, so those collections are changed through the list interfaces' own
		/// Add, Remove and Clear.
		/// </summary>
		void SetVersion([MarshalAs(UnmanagedType.BStr)] string argValue);
		void SetTargetVault([MarshalAs(UnmanagedType.Interface)] IComponentTemplateVault argValue);
		void SetLifecycleDefinition([MarshalAs(UnmanagedType.Interface)] IComponentTemplateLifecyleDefinition argValue);
		void SetRevisionNamingScheme([MarshalAs(UnmanagedType.Interface)] IComponentTemplateRevisionNamingScheme argValue);
		void SetItemNamingTemplate([MarshalAs(UnmanagedType.Interface)] IComponentTemplateItemNamingTemplate argValue);
		void SetDefaultFolder([MarshalAs(UnmanagedType.Interface)] IComponentTemplateDefaultFolder argValue);
		void SetParameters([MarshalAs(UnmanagedType.Interface)] IComponentTemplateParameterList argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetVaultGUID();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetItemGUID();
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetRevisionGUID();
		/// <summary>
		/// [In] makes each GUID string one-way, from caller to callee, so nothing the callee does
		/// to the BSTR is copied back.
		/// </summary>
		void SetVaultGUID([In, MarshalAs(UnmanagedType.BStr)] string argVaultGUID);
		void SetItemGUID([In, MarshalAs(UnmanagedType.BStr)] string argItemGUID);
		void SetRevisionGUID([In, MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);
		/// <summary>
		/// UnmanagedType.I1 returns the bool as a single byte instead of the wider default bool
		/// form. The three loads and the save below use the same convention.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool LoadComponentTemplateFromRevisionGUID([MarshalAs(UnmanagedType.BStr)] string argVaultGUID, [MarshalAs(UnmanagedType.BStr)] string argRevisionGUID);
		[return: MarshalAs(UnmanagedType.I1)]
		bool LoadComponentTemplateFromFile([MarshalAs(UnmanagedType.BStr)] string argFilePath);
		[return: MarshalAs(UnmanagedType.I1)]
		bool LoadComponentTemplateFromCmpLibFile([MarshalAs(UnmanagedType.BStr)] string argFilePath);
		[return: MarshalAs(UnmanagedType.I1)]
		bool SaveComponentTemplateToFile([MarshalAs(UnmanagedType.BStr)] string argFilePath);
	}
}
