/*
 * Protects passwords with Windows DPAPI under the current user's scope and stores them as Base64
 * text; Decrypt reverses Encrypt only for the same Windows user account.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ComponentSync.Core
{
    public static class PasswordUtility
    {
        /// <summary>
        /// Encrypt and Decrypt must pass identical entropy, or previously stored values can no
        /// longer be decrypted.
        /// </summary>
        private static readonly byte[] Entropy = { 0, 0, 0 };

        public static string Encrypt(string password)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), Entropy, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string encryptedPassword)
        {
            byte[] bytes = new byte[0];
            try
            {
                // Null or non-Base64 input throws here and is caught, leaving the array empty.
                bytes = Convert.FromBase64String(encryptedPassword);
            }
            catch (Exception)
            {
                // Ignore problems
            }

            // Null, empty and malformed input therefore all yield an empty string instead of an
            // exception.
            if (bytes.Length == 0)
            {
                return string.Empty;
            }

            // Throws CryptographicException if the data was protected by another user or has been
            // altered.
            byte[] decryptedBytes = ProtectedData.Unprotect(bytes, Entropy, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(decryptedBytes);
        }

        public static bool IsGlobalSessionId(string password)
        {
            // Ordinal, case-sensitive prefix test.
            return password.StartsWith("*IDSGS*", StringComparison.Ordinal);
        }
    }
}
