/*
 * Supplies the plugin-specific values that the shared registration base reads: a vendor name, a
 * flag demanding designer registration, a registry key path and a registration address.
 */
using Autofac;
using MELMELIA.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;


namespace MELMELIA.DesignerPlugins.Lordalia.BusinessLayer
{
    [Lifetime(Lifetime.InstancePerScope, LifetimeScope.Plugin)]
    internal class LordaliaRegistration : RegistrationBase
    {
        public override string CompanyName => "Lordalia Inc";

        protected override bool DesignerRegistrationRequired => true;

        protected override string RegistryKey => "Software\\MELMELIA\\LordaliaPlugin";

        protected override string RegisterAddress => "https://registration.example/app/designerplugins/lordalia.php";
    }
}
