/*
 * Answers a fixed set of folder path queries, each read on call from the injected configuration or
 * system folders service; the object keeps no other state and is created per dependency.
 */
using MELMELIA.Common;

namespace MELMELIA.BelriTix.Business
{
  [Lifetime(Lifetime.InstancePerDependency)]
  internal class BelriTixJavascriptObject
  {
    public BelriTixJavascriptObject(Config config, ISystemFolders systemFolders)
    {
      m_config = config;
      m_systemFolders = systemFolders;
    }

    public string BinDir()
    {
      return m_systemFolders.Bin;
    }

    /// <summary>
    /// This one comes from Config, not ISystemFolders, so it follows the configured base directory.
    /// </summary>
    public string HelpDir()
    {
      return m_config.BaseDir;
    }

    public string InstallDir()
    {
      return m_systemFolders.Installation;
    }

    public string MelmeliaCommonDocs()
    {
      return m_systemFolders.SharedDocs;
    }

    public string MelmeliaLocalAppData()
    {
      return m_systemFolders.MelmeliaAppData;
    }

    private readonly Config m_config;
    private readonly ISystemFolders m_systemFolders;
  }
}
