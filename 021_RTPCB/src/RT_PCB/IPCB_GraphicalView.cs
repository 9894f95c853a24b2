/*
 * Declares the IUnknown-based COM interface of a graphical view. It covers camera position,
 * orientation, zoom, field of view and up vector, plus viewport and window sizes, 2D/3D and
 * view-mode switches, folding rate, process-status queries, and rendering through an IntPtr
 * handle. Most camera and size calls report success through a one-byte bool return and hand back
 * their values in out parameters.
 */
using System;
using System.Runtime.InteropServices;
using rt_basic;

namespace RT_PCB
{
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("15D704A6-98D5-4444-A846-A2286FE421C5")]
	[ComVisible(true)]
	public interface IPCB_GraphicalView
	{
		float GetState_AspectRatio();

		/// <summary>
		/// Camera orientation is passed as four quaternion floats X, Y, Z and W, with zoom as a
		/// double; callers should check the returned bool before trusting the out values.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Camera(out float argLookAtX, out float argLookAtY, out float argLookAtZ, out float argQuatX, out float argQuatY, out float argQuatZ, out float argQuatW, out double argZoom);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_Camera([In] float argLookAtX, [In] float argLookAtY, [In] float argLookAtZ, [In] float argQuatX, [In] float argQuatY, [In] float argQuatZ, [In] float argQuatW, [In] double argZoom);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetExtents_Camera(out float argLookAtX, out float argLookAtY, out float argLookAtZ, out double argZoom, out int argWidth, out int argHeight, [MarshalAs(UnmanagedType.I1), In] bool argBoardFlipped);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ViewPortMils(out int argWidth, out int argHeight);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_ViewPortMils([In] int argWidth, [In] int argHeight);

		/// <summary>
		/// argDC is passed through as a raw handle, and the two TRect values are passed by value as
		/// destination and source areas for the given X and Y resolution.
		/// </summary>
		void RenderToDC(IntPtr argDC, [In] int argResX, [In] int argResY, [In] TRect argDestRect, [In] TRect argSrcRect);

		[return: MarshalAs(UnmanagedType.I1)]
		bool Is3D();

		void SetIs3D([MarshalAs(UnmanagedType.I1)] bool argValue);

		void ZoomBoard();

		void SetState_FoldingRate(float argValue);

		float GetState_FoldingRate();

		TPCBViewMode GetState_ViewMode();

		void SetState_ViewMode(TPCBViewMode argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool InRoutingProcess();

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasPausedProcess();

		void SetState_FoldingRateWithAnimation(float argValue);

		[return: MarshalAs(UnmanagedType.I1)]
		bool HasRunningProcess();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CameraUpVector(out float argUpX, out float argUpY, out float argUpZ);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_CameraUpVector([In] float argUpX, [In] float argUpY, [In] float argUpZ);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CameraFov(out float argFov);

		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_CameraFov([In] float argFov);

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_WindowSize(out int argWidth, out int argHeight);

		/// <summary>
		/// SetState_TemporaryWindow and CloseState_TemporaryWindow are declared as a pair, and only
		/// the setter reports success through a bool.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool SetState_TemporaryWindow(int argWidth, int argHeight);

		void CloseState_TemporaryWindow();
	}
}
