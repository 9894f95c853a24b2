using System.Windows.Forms;
using MELMELIA.AppsCommon.PresentationLayer;
using MELMELIA.Controls;
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// The licence checks on the licences hwif's <see cref="Licensing"/> finds (a plugged XJLink's auth codes or a
    /// licence server). Where the user is to be prompted, the licence dialog asks for a licensed XJLink (or a network
    /// licence) until a checkout succeeds or the user cancels.
    /// </summary>
    [Lifetime(Lifetime.InstancePerDependency)]
    class LicenceCheck : ILicenceCheck
    {
        private readonly ILicenceDialogFactory m_licenceDialogFactory;

        public LicenceCheck(ILicenceDialogFactory licenceDialogFactory)
        {
            m_licenceDialogFactory = licenceDialogFactory;
        }

        /// <summary>
        /// Without a module the check asks for a licensed XJLink; the dialog is owned by the splash screen.
        /// </summary>
        public bool InitialCheck(ISplashScreen splashScreen)
        {
            return splashScreen.Invoke(parent => Checkout(AuthModule.Hardware, true, parent));
        }

        public bool Checkout(bool promptUser = true)
        {
            return Checkout(AuthModule.Hardware, promptUser);
        }

        public bool Checkout(AuthModule module, bool promptUser = true)
        {
            return Checkout(module, promptUser, null);
        }

        public bool IsAvailable(AuthModule module)
        {
            return Licensing.IsAvailable(module);
        }

        public bool CheckHardwareLicence(uint serialNo)
        {
            return Licensing.CheckAuth(serialNo, AuthModule.Hardware);
        }

        public AuthCodePurpose GetLicenceType(AuthModule module)
        {
            return Licensing.GetAuthType(module);
        }

        /// <summary>
        /// Retry in the dialog (or plugging in an XJLink, which retries by itself) checks again; any other answer
        /// refuses.
        /// </summary>
        private bool Checkout(AuthModule module, bool promptUser, IWin32Window owner)
        {
            LicenceResult result;
            while (!(result = Licensing.Checkout(module)))
            {
                if (!promptUser)
                {
                    return false;
                }

                using (ILicenceDialog dialog = m_licenceDialogFactory.Create(new[] { module }, result))
                {
                    if (dialog.ShowDialog(owner) != DialogResult.Retry)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
