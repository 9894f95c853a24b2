using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.AppsCommon.BusinessLayer
{
    /// <summary>
    /// The extra files of one kind of project archive (save-as copy, pack or zip): those the user added,
    /// those the project suggests and those of the suggested the user turned down.
    /// </summary>
    public class ArchiveFileState
    {
        private readonly RootIoContext m_projectIo;

        public ArchiveFileState(RootIoContext projectIo, IEnumerable<string> additionalFiles, IEnumerable<string> suggestedFiles, IEnumerable<string> rejectedFiles)
        {
            m_projectIo = projectIo;
            AdditionalFiles = additionalFiles.ToList();
            SuggestedFiles = suggestedFiles.ToList();
            RejectedFiles = rejectedFiles.ToList();
        }

        public IReadOnlyList<string> AdditionalFiles { get; }

        public IReadOnlyList<string> SuggestedFiles { get; }

        public IReadOnlyList<string> RejectedFiles { get; }

        /// <summary>
        /// The files that go into the archive: the user's own and the suggested ones not turned down, each
        /// once (paths compared as full paths in the project, ignoring case).
        /// </summary>
        public IEnumerable<string> GetAddedFiles()
        {
            var rejected = new HashSet<string>(RejectedFiles.Select(FullPath), StringComparer.OrdinalIgnoreCase);
            var added = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string file in AdditionalFiles.Concat(SuggestedFiles.Where(f => !rejected.Contains(FullPath(f)))))
            {
                if (added.Add(FullPath(file)))
                    yield return file;
            }
        }

        private string FullPath(string path) => m_projectIo.GetFullPath(path);
    }
}
