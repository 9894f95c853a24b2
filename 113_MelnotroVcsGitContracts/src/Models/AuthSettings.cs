/*
 * Serializable bundle of the chosen auth method with its basic and SSH settings.
 */
using System;

namespace Melnotro.Vcs.Git.Contracts.Models
{
    [Serializable]
    public class AuthSettings
    {
        public AuthMethod Method { get; set; }
        public BasicAuthSettings BasicSettings { get; set; }
        public SshAuthSettings SshSettings { get; set; }
    }
}
