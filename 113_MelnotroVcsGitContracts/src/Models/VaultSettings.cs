/*
 * Vault values: name, both credential kinds, remote and working copy paths and the chosen auth
 * method.
 */
namespace Melnotro.Vcs.Git.Contracts.Models
{
    public class VaultSettings
    {
        public string Name { get; set; }
        public BasicAuthSettings BasicAuth { get; set; }
        public SshAuthSettings  SshAuth { get; set; }
        public string RemotePath { get; set; }
        public string WorkingCopyPath { get; set; }
        public AuthMethod Auth { get; set; }
    }
}
