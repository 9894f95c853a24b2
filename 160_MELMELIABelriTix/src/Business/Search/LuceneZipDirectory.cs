/*
 * Exposes the ".fulltext/" entries of a help archive as a read-only Lucene directory. Each name
 * Lucene asks for gets the prefix added to find its archive entry, and ListAll strips the prefix
 * off again. Reads go through LuceneZipInput, and every write member throws. The archive is
 * borrowed and is not disposed here.
 */
namespace MELMELIA.BelriTix.Business.Search
{
  using System;
  using System.Linq;

  using Lucene.Net.Store;

  internal class LuceneZipDirectory : BaseDirectory
  {
    /// <summary>
    /// For example, the Lucene file "_0.cfs" is looked up as the archive entry ".fulltext/_0.cfs".
    /// </summary>
    private const string Prefix = ".fulltext/";

    private readonly IHelpArchive m_archive;

    public LuceneZipDirectory(IHelpArchive archive)
    {
      m_archive = archive;
      // No index locks are needed because every member that could write throws
      // NotSupportedException.
      SetLockFactory(NoLockFactory.GetNoLockFactory());
    }

    protected override void Dispose(bool disposing)
    {
      // Don't dispose archive: Directory doesn't own it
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
      // These names have the ".fulltext/" prefix removed, like the names passed to the other members.
      return m_archive.AllFiles.Where(f => f.StartsWith(Prefix)).Select(f => f.Substring(Prefix.Length)).ToArray();
    }

    /// <summary>
    /// Each call builds a new LuceneZipInput, which copies the whole archive entry into its own
    /// byte array.
    /// </summary>
    public override IndexInput OpenInput(string name, IOContext context)
    {
      return new LuceneZipInput(m_archive, Prefix + name);
    }


    #region Full read-write behaviour is not implemented

    public override IndexOutput CreateOutput(string name, IOContext context)
    {
      throw new NotSupportedException("Implementation is read only");
    }

    public override void DeleteFile(string name)
    {
      throw new NotSupportedException("Implementation is read only");
    }

    public override void Sync(System.Collections.Generic.ICollection<string> names)
    {
      throw new NotSupportedException("Implementation is read only");
    }

    #endregion
  }
}
