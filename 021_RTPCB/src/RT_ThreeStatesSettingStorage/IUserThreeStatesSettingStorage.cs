/*
 * Declares a COM interface for boolean settings keyed by 64-bit integers, with an overall
 * TThreeStatesSetting state kept alongside them. IUserThreeStateListener callbacks are registered
 * and unregistered through it.
 */
using System.Runtime.InteropServices;


namespace RT_ThreeStatesSettingStorage
{
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("5512EDFC-39AD-43AF-871A-6069FB1B238B")]
	public interface IUserThreeStatesSettingStorage
	{
		TThreeStatesSetting GetCurrentState();

		void SetCurrentState(TThreeStatesSetting argData);

		/// <summary>
		/// A C# long is 64 bits wide, so the implementing side must take a 64-bit key.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetSettingValue(long argKey);

		void SetSettingValue(long argKey, [MarshalAs(UnmanagedType.I1)] bool argValue);

		int GetSettingsCount();

		void ClearSettings();

		void BeginUpdate();

		void EndUpdate();

		void RegisterListener([In][MarshalAs(UnmanagedType.Interface)] IUserThreeStateListener argListener);

		void UnregisterListener([In][MarshalAs(UnmanagedType.Interface)] IUserThreeStateListener argListener);
	}
}
