/*
 * Immutable bundle of an event's sender, its args and a resolved data context, built by the
 * event-args converters and read by command handlers.
 */
using System;

namespace Melnotro.Edp.Search.Common.View.Utils
{
	public class CommandParameter
	{
		public CommandParameter(object sender, EventArgs eventArgs, object dataContext)
		{
			Sender = sender;
			EventArgs = eventArgs;
			DataContext = dataContext;
		}

		public object Sender { get; }

		public EventArgs EventArgs { get; }

		public object DataContext { get; }
	}
}
