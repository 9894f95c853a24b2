/*
 * Byte-coded auto-pan unit: eAutoPanByMils 0, eAutoPanByPixels 1.
 */
namespace RT_PCB
{
	public enum TAutoPanUnit : byte
	{
		eAutoPanByMils,
		eAutoPanByPixels
	}
}
