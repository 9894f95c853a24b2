namespace MELMELIA.BelriTix.Business.Search
{
  using System.IO;

  using Lucene.Net.Store;

  /// <summary>
  /// Index input that holds a whole archive entry in memory, because the archive stream cannot seek
  /// and Lucene needs random access.
  /// </summary>
  internal class LuceneZipInput : IndexInput
  {
    private readonly string m_path;
    private readonly byte[] m_bytes;
    private readonly MemoryStream m_stream;

    public LuceneZipInput(IHelpArchive archive, string path)
      : base(path)
    {
      m_path = path;

      // Copy the content to memory so we can implement seek
      long length = archive.GetFileLength(path);
      using (var contents = archive.RetrieveContent(path))
      {
        // The whole entry is read at once; entries over int.MaxValue bytes cannot fit in one
        // array.
        m_bytes = new byte[length];
        int total = 0;
        int read;
        // Stream.Read may return fewer bytes than asked, so it loops until full or until the
        // stream ends.
        while (total < m_bytes.Length && (read = contents.Read(m_bytes, total, m_bytes.Length - total)) > 0)
          total += read;
      }

      m_stream = new MemoryStream(m_bytes);
    }

    /// <summary>
    /// Used by Clone so copies share the byte array but keep their own position.
    /// </summary>
    public LuceneZipInput(string path, byte[] bytes)
      : base(path)
    {
      m_path = path;
      m_bytes = bytes;
      m_stream = new MemoryStream(m_bytes);
    }

    protected override void Dispose(bool disposing)
    {
      // Don't dispose any underlying stream, Lucene will do that separately
    }

    /// <summary>
    /// Each clone gets a fresh stream at the original's position while sharing the bytes, so
    /// clones can seek independently.
    /// </summary>
    public override object Clone()
    {
      // Less of an implementation is we don't create a whole new LuceneZipInput
      var clone = new LuceneZipInput(m_path, m_bytes);
      clone.m_stream.Position = m_stream.Position;
      return clone;
    }

    public override long Position => m_stream.Position;

    public override long Length => m_stream.Length;

    public override byte ReadByte()
    {
      int b = m_stream.ReadByte();
      if (b < 0)
        throw new IOException("Read past EOF");

      return (byte) b;
    }

    public override void ReadBytes(byte[] b, int offset, int len)
    {
      int read = m_stream.Read(b, offset, len);
      // A short read means the request ran past the end of the entry; Lucene expects an exception
      // here rather than partial data.
      if (read < len)
        throw new IOException("Read past EOF");
    }

    public override void Seek(long pos)
    {
      m_stream.Position = pos;
    }

    public override string ToString()
    {
      return m_path;
    }
  }
}
