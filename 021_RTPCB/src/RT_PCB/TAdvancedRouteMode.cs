/*
 * Byte-coded routing modes, eARIgnoreObstacle 0 through eARAutoRouteMultiLayer 6.
 */
namespace RT_PCB
{
	public enum TAdvancedRouteMode : byte
	{
		eARIgnoreObstacle,
		eARWalkAroundObstacle,
		eARPushObstacle,
		eARHugAndPushObstacle,
		eARStopAtFirstObstacle,
		eARAutoRouteCurrentLayer,
		eARAutoRouteMultiLayer
	}
}
