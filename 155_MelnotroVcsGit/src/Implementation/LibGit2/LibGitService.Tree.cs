using LibGit2Sharp;
using Melnotro.Vcs.Git.Contracts.Models;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    internal partial class LibGitService
    {
        /// <summary>The signature for a user identity, without a repository to fall back on.</summary>
        public Signature GetSignature(UserIdentity userIdentity)
        {
            return GetSignature(userIdentity, null);
        }

        /// <summary>
        /// The tree of the folder in the last commit of the current branch; false when the branch
        /// has no commit or the folder is not in it.
        /// </summary>
        private bool GetFolderTree(string folderPath, Repository repository, out Tree tree)
        {
            tree = repository.Head?.Tip?.Tree;
            var location = GetLocationInRepository(folderPath).Trim('\\', '/');
            if (tree != null && location.Length > 0)
            {
                tree = tree[location]?.Target as Tree;
            }

            return tree != null;
        }
    }
}
