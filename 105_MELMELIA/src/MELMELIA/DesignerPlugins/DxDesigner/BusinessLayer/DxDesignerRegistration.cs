/*
 * Supplies the shared registration logic with this plug-in's fixed settings. Registration is
 * required, and a registry key path, a company name and a registration address are returned as
 * constants.
 */
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer
{
	[Lifetime(Lifetime.LifetimeScope, LifetimeScope.MainForm)]
    public class DxDesignerRegistration : RegistrationBase
	{
		#region Overrided methods
        public override string CompanyName { get { return "Mentor"; } }

        protected override bool DesignerRegistrationRequired
		{
			get { return true; }
		}

		protected override string RegistryKey
		{
			get { return @"Software\MELMELIA\DxDesignerPlugin"; }
		}

        protected override string RegisterAddress
        {
            get
            {
                return "https://www.plugin-vendor.example/app/designerplugins/dxdesigner.php";
            }
        }
        #endregion
    }
}
