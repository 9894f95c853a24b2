/*
 * Hands launch URLs and web links to the operating system. Launch URLs are checked as local paths
 * relative to the configured base directory, http and https URLs are passed on as they are, and
 * other schemes are ignored.
 */
using System;
using System.Diagnostics;
using System.IO;
using MELMELIA.IO;

namespace MELMELIA.BelriTix.Business
{
  [Lifetime(Lifetime.InstancePerDependency)]
  internal class LaunchSchemeHandler : ILaunchSchemeHandler
  {
    /// <summary>
    /// Only files with these extensions, or existing directories, may be started from a launch URL.
    /// </summary>
    private static readonly string[] m_validExtensions = {".zip", ".pdf"};

    public LaunchSchemeHandler(Config config)
    {
      m_baseDir = config.BaseDir;
    }

    public void Launch(Uri url)
    {
      switch (url.Scheme)
      {
        case "launch":
          LaunchItem(url);
          break;
        case "http":
        case "https":
          LaunchBrowser(url);
          break;
      }
    }

    private void LaunchItem(Uri url)
    {
      var filename = url.LocalPath;
      if (IsValidLaunchItem(filename, out var fullPath))
      {
        Process.Start(fullPath);
      }
    }

    /// <summary>
    /// The path is checked both before and after resolving against the base directory; a file must
    /// exist and carry an allowed extension, while any existing directory is accepted.
    /// </summary>
    private bool IsValidLaunchItem(string filename, out string fullPath)
    {
      if (!PathUtils.IsPathValid(filename))
      {
        fullPath = null;
        return false;
      }
      fullPath = PathUtils.MakeAbsolute(filename, m_baseDir);

      if (!PathUtils.IsPathValid(fullPath))
      {
        return false;
      }

      if (PathUtils.HasAnyExtension(fullPath, m_validExtensions) && File.Exists(fullPath))
      {
        return true;
      }

      if (Directory.Exists(fullPath))
      {
        return true;
      }

      return false;
    }

    private void LaunchBrowser(Uri url)
    {
      if (url.Scheme == "http" || url.Scheme == "https")
      {
        Process.Start(url.ToString());
      }
    }

    private readonly string m_baseDir;
  }
}
