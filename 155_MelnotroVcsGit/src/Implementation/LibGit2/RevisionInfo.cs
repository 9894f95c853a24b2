/*
 * Immutable record of one history entry: commit SHA, author, message, local time, and CheckedOut,
 * which FileHistory sets true for local-history commits and false for commits found only on a
 * remote branch.
 */
using System;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    public class RevisionInfo
    {
        public RevisionInfo(string revision, string userName, string comment, DateTime dateTime, bool checkedOut)
        {
            Revision = revision;
            UserName = userName;
            Comment = comment;
            DateTime = dateTime;
            CheckedOut = checkedOut;
        }

        public string Revision { get; }

        public string UserName { get; }

        public string Comment { get; }

        public DateTime DateTime { get; }

        public bool CheckedOut { get; }
    }
}
