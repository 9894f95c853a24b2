/*
 * Byte-coded fanout directions, eBGAFanoutDirection_Out 0 through eBGAFanoutDirection_In 5.
 */
namespace RT_PCB
{
	public enum TBGAFanoutDirection : byte
	{
		eBGAFanoutDirection_Out,
		eBGAFanoutDirection_NE,
		eBGAFanoutDirection_SE,
		eBGAFanoutDirection_SW,
		eBGAFanoutDirection_NW,
		eBGAFanoutDirection_In
	}
}
