/*
 * Private key path with passphrase; the SecureString passphrase is excluded from serialization, so
 * the SecurePassphrase bytes are the only passphrase form that serializes.
 */
using System;
using System.Security;

namespace Melnotro.Vcs.Git.Contracts.Models
{
    [Serializable]
    public class SshAuthSettings
    {
        #region members
        [NonSerialized]
        private SecureString passphrase;
        #endregion

        #region properties
        public SecureString Passphrase
        {
            get { return passphrase; }
            set { passphrase = value; }
        }

        public byte[] SecurePassphrase { get; set; }


        public string PrivateKeyPath { get; set; }
        #endregion
    }
}
