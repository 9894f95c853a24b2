/*
 * Lazily obtains and caches three process-wide objects: the workspace, the product features and
 * the workspace helper. On Windows, the workspace and product features come from exports of
 * WorkspaceManager.DLL under Utils.MelnotroSystemPath. These are resolved with LoadLibrary and
 * GetProcAddress and called as stdcall functions that hand back a COM interface through an out
 * parameter. Off Windows, the workspace comes from the DXP client instead, and the helper is
 * always looked up on the DXP client by server module name. Each property stores only a non-null
 * result, so a lookup that yields null runs again on the next access.
 */
using System;
using System.Runtime.InteropServices;
using RT_ProductFeatureInterfaces;
using RT_Workspace;

namespace EDP
{
	public static class GlobalVars
	{
		[DllImport("kernel32.dll")]
		private static extern IntPtr LoadLibrary(string dllToLoad);

		[DllImport("kernel32.dll")]
		private static extern IntPtr GetProcAddress(IntPtr module, string procedureName);

		/// <summary>
		/// Both delegate shapes return their object only through the single out parameter,
		/// marshaled as a COM interface; the callers below do not read the int result.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		private delegate int GetWorkspaceMethod([MarshalAs(UnmanagedType.Interface)] out IWorkspace workspace);
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Unicode)]
		private delegate int GetProductProductFeaturesMethod([MarshalAs(UnmanagedType.Interface)] out IProductFeatures productFeatures);

		private static IWorkspace GetWorkspace()
		{
			IWorkspace ws = null;
			// Off Windows there is no workspace library: the host's (managed) DXP workspace is the EDP one.
			if (Environment.OSVersion.Platform != PlatformID.Win32NT) return DXP.GlobalVars.Client?.GetDXPWorkspace() as IWorkspace;

			IntPtr pDll = LoadLibrary(Utils.MelnotroSystemPath + "WorkspaceManager.DLL");
			// A zero handle means the library could not be loaded, so null is returned.
			if (pDll == IntPtr.Zero) return null;

			var getWorkspace = Marshal.GetDelegateForFunctionPointer(GetProcAddress(pDll, "GetWorkspace"), typeof(GetWorkspaceMethod)) as GetWorkspaceMethod;
			getWorkspace?.Invoke(out ws);
			return ws;
		}

		private static IProductFeatures GetProductFeatures()
		{
			IProductFeatures productFeatures = null;

			IntPtr pDll = LoadLibrary(Utils.MelnotroSystemPath + "WorkspaceManager.DLL");
			if (pDll == IntPtr.Zero) return null;

			var getProductFeatures = Marshal.GetDelegateForFunctionPointer(GetProcAddress(pDll, "GetProductFeatures"), typeof(GetProductProductFeaturesMethod)) as GetProductProductFeaturesMethod;
			getProductFeatures?.Invoke(out productFeatures);
			return productFeatures;
		}

		private static IWorkspace workspace;
		public static IWorkspace EDPWorkspace
		{
			get { return workspace ?? (workspace = GetWorkspace()); }
		}

		private static IProductFeatures productFeatures;
		public static IProductFeatures ProductFeatures
		{			
			get { return productFeatures ?? (productFeatures = GetProductFeatures()); }
		}

		private static IWorkspaceHelper workspaceHelper;
		public static IWorkspaceHelper WorkspaceHelper
		{
			get
			{
				// The module is fetched by the name "WorkspaceManager" and cast with as, so a
				// module that is not an IWorkspaceHelper gives null.
				return workspaceHelper ?? (workspaceHelper = DXP.GlobalVars.Client.GetServerModuleByName("WorkspaceManager") as IWorkspaceHelper);
			}
		}
	}
}
