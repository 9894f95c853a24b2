using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LibGit2Sharp;

namespace Melnotro.Vcs.Git.Implementation.LibGit2
{
    /// <summary>
    /// Lists a file's revisions from local history plus the first remote branch, newest first.
    /// Enumerating runs the whole query again each time.
    /// </summary>
    public class FileHistory : IEnumerable<RevisionInfo>
    {
        private readonly Repository repository;
        private readonly string relativePath;

        public FileHistory(Repository repository, string relativePath)
        {
            this.repository = repository;
            this.relativePath = relativePath;
        }

        public IEnumerator<RevisionInfo> GetEnumerator()
        {
            return GetFileHistory().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<RevisionInfo> GetFileHistory()
        {
            // Keyed by commit id, so a commit present both locally and on the remote is listed
            // once.
            var entries = new Dictionary<ObjectId, RevisionInfo>();

            //check if the file even exists
            var entry = repository.Head[this.relativePath]?.Target;
          
            ////get local history
            var filter = new CommitFilter { SortBy = CommitSortStrategies.Time };

            // If the file is missing at HEAD, every local commit is listed instead of only the
            // ones that touched the path.
            if (entry != null)
            {
                foreach (var commitData in repository.Commits.QueryBy(this.relativePath, filter))
                {
                    entries.Add(commitData.Commit.Id, CreateRevisionInfo(commitData.Commit, true));
                }
            }
            else
            {
                foreach (var commitData in repository.Commits.QueryBy(filter))
                {
                    entries.Add(commitData.Id, CreateRevisionInfo(commitData, true));
                }
            }

            // The remote walk needs a path to follow, so an empty path gets local history only.
            if (!string.IsNullOrEmpty(this.relativePath))
            {
                //check in the remote history of a origin as well
                foreach (var commitData in new RemoteFileHistory(repository, this.relativePath))
                {
                    // The local entry wins, keeping CheckedOut true for commits that exist in both
                    // places.
                    if (!entries.ContainsKey(commitData.Id))
                    {
                        entries.Add(commitData.Id, CreateRevisionInfo(commitData, false));
                    }
                }
            }

            // Sorted by the author time converted to local time, not by the order of the commit
            // graph.
            return entries.Values.OrderByDescending(h => h.DateTime);
        }

        private RevisionInfo CreateRevisionInfo(Commit commit, bool checkedOut)
        {
            return new RevisionInfo(commit.Sha, commit.Author.ToString(), commit.Message, commit.Author.When.LocalDateTime, checkedOut);
        }
    }


    internal class RemoteFileHistory : IEnumerable<Commit>
    {
        private readonly Repository repo;
        private readonly string relativePath;

        public RemoteFileHistory(Repository repo, string relativePath)
        {
            this.repo = repo;
            this.relativePath = relativePath;
        }

        /// <summary>
        /// Records each parent's path for the file. A parent already in the map keeps the path from
        /// the first child that reached it.
        /// </summary>
        private static void DetermineParentPaths(IRepository repo, Commit currentCommit, string currentPath, IDictionary<Commit, string> map)
        {
            foreach (var parentCommit in currentCommit.Parents.Where(parentCommit => !map.ContainsKey(parentCommit)))
            {
                map.Add(parentCommit, ParentPath(repo, currentCommit, currentPath, parentCommit));
            }
        }

        private static string ParentPath(IRepository repo, Commit currentCommit, string currentPath, Commit parentCommit)
        {
            using (var patchChanges = repo.Diff.Compare<TreeChanges>(parentCommit.Tree, currentCommit.Tree))
            {
              var changes = patchChanges.FirstOrDefault(c => c.Path == currentPath);
              // Only a rename of this exact path changes the parent's path. Any other change
              // leaves the path as it is.
              return changes != null && changes.Status == ChangeKind.Renamed ? changes.OldPath : currentPath;
            }
        }

        public IEnumerator<Commit> GetEnumerator()
        {
            return GetFileHistory().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        // gets remote file history
        private IEnumerable<Commit> GetFileHistory()
        {
            // Takes the first remote branch found, whatever its name.
            var originMaster = repo.Branches.FirstOrDefault(b => b.IsRemote);
            if (originMaster == null)
            {
                yield break;
            }

            // the idea is to traverse the recods of the file history looking for the moment
            // it changed its relative path dues to moving in other folder or renaming.
            var map = new Dictionary<Commit, string>();
            foreach (var commitData in originMaster.Commits)
            {
                // A child commit seen earlier may have recorded a renamed path for this commit.
                // Otherwise the requested path is used.
                var currentPath = map.Keys.Count > 0 && map.ContainsKey(commitData) ? map[commitData] : relativePath;
                var currentFile = commitData.Tree[currentPath];
                // file doesn't exist in specified commit
                if (currentFile == null)
                {
                    // Ends the whole walk at the first commit without the file, so older commits
                    // are never reported.
                    yield break;
                }

                // commit doesn't have any parents - it's the commit that initialized the repository
                var parentCommitCount = commitData.Parents.Count();
                if (parentCommitCount == 0)
                {
                    yield return commitData;
                }
                else
                {
                    // Must run before the parent lookup below, which reads the map and would throw
                    // on a missing key.
                    DetermineParentPaths(repo, commitData, currentPath, map);

                    // commit has just one parent - simple change
                    if (parentCommitCount == 1)
                    {
                        var parentCommit = commitData.Parents.Single();
                        var parentPath = map[parentCommit];
                        var parentCommitFile = parentCommit.Tree[parentPath];

                        // file doesn't exist in specified commit or the blob of the file in the current commit
                        // is different from the blob in the parent commit (i.e. the file has been changed)
                        if (parentCommitFile == null || parentCommitFile.Target.Id != currentFile.Target.Id || parentPath != currentPath)
                        {
                            yield return commitData;
                        }
                    }
                    // we don't care about commits with two and more parents (merge commits)
                }
            }
        }
    }
}
