/*
 * Turns viewer callback messages into text for the user; any message without a case here comes out
 * as "Unknown".
 */
using System;
using CSharpPlugin.ViewerCallback;

namespace CSharpPlugin.Utils
{
    public static class CallbackMessageExtensions
    {
		public static String ToFriendlyString(this CallbackMessage me)
		{
			switch (me)
			{
				case ViewerCallback.CallbackMessage.CANNOT_MAKE_MATE:
					// The \n splits this message over two lines.
					return "Constraint cannot be added due to unsolvable conditions or conflicts with other mates.\nPlease check Multiboard Assembly Tree panel for existing constraints";
				case ViewerCallback.CallbackMessage.CANNOT_CANCEL_MATE:
					return "Cannot cancel mate";
				case ViewerCallback.CallbackMessage.CANNOT_TUNE_MATE:
					return "Cannot tune mate";
				default:
					return "Unknown";
			}
		}
    }
}
