/*
 * Defines integer codes for view notifications as public constants on one class, numbered 0
 * through 20 with no gaps or repeats, so any two codes can be told apart by value alone. The codes
 * are plain ints rather than an enum, so nothing in the type system keeps a value passed around as
 * a notification inside that range.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;

namespace SDFViewNotifications
{
	public class Consts
	{
		/// <summary>
		/// Because these are const fields, callers compiled against this class carry the numbers
		/// themselves; renumbering an existing code leaves such callers using the old value until
		/// they are rebuilt, so a new notification should take the next free number, 21.
		/// </summary>
		public const int cViewNotification_InvalidateWindows = 0;

		public const int cViewNotification_FullUpdate = 1;

		public const int cViewNotification_UpdateChartTabs = 2;

		public const int cViewNotification_SelectWave = 3;

		public const int cViewNotification_UpdateCursorValues = 4;

		public const int cViewNotification_UpdateWaveMeasurementValues = 5;

		public const int cViewNotification_UpdateWavesList = 6;

		public const int cViewNotification_UpdatePanelControls = 7;

		public const int cViewNotification_InvalidChart = 8;

		public const int cViewNotification_NewPlotAdded = 9;

		public const int cViewNotification_XDivisionChange = 10;

		public const int cViewNotification_Export_ToScreen_Paint = 11;

		public const int cViewNotification_Scroll = 12;

		public const int cViewNotification_ZoomInAtCursor = 13;

		public const int cViewNotification_ZoomOutAtCursor = 14;

		public const int cViewNotification_ZoomInAtCentre = 15;

		public const int cViewNotification_ZoomOutAtCentre = 16;

		public const int cViewNotification_DestroyingPrimitive = 17;

		public const int cViewNotification_BeginSimViewBusy = 18;

		public const int cViewNotification_EndSimViewBusy = 19;

		public const int cViewNotification_OnPaint = 20;
	}
}
