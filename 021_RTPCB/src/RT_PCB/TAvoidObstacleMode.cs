/*
 * Byte-coded obstacle handling: avIgnore 0, avAvoidSnap 1, avAvoid 2.
 */
namespace RT_PCB
{
	public enum TAvoidObstacleMode : byte
	{
		avIgnore,
		avAvoidSnap,
		avAvoid
	}
}
