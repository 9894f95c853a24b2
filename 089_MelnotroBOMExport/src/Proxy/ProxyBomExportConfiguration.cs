/*
 * Exposes only the output file path of a wrapped export configuration through get and set methods;
 * both read and write the wrapped instance directly, so no separate value is kept.
 */
namespace Melnotro.BOM.Export.Proxy
{
  using Melnotro.BOM.Proxy;

  internal sealed class ProxyBomExportConfiguration : IProxyBomExportConfiguration
  {
    private readonly IBomExportConfiguration configuration;

    public ProxyBomExportConfiguration(IBomExportConfiguration configuration)
    {
      this.configuration = configuration;
    }

    public string GetOutputFile()
    {
      return configuration.OutputFile;
    }

    public void SetOutputFile(string value)
    {
      configuration.OutputFile = value;
    }
  }
}
