/*
 * Enumerates authentication choices; the later members are aliases that share the value of an
 * earlier one, so Server equals Vault.
 */
namespace Melnotro.Vcs.Git.Contracts
{
    public enum AuthMethod
    {
        Basic,
        SSH,
        Vault,
        WipShare,
        Default,
        Windows,
        ExistCredentials,
        SessionCreated,
        Credential,
        // Names the callers use for these members.
        UsernamePassword = Basic,
        Ssh = SSH,
        DesignVault = Vault,
        Server = Vault,
        Cloud = WipShare,
        AlassoWip = WipShare
    }
}
