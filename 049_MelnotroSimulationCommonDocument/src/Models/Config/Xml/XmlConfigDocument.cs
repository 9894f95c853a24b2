/*
 * A server document whose content is a ProjectConfig, loaded and saved through XmlConfigLoader
 * using the base document's file name.
 */
namespace Melnotro.Simulation.Common.DocumentViews.Models.Config.Xml
{
  public class XmlConfigDocument : DXP.ServerDocument
  {
    public XmlConfigDocument(RT_ClientServerInterface.IServerModule argServerModule, string argKind, string argFileName)
      : base(argServerModule, argKind, argFileName)
    { }

    public ProjectConfig Config { get; set; }

    protected override bool FileLoad() {
      // A missing or unreadable file yields an empty config, so Config is non-null afterwards and
      // the load reports success.
      Config = XmlConfigLoader.Load(GetFileName()) ?? new ProjectConfig();
      return true;
    }
    protected override bool FileSave(string argKind) {
      return XmlConfigLoader.Save(GetFileName(), Config);
    }
  }
}
