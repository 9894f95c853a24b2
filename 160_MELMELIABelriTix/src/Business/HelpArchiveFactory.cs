/*
 * Resolves help file names against a base directory and keeps one open archive per absolute path.
 * Open creates it through the injected delegate the first time and returns the same instance
 * afterwards. The cache lives per matching lifetime scope, and disposing the factory disposes
 * every cached archive that implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac.Core;
using MELMELIA.IO;

namespace MELMELIA.BelriTix.Business
{
  [Lifetime(Lifetime.InstancePerMatchingLifetimeScope, LifetimeScope.Help)]
  internal class HelpArchiveFactory : IHelpArchiveFactory
  {
    public HelpArchiveFactory(HelpArchive.Factory factory, Config config)
    {
      m_factory = factory;
      // An empty or missing BaseDir falls back to the process working directory, captured once at
      // construction.
      m_baseDir = string.IsNullOrEmpty(config.BaseDir) ? Environment.CurrentDirectory : config.BaseDir;
    }

    public void Dispose()
    {
      Dispose(true);
    }

    protected virtual void Dispose(bool disposing)
    {
      if (!m_isDisposed && disposing)
      {
        foreach (IDisposable helpArchive in m_openInstances.Values.OfType<IDisposable>())
        {
          helpArchive.Dispose();
        }
      }

      m_isDisposed = true;
    }

    public bool Exists(string filename)
    {
      if (PathUtils.IsPathValid(filename))
      {
        var fullPath = GetFullPath(filename);
        return File.Exists(fullPath);
      }
      return false;
    }

    public IHelpArchive Open(string filename)
    {
      var fullPath = GetFullPath(filename);
      // The lock makes look-up and insert a single step, so two threads opening the same path
      // share one archive; keys are compared with the dictionary's default comparer.
      lock (m_openInstances)
      {
        if (!m_openInstances.TryGetValue(fullPath, out var archive))
        {
          archive = m_factory(fullPath);
          m_openInstances[fullPath] = archive;
        }
        return archive;
      }
    }

    private string GetFullPath(string filename)
    {
      return PathUtils.MakeAbsolute(filename, m_baseDir);
    }

    private readonly HelpArchive.Factory m_factory;
    private readonly Dictionary<string, IHelpArchive> m_openInstances = new Dictionary<string, IHelpArchive>();
    private readonly string m_baseDir;
    private bool m_isDisposed;
  }
}
