/*
 * Declares a COM callback interface, accepted by IUserThreeStatesSettingStorage.RegisterListener,
 * that receives a 64-bit key and a boolean sent as one byte.
 */
using System.Runtime.InteropServices;


namespace RT_ThreeStatesSettingStorage
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("6C323D9E-2BDF-47BB-8905-96366024752D")]
	public interface IUserThreeStateListener
	{
		void ValueChanged(long argKey, [MarshalAs(UnmanagedType.I1)] bool argValue);
	}
}
