/*
 * Maps an operation result to an integer code: -15 for any result that is not a success, 0 for a
 * success.
 */
using LibGit2Sharp;
using Melnotro.Vcs.Git.Contracts;
using Melnotro.Vcs.Git.Contracts.Models;
using Melnotro.Vcs.Git.Properties;

namespace Melnotro.Vcs.Git.Extensions
{
    public static class GitOprationResultExtensions
    {
        public static int GetResultErrorCode(this GitOperationResult result)
        {
            if (!result.IsSuccess)
            {
                return -15;
            }
            
            return 0;
        }
    }
}
