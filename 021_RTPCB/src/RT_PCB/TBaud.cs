/*
 * Byte-coded baud rates; values are positions, so eBaud9600 is 7.
 */
namespace RT_PCB
{
	public enum TBaud : byte
	{
		eBaud110,
		eBaud150,
		eBaud300,
		eBaud600,
		eBaud1200,
		eBaud2400,
		eBaud4800,
		eBaud9600,
		eBaud19200
	}
}
