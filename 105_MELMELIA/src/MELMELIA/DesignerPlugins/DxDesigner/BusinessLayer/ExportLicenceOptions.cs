/*
 * Provides two fixed web addresses, one for support and one for a free evaluation. The shared
 * licence export code reads them through IExportLicenceOptions.
 */
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
	[Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
	public class ExportLicenceOptions : IExportLicenceOptions
	{
		public string SupportLink { get { return @"https://www.plugin-vendor.example/contact/support-dft-assistant/?source=mentor-plugin"; } }

		public string EvaluationLink { get { return @"https://www.plugin-vendor.example/free-trial/?source=mentor-plugin"; } }
	}
}
