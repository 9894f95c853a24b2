/*
 * Byte-coded via placement: eBGAFanoutVia_Closest 0, eBGAFanoutVia_Centered 1.
 */
namespace RT_PCB
{
	public enum TBGAFanoutViaMode : byte
	{
		eBGAFanoutVia_Closest,
		eBGAFanoutVia_Centered
	}
}
