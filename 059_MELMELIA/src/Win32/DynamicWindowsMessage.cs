/*
 * Registers the named window message on first use and caches its id, with zero meaning not yet
 * registered.
 */
namespace MELMELIA.Win32
{
	public static class DynamicWindowsMessage
	{
		static uint m_msgGetObject = 0;

		public static WindowsMessage HtmlGetObject { get { if( m_msgGetObject == 0 ) m_msgGetObject = User.RegisterWindowMessage( "WM_HTML_GETOBJECT" ); return (WindowsMessage) m_msgGetObject; } }
	}
}
