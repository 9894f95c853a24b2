using System.Windows.Forms;
using MELMELIA.Hwif;
using MELMELIA.AppsCommon.PresentationLayer;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    ///     Provide access to some functionality about licence checking.
    /// </summary>
    public interface ILicenceCheck
    {
        /// <summary>
        ///     Perform an initial system licence check, prompting the user if no licence is available.
        /// </summary>
        bool InitialCheck(ISplashScreen splashScreen);

        /// <summary>
        ///     Checkout a licence
        /// </summary>
        /// <param name="promptUser">when true, if a licence is required, prompt user for a valid dongle</param>
        bool Checkout(bool promptUser = true);

        /// <summary>
        ///     Checkout a licence
        /// </summary>
        /// <param name="module">the minimum modules that should be available</param>
        /// <param name="promptUser">when true, if a licence is required, prompt user for a valid dongle</param>
        bool Checkout(AuthModule module, bool promptUser = true);

        /// <summary>
        ///     Check whether a module licence is available
        /// </summary>
        bool IsAvailable(AuthModule module);

        /// <summary>
        ///     Check if licence is available for a specific device
        /// </summary>
        bool CheckHardwareLicence(uint serialNo);

        /// <summary>
        ///     Returns licence type of a given module
        /// </summary>
        AuthCodePurpose GetLicenceType(AuthModule module);
    }
}
