/*
 * Byte-coded aperture uses, eNoApertureUse as 0 and eFlashUse 3.
 */
namespace RT_PCB
{
	public enum TApertureUse : byte
	{
		eNoApertureUse,
		eMultiUse,
		eDrawUse,
		eFlashUse
	}
}
