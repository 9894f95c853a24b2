using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Reflection;

namespace MELMELIA.Hwif
{
    /// <summary>
    /// Licence checks. A module is licensed by the application's check callback, by an auth code in
    /// a plugged XJLink, or by a licence server; without any of them every check refuses.
    /// </summary>
    public static class Licensing
    {
        private static readonly HashSet<AuthModule> s_checkedOut = new HashSet<AuthModule>();

        /// <summary>Set by the application to answer checks itself (e.g. from another domain).</summary>
        public static LicensingCheckCallback CheckCallback { get; set; }

        /// <summary>True to try an XJLink's own licence before a licence server.</summary>
        public static bool PreferStandaloneLicence { get; set; } = true;

        /// <summary>No licence server is configured here.</summary>
        public static bool NetworkEnabled => false;

        public static string NetworkLicensingLog => null;

        public static event EventHandler LicenceServerReconnected;

        public static bool IsLicenceServerAvailable() => false;

        /// <summary>Checks out a module from any plugged XJLink.</summary>
        public static LicenceResult Checkout(AuthModule module) =>
            XJLink.All.Any(x => (bool)Checkout(x.SerialNumber, module));

        /// <summary>Checks out a module from the XJLink with this serial number.</summary>
        public static LicenceResult Checkout(uint serialNo, AuthModule module)
        {
            bool granted;
            if (CheckCallback != null)
            {
                granted = CheckCallback(serialNo, module);
            }
            else
            {
                var link = XJLink.Find(serialNo);
                if (link == null)
                    return LicenceResult.NoLicence;
                if ((link.AuthBits & module) != module)
                    return LicenceResult.NoLicence;
                if (link.MaintenanceExpiry < DateTime.Today)
                    return LicenceResult.NoMaintenance;
                granted = true;
            }
            if (granted)
            {
                lock (s_checkedOut)
                    s_checkedOut.Add(module);
            }
            return granted;
        }

        public static bool CheckAuth(AuthModule module) => (bool)Checkout(module);

        public static bool CheckAuth(uint serialNo, AuthModule module) => (bool)Checkout(serialNo, module);

        public static bool IsAvailable(AuthModule module) => CheckAuth(module);

        /// <summary>The purpose of the auth code that grants the modules, or None when none does.</summary>
        public static AuthCodePurpose GetAuthType(AuthModule modules)
        {
            var code = XJLink.All.SelectMany(x => x.AuthCodes).FirstOrDefault(c => (c.Modules & modules) == modules);
            return code?.Purpose ?? AuthCodePurpose.None;
        }

        /// <summary>True if a licence for the module covers a release of the given date.</summary>
        public static bool CheckDateAgainstMaintenanceExpiry(DateTime releaseDate, AuthModule module) =>
            XJLink.All.Any(x => (x.AuthBits & module) == module && x.MaintenanceExpiry >= releaseDate);

        /// <summary>
        /// The licences of the given modules that are checked out. With no licence server these are
        /// the ones this program checked out, held by its user on this machine.
        /// </summary>
        public static IEnumerable<CheckedOutLicence> GetCheckedOutLicences(AuthModule modules)
        {
            lock (s_checkedOut)
                return s_checkedOut.Where(m => (modules & m) != 0)
                    .Select(m => new CheckedOutLicence(m.GetAttribute<FeatureNameAttribute>()?.Name ?? m.ToString(), Environment.UserName, Environment.MachineName, false))
                    .ToList();
        }

        public static void ReleaseLicence(AuthModule module)
        {
            lock (s_checkedOut)
                s_checkedOut.Remove(module);
        }

        public static IDisposable BeginNetworkLicenceOperation() => new Common.NullDisposable();

        public static void ResetLicenceServerConnection()
        {
        }
    }

    /// <summary>
    /// One auth code from an XJLink's EEPROM (<see cref="Size"/> bytes). The modules it unlocks
    /// are held encoded in it; an auth code whose encoding is not known here unlocks nothing.
    /// </summary>
    public class AuthCode
    {
        public const int Size = (int)Eeprom.AuthCodeSize;

        public AuthCode(byte[] rawData)
        {
            if (rawData == null || rawData.Length != Size)
                throw new ArgumentException("Invalid auth code size", nameof(rawData));
            RawData = (byte[])rawData.Clone();
        }

        public byte[] RawData { get; }

        public AuthModule Modules => AuthModule.None;

        public AuthCodePurpose Purpose => AuthCodePurpose.None;

        public DateTime MaintenanceExpiry => XJLink.ExpiryInvalid;
    }

    /// <summary>The bit of a module in the XJLink's auth bits.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class AuthIndexAttribute : Attribute
    {
        public AuthIndexAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>The licence server's name for a module.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class FeatureNameAttribute : Attribute
    {
        public FeatureNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
