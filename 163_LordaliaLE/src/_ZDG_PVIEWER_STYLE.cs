/*
 * Two viewer style values: VALUE is 0 and BOTH is 1.
 */
namespace Lordalia.LE
{
	public enum _ZDG_PVIEWER_STYLE
	{
		ZDG_PVIEWER_VALUE = 0,
		ZDG_PVIEWER_BOTH = 1
	}
}
