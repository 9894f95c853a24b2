/*
 * Plain settable holder for an auth method plus subject, server, managed-project GUID and access
 * right, with no logic.
 */
using Melnotro.Vcs.Git.Contracts;
using DXP;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    public class AuthOptions
    {
        public AuthMethod AuthMethod { get; set; }

        public string SubjectId { get; set; }
        public string ServerId { get; set; }
        public string ManagedProjectGUID { get; set; }
        public AccessRight AccessRight { get; set; }
    }
}
