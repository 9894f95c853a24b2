/*
 * Declares a COM interface for wire objects whose vtable holds only the members written here,
 * since the runtime does not copy base-interface members into it. SetState_HitSegment fills the
 * first slot after IUnknown, followed by the auto-wire, underline-colour, compilation-mask,
 * cross-over and harness-type members.
 */
using System;
using System.Runtime.InteropServices;

namespace SCHInterfaces
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FDual)]
	[Guid("29185F8A-C08E-47C0-AE9E-09D1D613FA2A")]
	public interface IWire : IBasicPolyline, IGraphicalObject, IBasicContainer
	{
		/// <summary>
		/// argTolerance is passed by reference as a pointer, so the implementation can change the
		/// caller's variable.
		/// </summary>
		void SetState_HitSegment(rt_basic.TLocation argHitLocation, ref int argTolerance);
		void SetState_AutoWire([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_EditingEndPoint([MarshalAs(UnmanagedType.I1)] bool argValue);
		void SetState_UnderlineColor(UInt32 argValue);
		void SetState_CompilationMaskedSegment(int argIndex, [MarshalAs(UnmanagedType.I1)] bool argValue);
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_AutoWire();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EditingEndPoint();
		[return: MarshalAs(UnmanagedType.Interface)]
		ICrossOversArray GetState_CrossOversArray();
		UInt32 GetState_UnderlineColor();
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CompilationMaskedSegment(int argIndex);
		void OrderCrossOverArray();
		void ResetCompilationMaskedSegments();
		UInt32 GetState_UnderlineColorForDrawing();
		void SetState_UnderlineColorForDrawing(UInt32 argValue);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetState_HarnessType();
	}
}
