/*
 * Reads one zip help archive through handles taken from a ZipFileHandleCollection, and each
 * operation acquires its own handle and disposes it when done. The merges.txt, toc.xml and
 * index.xml entries are read on worker threads, and Merges, Contents and Index cache the resulting
 * task on first access. Zip library errors are rethrown as IOException and a missing entry as
 * FileNotFoundException, so callers catch one family of I/O errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using Autofac.Features.OwnedInstances;
using Ionic.Zip;
using MELMELIA.IO;

namespace MELMELIA.BelriTix.Business
{
  [Lifetime(Lifetime.InstancePerDependency)]
  internal class HelpArchive : IHelpArchive
  {
    /// <summary>
    /// HelpArchiveFactory calls this delegate with an absolute path to build each archive.
    /// </summary>
    public delegate IHelpArchive Factory(string filename);

    public string Filename { get; }

    /// <summary>
    /// The first read starts the task and later reads return that same task, so each entry is
    /// parsed once per instance; a faulted task also stays cached.
    /// </summary>
    public Task<IEnumerable<string>> Merges => m_mergesTask ?? (m_mergesTask = GetMergesAsync());
    public Task<XDocument> Contents => m_tocTask ?? (m_tocTask = GetTocAsync());
    public Task<XDocument> Index => m_indexTask ?? (m_indexTask = GetIndexAsync());

    public HelpArchive(string filename)
    {
      Filename = filename;
      m_zip = new ZipFileHandleCollection(filename);
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!m_isDisposed && disposing)
      {
        m_zip.Dispose();
      }

      m_isDisposed = true;
    }

    public bool Contains(string path)
    {
      return HandleZipExceptions(() =>
      {
        using (var zipHandle = m_zip.Acquire())
        {
          return zipHandle.File.ContainsEntry(path);
        }
      });
    }

    public IEnumerable<string> AllFiles
    {
      get
      {
        // HandleZipExceptions only wraps the creation of the lazy iterator. The handle is acquired
        // when enumeration starts and released when it finishes or is disposed, and errors raised
        // while iterating are not converted.
        return HandleZipExceptions(() => EnumerateZipEntries(m_zip));

        IEnumerable<string> EnumerateZipEntries(ZipFileHandleCollection zipCollection)
        {
          using (var zipHandle = zipCollection.Acquire())
          {
            foreach (var zipEntry in zipHandle.File)
            {
              yield return zipEntry.FileName;
            }
          }
        }
      }
    }

    public long GetFileLength(string path)
    {
      return HandleZipExceptions(() =>
      {
        using (var zipHandle = m_zip.Acquire())
        {
          var zipEntry = GetZipEntry(path, zipHandle.File);
          return zipEntry.UncompressedSize;
        }
      });
    }

    public Stream RetrieveContent(string path)
    {
      return HandleZipExceptions(() =>
      {
        // No using here: on success DisposerStream receives the handle together with the entry
        // reader, so the handle's lifetime passes to the returned stream. It is disposed here only
        // when opening fails.
        var zipHandle = m_zip.Acquire();
        try
        {
          var zipEntry = GetZipEntry(path, zipHandle.File);
          var stream = zipEntry.OpenReader();
          return new DisposerStream(stream, zipHandle);
        }
        catch
        {
          zipHandle.Dispose();
          throw;
        }
      });
    }

    public override string ToString()
    {
      return Filename;
    }

    private Task<IEnumerable<string>> GetMergesAsync()
    {
      return Task.Run(() => ReadMerges() // Make sure to cache everything that uses the zip archive in the worker thread
        .ToList()
        .AsEnumerable());
    }

    private Task<XDocument> GetTocAsync()
    {
      return Task.Run(() => ReadDocument("toc.xml"));
    }

    private Task<XDocument> GetIndexAsync()
    {
      return Task.Run(() => m_index = ReadDocument("index.xml"));
    }

    private XDocument ReadDocument(string filename)
    {
      return ReadFile(filename, XDocument.Load);
    }

    private IEnumerable<string> ReadMerges()
    {
      IEnumerable<string> ReadFromStream(Stream stream)
      {
        using (var reader = new StreamReader(stream, System.Text.Encoding.UTF8))
        {
          // Return this as a list, because the stream will not exist after read
          return reader.ReadAllLines(false).ToList();
        }
      }

      return ReadFile("merges.txt", ReadFromStream);
    }

    /// <summary>
    /// The stream is disposed, and then the handle, as soon as action returns, so action must
    /// finish reading first; a lazy result would read a closed stream, which is why ReadMerges
    /// builds a list.
    /// </summary>
    private T ReadFile<T>(string filename, Func<Stream, T> action)
    {
      try
      {
        // Don't use using here - we don't want the handle swapped between Read and Dispose
        var zipHandle = m_zip.Acquire();
        try
        {
          var zipEntry = GetZipEntry(filename, zipHandle.File);
          using (var stream = zipEntry.OpenReader())
          {
            return action(stream);
          }
        }
        finally
        {
          zipHandle.Dispose();
        }
      }
      catch (ZipException e) when (e.InnerException is BadReadException)
      {
        throw new IOException("The file appears to be invalid");
      }
      catch (Exception e) when(e.IsZipException())
      {
        throw new IOException("There was an error accessing the file: " + e.Message, e);
      }
    }

    private ZipEntry GetZipEntry(string filename, ZipFile zip)
    {
      // The indexer yields null for an absent name, and that null becomes a FileNotFoundException
      // naming both the entry and this archive.
      var zipEntry = zip[filename];
      if (zipEntry == null)
      {
        throw new FileNotFoundException("Could not find '" + filename + "' in '" + Filename + "'");
      }
      return zipEntry;
    }

    [System.Diagnostics.DebuggerStepThrough]
    private static void HandleZipExceptions(Action action)
    {
      try
      {
        action();
      }
      catch (Exception e) when(e.IsZipException())
      {
        throw new IOException(e.Message, e);
      }
    }

    [System.Diagnostics.DebuggerStepThrough]
    private static T HandleZipExceptions<T>(Func<T> action)
    {
      try
      {
        return action();
      }
      catch (Exception e) when(e.IsZipException())
      {
        throw new IOException(e.Message, e);
      }
    }

    private readonly ZipFileHandleCollection m_zip;
    private Task<IEnumerable<string>> m_mergesTask;
    private Task<XDocument> m_tocTask;
    private Task<XDocument> m_indexTask;
    private XDocument m_index;
    private bool m_isDisposed;
  }
}
