/*
 * Supplies an about dialog with the application's name, icon, licence type, optional current
 * library build and licensed third-party components.
 */
using System.Drawing;
using MELMELIA.Common;
using MELMELIA.Controls.ThirdParty;
using MELMELIA.Hwif;

namespace MELMELIA.Controls
{
    public interface IAboutDialogConfiguration
    {
        string AppName { get; }
        Image Icon { get; }
        AuthCodePurpose LicenceType { get; }
        int? CurrentLibraryBuild { get; }
        ThirdPartyComponent LicensedComponents { get; }
    }
}
