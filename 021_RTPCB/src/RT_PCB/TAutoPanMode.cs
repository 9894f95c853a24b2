/*
 * Byte-coded auto-pan modes, eNoAutoPan at 0 through eAdaptive 6.
 */
namespace RT_PCB
{
	public enum TAutoPanMode : byte
	{
		eNoAutoPan,
		eReCentre,
		eFixedJump,
		eShiftAccellerator,
		eShiftDeccellerator,
		eBallistic,
		eAdaptive
	}
}
