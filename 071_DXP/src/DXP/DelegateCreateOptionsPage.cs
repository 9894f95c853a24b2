/*
 * Factory delegate that takes no arguments and returns an options page instance.
 */
using RT_ClientServerInterface;

namespace DXP
{
	public delegate IOptionsPage DelegateCreateOptionsPage();
}
