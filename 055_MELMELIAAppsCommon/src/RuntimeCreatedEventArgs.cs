/*
 * Event data pairing a newly created XJEase runtime with the user-interaction object supplied with
 * it; both fields are fixed at construction.
 */
using System;

namespace MELMELIA.AppsCommon
{
	public class RuntimeCreatedEventArgs : EventArgs
	{
		public readonly XJEaseUserInteraction UserInteraction;

		public readonly MELMELIA.XJEase.XJERuntime Runtime;

		public RuntimeCreatedEventArgs(MELMELIA.XJEase.XJERuntime runtime, XJEaseUserInteraction ui)
		{
			Runtime = runtime;

			UserInteraction = ui;
		}
	}
}
