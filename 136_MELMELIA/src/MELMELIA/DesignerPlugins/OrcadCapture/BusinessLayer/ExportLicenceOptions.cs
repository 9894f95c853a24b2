/*
 * Supplies two fixed web page strings used by licence export, one for support and one for an
 * evaluation request, with one instance per project scope.
 */
namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    using Common.BusinessLayer;
    using Autofac;

    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class ExportLicenceOptions : IExportLicenceOptions
    {
        public string SupportLink => @"https://www.vendor.example/contact/support-dft-assistant/?source=orcad-plugin";

        public string EvaluationLink => @"https://www.vendor.example/free-trial/?source=orcad-plugin";
    }
}
