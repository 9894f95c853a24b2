/*
 * Contract for checking AuthModule authorisation, optionally per serial number, and reading its
 * AuthCodePurpose.
 */
using MELMELIA.Hwif;

namespace MELMELIA.AppsCommon
{
    public interface ILicenceController
    {
        bool CheckAuth(AuthModule module);

        bool CheckAuth(uint serialNo, AuthModule module);

        AuthCodePurpose GetAuthType(AuthModule modules);
    }
}
