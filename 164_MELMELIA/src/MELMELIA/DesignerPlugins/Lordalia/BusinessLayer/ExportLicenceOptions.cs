/*
 * Answers the shared plug-in code's request for support and evaluation links with two fixed
 * strings.
 */
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DI;

namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    /// <summary>
    /// The lifetime attribute is what lets the module's assembly scan register this class.
    /// </summary>
    [Lifetime(Lifetime.Global, LifetimeScope.SwIntegration)]
    public class ExportLicenceOptions : IExportLicenceOptions
    {
        public string SupportLink { get { return "https://www.vendor.example/contact/support-dft-assistant/?source=lordalia-plugin"; } }
        public string EvaluationLink { get { return "https://www.vendor.example/free-trial/?source=lordalia-plugin/"; } }
    }
}
