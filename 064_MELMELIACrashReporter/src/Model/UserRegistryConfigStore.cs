using Microsoft.Win32;

namespace MELMELIA.CrashReporter.Model
{
    /// <summary>
    /// Remembers the user's name and e-mail address between reports (HKCU\Software\MELMELIA\CrashReporter).
    /// </summary>
    public class UserRegistryConfigStore
    {
        private const string KeyPath = @"Software\MELMELIA\CrashReporter";

        public string UserName
        {
            get => Read("UserName");
            set => Write("UserName", value);
        }

        public string UserEmail
        {
            get => Read("UserEmail");
            set => Write("UserEmail", value);
        }

        private static string Read(string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
            {
                return key?.GetValue(name) as string ?? string.Empty;
            }
        }

        private static void Write(string name, string value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue(name, value ?? string.Empty);
            }
        }
    }
}
