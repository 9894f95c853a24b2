/*
 * IsValid requires a non-empty Name and Email, so a lone space still passes.
 */
namespace Melnotro.Vcs.Git.Contracts.Models
{
    public class UserIdentity
    {
        public string Name { get; set; }
        public string Email { get; set; }

        public bool IsValid => !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Email);
    }
}
