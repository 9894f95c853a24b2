/*
 * A do-nothing revision display setting: empty banner properties, never a parent project, its
 * event accessors discard handlers, and notifying does nothing.
 */
using System;
using Autofac;
using MELMELIA.Controls.Panels;
using MELMELIA.DI;

namespace MELMELIA.Controls
{
	[Lifetime(Lifetime.Dynamic)]
	public class NullRevisionDisplaySettings : IRevisionDisplaySettings
	{
		public BannerProperties Properties => BannerProperties.Empty;

		public bool IsParentProject => false;

		public event EventHandler SettingsUpdated
		{
			add { } remove { }
		}

		public void NotifySettingsHaveChanged()
		{
		}
	}
}
