/*
 * Declares the IUnknown-based COM interface for a Gerber options object that extends
 * IPCB_AbstractOptions. Most members are GetState_/SetState_ pairs over bool, int and string
 * settings, and each bool is marshaled as a single byte. Conversion to and from text goes through
 * Import_FromParameters and Export_ToParameters, with separate Version3 and Version4 entry points,
 * and each of these passes a StringBuilder as a wide-character buffer. Member order fixes the
 * vtable layout, so it must stay exactly as declared.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace RT_PCB
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("5E072E39-EAE6-4674-BCE5-42AD6A1B49AA")]
	public interface IPCB_GerberOptions : IPCB_AbstractOptions
	{
		TOptionsObjectId GetState_ObjectID();

		void SetState_ObjectID(TOptionsObjectId argOId);

		/// <summary>
		/// The display unit is passed alongside the parameter text; the export methods take no unit
		/// argument.
		/// </summary>
		void Import_FromParameters(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

		/// <summary>
		/// Export writes into the caller's StringBuilder, so its capacity must be large enough
		/// before the call, because a marshaled LPWStr buffer cannot grow while native code fills
		/// it.
		/// </summary>
		void Export_ToParameters([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

		void Import_FromParameters_Version4(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

		void Export_ToParameters_Version4([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

		void Import_FromParameters_Version3(TUnit argDisplayUnit, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

		void Export_ToParameters_Version3([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);

		/// <summary>
		/// Returns a raw native pointer as an IntPtr, which carries no reference count or lifetime
		/// control on the managed side.
		/// </summary>
		IntPtr I_ObjectAddress();

		/// <summary>
		/// MarshalAs I1 makes the bool a one-byte value instead of the default four-byte Win32
		/// BOOL, matching a one-byte native boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_SortOutput();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_UseSoftwareArcs();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_CenterPhotoPlots();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_EmbedApertures();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_Panelize();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_G54();

		int GetState_PlusTol();

		int GetState_MinusTol();

		int GetState_FilmSizeX();

		int GetState_FilmSizeY();

		int GetState_BorderSize();

		string GetState_AptTable();

		int GetState_MaxAperSize();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_ReliefShapesAllowed();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_PadsFlashOnly();

		int GetState_GerberUnits();

		int GetState_GerberDecs();

		[return: MarshalAs(UnmanagedType.I1)]
		bool GetState_FlashAllFills();

		void SetState_SortOutput([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_UseSoftwareArcs([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_CenterPhotoPlots([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_EmbedApertures([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_Panelize([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_G54([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_PlusTol(int argValue);

		void SetState_MinusTol(int argValue);

		void SetState_FilmSizeX(int argValue);

		void SetState_FilmSizeY(int argValue);

		void SetState_BorderSize(int argValue);

		void SetState_AptTable(string argValue);

		void SetState_MaxAperSize(int argValue);

		void SetState_ReliefShapesAllowed([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_PadsFlashOnly([MarshalAs(UnmanagedType.I1)] bool argValue);

		void SetState_GerberUnits(int argValue);

		void SetState_GerberDecs(int argValue);

		void SetState_FlashAllFills([MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}
