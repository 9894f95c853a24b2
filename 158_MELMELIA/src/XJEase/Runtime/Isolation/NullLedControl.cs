/*
 * Provides a shared LED control that never touches hardware; each colour property just keeps the
 * last value assigned.
 */
using MELMELIA.Hwif;

namespace MELMELIA.XJEase.Runtime.Isolation {
	internal class NullLedControl : ILedControl {
		public static readonly ILedControl Instance = new NullLedControl();

		private NullLedControl()
		{
		}

		public LedState Green { get; set; }

		public LedState Red { get; set; }

		public LedState Yellow { get; set; }
	}
}
