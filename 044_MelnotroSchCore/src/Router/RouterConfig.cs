/*
 * Holds the costs used when searching a route. There are settable fees for crossing each kind of
 * schematic object, fixed fees for connection points, direction changes, pin entry, manual
 * junctions and probes, and a step allowance. Most crossings cost 1000, while crossing a net or
 * text costs 1.
 */
namespace Melnotro.Sch.Core.Router
{
	public static class RouterConfig
	{

		public static int IntersectPartFee { get; set; } = 1000;
		public static int IntersectPinFee { get; set; } = 1000;
		public static int IntersectSheetEntryHarnessEntryFee { get; set; } = 1000;
		public static int IntersectNetFee { get; set; } = 1;
		public static int IntersectNetLabelFee { get; set; } = 1000;
		public static int IntersectTextFee { get; set; } = 1;
		public static int IntersectDiffPairFee { get; set; } = 1000;
		public static int IntersectParameterSetFee { get; set; } = 1000;
		public static int IntersectNoErcFee { get; set; } = 1000;

		public const int IntersectConnectionPointFee = 500;
		public const int DirectionChangeFee = 5;
		public const int PinEntryOrientationFee = 200;
		public const int IntersectManualJunctionFee = 1000;
		public const int IntersectProbeFee = 1000;

		public const int MoveStepAboveOptimal = 1;
	}
}
