/*
 * Supplies this plugin's registration details: a vendor name, a registry key path and a
 * registration web address. It also marks designer registration as required.
 */
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.OrcadCapture.BusinessLayer
{
    [Lifetime(Lifetime.DependencyScope, LifetimeScope.Project)]
    public class OrcadCaptureRegistration : RegistrationBase
    {
        public override string CompanyName => @"Cadence Design Systems, Inc";
        protected override bool DesignerRegistrationRequired => true;
        protected override string RegistryKey => @"Software\MELMELIA\OrcadCapturePlugin";
        // this should be registered on the orcadcapture.php website 
        protected override string RegisterAddress => @"https://www.vendor.example/app/designerplugins/orcadcapture.php";
    }
}
