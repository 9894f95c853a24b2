/*
 * Username and password, where the SecureString password is excluded from binary serialization
 * while the SecurePassword bytes do get serialized.
 */
using System;
using System.Security;

namespace Melnotro.Vcs.Git.Contracts.Models
{
    [Serializable]
    public class BasicAuthSettings
    {

        #region members
        [NonSerialized]
        private SecureString password;
        #endregion

        #region properties
        public SecureString Password
        {
            get { return password; }
            set { password = value; }
        }

        public byte[] SecurePassword { get; set; }

        public string UserName { get; set; }
        #endregion
    }
}
