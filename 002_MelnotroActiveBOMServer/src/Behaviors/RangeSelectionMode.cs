/*
 * Three range selection modes: pick single, cumulative, or cover range.
 */
namespace Melnotro.ActiveBOM.Server.Behaviors
{
	public enum RangeSelectionMode
	{
		PickSingle,
		Cumulative,
		CoverRange
	}
}
