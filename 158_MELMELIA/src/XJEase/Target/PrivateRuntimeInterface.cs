/*
 * Gives scripts the runtime API version and the system version, text printing through the runtime
 * IO, and XJFlash licence queries. Each licence query turns a HardwareException into a negative
 * answer, false or an empty string, instead of letting it propagate.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.XJEase.Runtime;
using PrintOut = MELMELIA.Runtime.Output;

namespace MELMELIA.XJEase.Target
{
    public class PrivateRuntimeInterface
    {
        internal PrivateRuntimeInterface(IRuntimeIo io)
        {
            m_io = io;
        }

        public Version ApiVersion => CurrentApiVersion;

        public Version SystemVersion => MelmeliaVersion.Current;

        public void Print(string text)
        {
            // The cast gives the null a type, so the call binds to the PrintText overload that
            // takes OutputFormatSettings.
            m_io.PrintText(text, (PrintOut.OutputFormatSettings)null);
        }

        public bool CheckXJFlashLicence()
        {
            try
            {
                return Licensing.CheckAuth(AuthModule.XJFlash);
            }
            catch (HardwareException)
            {
                return false;
            }
        }

        public string GetXJFlashLicenceType()
        {
            try
            {
                var auth = Licensing.GetAuthType(AuthModule.XJFlash);
                // AuthCodePurpose.None becomes an empty string, the same result as a
                // HardwareException. Any other purpose is returned as its enum name.
                return auth == AuthCodePurpose.None ? "" : auth.ToString();
            }
            catch (HardwareException)
            {
                return "";
            }
        }

        public bool CheckXJFlashMaintenance(DateTime releaseDate)
        {
            try
            {
                return Licensing.CheckDateAgainstMaintenanceExpiry(releaseDate, AuthModule.XJFlash);
            }
            catch (HardwareException)
            {
                return false;
            }
        }

        /// <summary>
        /// ApiVersion reports this value.
        /// </summary>
        internal static readonly Version CurrentApiVersion = new Version(1, 0);

        private readonly IRuntimeIo m_io;
    }
}
