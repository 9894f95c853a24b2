using System.ComponentModel;

namespace MELMELIA.Win32
{
	/// <summary>
	/// Helper methods relating to the <see cref="Win32Error"/> enum.
	/// </summary>
	public static class Win32ErrorExtensions
	{
		// Facility code 7 is FACILITY_WIN32
		private const uint FacilityWin32 = 0x7 << 16;

		/// <summary>
		/// Converts the Win32 error into a <see cref="int"/> HResult. Required by some interfaces.
		/// </summary>
		/// <remarks>
		/// The conversion is documented as <see href="https://msdn.microsoft.com/en-us/library/windows/desktop/aa378137(v=vs.85).aspx">here</see>.
		/// </remarks>
		public static int ToHResult(this Win32Error error) => (uint)error == 0 ? 0 : unchecked((int)(0x80000000 | FacilityWin32 | (uint)error));

		/// <summary>
		/// Converts the Win32 error into a friendly message, something you can display in a dialogue. Requires
		/// that the number can be found in 'winerror.h'. You'll won't get anything useful back for the NT and
		/// 3rd-party ranges.
		/// </summary>
		public static string GetMessage(this Win32Error error) => new Win32Exception((int)error).Message;
	}
}
