using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Services
{
    /// <summary>
    /// Work in generic way with storaged data.
    /// </summary>
    /// <typeparam name="TValue">
    /// <para>To convert to the generic type, your <see cref="ISerializationService{TValue}"/> should implement the methods for this generic type of the additional value named TValue.</para>
    /// <para>For example, you want to use custom serialization service named CustomSerializationService with object of the type TValueCustom, or maybe you object will be a class like KeyValue. </para>
    /// </typeparam>
    public class CredentialsServiceBase<TValue> : ICredentialsServiceBase<TValue>
    {
        /// <summary>
        /// Never read in the shown code.
        /// </summary>
        private const string OriginConfig = "origin";
        private static readonly byte[] EncryptionEntropy = Encoding.ASCII.GetBytes("ENTROPY_PLACEHOLDER");
        private readonly ISerializationService<TValue> serializationService;
        private readonly IStorageService<TValue> storageService;
        private readonly IUIFactory uiFactory;

        public CredentialsServiceBase(
            IStorageService<TValue> storageService,
            ISerializationService<TValue> serializationService,
            IUIFactory uiFactory)
        {
            this.storageService = storageService;
            this.serializationService = serializationService;
            this.uiFactory = uiFactory;
        }

        /// <summary>
        /// Returns null for an empty key, a missing entry, or data that fails to deserialize.
        /// </summary>
        public AuthSettings GetAuth(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            var value = storageService.Get(key, "AuthSettings");
            if (value == null)
            {
                return null;
            }

            var auth = serializationService.Deserialize<AuthSettings>(value.Value);
            // Stored secrets are decrypted first, and the obsolete Credential method is then
            // mapped to UsernamePassword so callers only see the current value.
            FinalizeLoad(auth);

            // AuthMethod.Credential method is obsolete and should be replaced by 
            // AuthMethod.UsernamePassword
            if (auth != null && auth.Method == AuthMethod.Credential)
            {
                auth.Method = AuthMethod.UsernamePassword;
            }

            return auth;
        }

        public bool SaveAuth(string remoteAddress, AuthSettings auth)
        {
            if (string.IsNullOrEmpty(remoteAddress) || auth == null)
            {
                return false;
            }

            // The encrypted fields are filled on the same object before serializing, so the
            // caller's auth object is changed by this call.
            PrepareForSave(auth);
            TValue value = serializationService.Serialize(auth);

            var keyValue = new KeyValue<TValue>
            {
                Key = remoteAddress,
                Value = value,
                ValueName = "AuthSettings"
            };

            return storageService.Save(keyValue);
        }

        [SecurityCritical]
        public string UnsecureSecureString(SecureString secureString)
        {
            // Empty strings are returned right away because there is no buffer to allocate or
            // free.
            if (secureString.Length == 0)
            {
                return string.Empty;
            }

            IntPtr passwordPtr = IntPtr.Zero;
            try
            {
                passwordPtr = Marshal.SecureStringToGlobalAllocUnicode(secureString);

                return Marshal.PtrToStringUni(passwordPtr);
            }
            finally
            {
                // Zeroes the unmanaged copy so the plain text does not stay in native memory.
                Marshal.ZeroFreeGlobalAllocUnicode(passwordPtr);
            }
        }

        public SecureString CreateSecureString(string password)
        {
            var secureString = new SecureString();
            foreach (var c in password)
            {
                secureString.AppendChar(c);
            }
            return secureString;
        }

        private void PrepareForSave(AuthSettings auth)
        {
            // encrypt in order to serialize SecureString correctly
            if (auth.SshSettings?.Passphrase != null)
            {
                auth.SshSettings.SecurePassphrase = EncryptForSerialization(auth.SshSettings.Passphrase);
            }

            if (auth.BasicSettings?.Password != null)
            {
                auth.BasicSettings.SecurePassword = EncryptForSerialization(auth.BasicSettings.Password);
            }
        }

        private void FinalizeLoad(AuthSettings auth)
        {
            if (auth == null)
            {
                return;
            }

            // decrypt deserialized SecureString
            if (auth.SshSettings?.SecurePassphrase != null)
            {
                auth.SshSettings.Passphrase = Decrypt(auth.SshSettings.SecurePassphrase);
            }

            if (auth.BasicSettings?.SecurePassword != null)
            {
                auth.BasicSettings.Password = Decrypt(auth.BasicSettings.SecurePassword);
            }
        }

        [SecurityCritical]
        private byte[] GetBytes(SecureString secureString)
        {
            // An empty secret gives an empty array without allocating native memory.
            if (secureString.Length == 0)
            {
                return new byte[0];
            }

            IntPtr passwordPtr = IntPtr.Zero;
            try
            {
                // The characters are copied as UTF-16 and encoded as UTF-8, which gives the
                // same bytes as ASCII for ASCII-only secrets.
                passwordPtr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                var dataChars = new char[secureString.Length];
                Marshal.Copy(passwordPtr, dataChars, 0, dataChars.Length);
                var dataBytes = Encoding.UTF8.GetBytes(dataChars);
                Array.Clear(dataChars, 0, dataChars.Length);

                return dataBytes;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(passwordPtr);
            }
        }

        [SecurityCritical]
        private byte[] EncryptForSerialization(SecureString secureString)
        {
            // The data is encrypted for the current Windows user, so another account or machine
            // cannot decrypt it.
            return ProtectedData.Protect(
                GetBytes(secureString),
                EncryptionEntropy,
                DataProtectionScope.CurrentUser);
        }

        [SecurityCritical]
        private SecureString Decrypt(byte[] secureData)
        {
            var unsecureString = new SecureString();
            var encoding = Encoding.UTF8;
            byte[] decryptedData = ProtectedData.Unprotect(secureData, EncryptionEntropy, DataProtectionScope.CurrentUser);
            if (decryptedData.Length > 0)
            {
                // UTF-8 uses a variable number of bytes per char, so the whole array is decoded
                // at once.
                char[] bufferedChars = encoding.GetChars(decryptedData);

                foreach (char c in bufferedChars)
                {
                    unsecureString.AppendChar(c);
                }

                // The bytes and chars are zeroed once copied, so the decrypted plain text
                // does not remain in the arrays.
                Array.Clear(bufferedChars, 0, bufferedChars.Length);
                Array.Clear(decryptedData, 0, decryptedData.Length);
            }
            return unsecureString;
        }
    }
}
