/*
 * An application-wide singleton that picks, on each call, between the network and XJLink licence
 * dialogs according to the controller's network-licensing flag. The overload that takes usable
 * licences passes them to a network dialog and ignores them for the XJLink one.
 */
using System;
using System.Collections.Generic;
using Autofac.Features.OwnedInstances;
using MELMELIA.Controls.Controllers;
using MELMELIA.DI;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
	[Lifetime(Lifetime.Singleton, LifetimeScope.Application)]
	class LicenceDialogFactory : ILicenceDialogFactory
	{
		public LicenceDialogFactory(ILicensingController controller,
									Func<Owned<XJLinkLicenceDialog>> xjlinkFactory,
									Func<Owned<NetworkLicenceDialog>> networkFactory)
		{
			m_controller = controller;
			m_xjlinkFactory = xjlinkFactory;
			m_networkFactory = networkFactory;
		}

		public ILicenceDialog Create()
		{
			// The flag is read on every call, so a change in the setting affects the next dialog
			// created.
			if (m_controller.IsNetworkLicensingEnabled)
				return m_networkFactory().Unwrap();

			return m_xjlinkFactory().Unwrap();
		}

		public ILicenceDialog Create(IEnumerable<AuthModule> usableLicences)
		{
			var dialog = Create();
			if (dialog is NetworkLicenceDialog netLicences)
				netLicences.UsableLicences = usableLicences;

			return dialog;
		}

		readonly Func<Owned<XJLinkLicenceDialog>> m_xjlinkFactory;
		readonly Func<Owned<NetworkLicenceDialog>> m_networkFactory;
		readonly ILicensingController m_controller;
	}
}
