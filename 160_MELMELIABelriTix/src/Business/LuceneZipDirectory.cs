/*
 * Exposes the full-text index files stored inside a help archive as a read-only Lucene directory.
 * Every name Lucene passes in is mapped to an archive entry by prepending a fixed folder prefix,
 * and reads are served by a LuceneZipInput over that entry. Any attempt to create, delete or touch
 * a file throws NotSupportedException.
 */
using System;
using System.Linq;

using Lucene.Net.Store;

namespace MELMELIA.BelriTix.Business
{
    internal class LuceneZipDirectory : Directory
    {
        /// <summary>
        /// Archive folder that holds the index entries, so a Lucene name such as "a" is looked up
        /// as ".fulltext/a".
        /// </summary>
        private const string Prefix = ".fulltext/";
        private readonly IHelpArchive m_archive;

        public LuceneZipDirectory(IHelpArchive archive)
        {
            m_archive = archive;
        }

        /// <summary>
        /// Nothing is released here, and the archive passed to the constructor is not disposed by
        /// this directory.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // NOP
        }

        public override bool FileExists(string name)
        {
            return m_archive.Contains(Prefix + name);
        }

        public override long FileLength(string name)
        {
            return m_archive.GetFileLength(Prefix + name);
        }

        public override string[] ListAll()
        {
            // These names have the prefix removed, like the names Lucene passes to the other members.
            return m_archive.AllFiles.Where(f => f.StartsWith(Prefix)).Select(f => f.Substring(Prefix.Length)).ToArray();
        }

        public override IndexInput OpenInput(string name)
        {
            return new LuceneZipInput(m_archive, Prefix + name);
        }

        public override long FileModified(string name)
        {
            // Every file reports the same modification value, 0, whatever entry it names.
            return 0L;
        }

        public override IndexOutput CreateOutput(string name)
        {
            throw new NotSupportedException("Implementation is read only");
        }

        public override void DeleteFile(string name)
        {
            throw new NotSupportedException("Implementation is read only");
        }

        public override void TouchFile(string name)
        {
            throw new NotSupportedException("Implementation is read only");
        }
    }
}
