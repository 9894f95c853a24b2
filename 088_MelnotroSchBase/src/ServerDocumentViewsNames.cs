namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Names of views used for server documents (like sch graphical editor)
  /// </summary>
  public static class ServerDocumentViewsNames
  {
    /// <summary>
    /// Schematic editor view
    /// </summary>
    public const string SchGraphicalEditor = "SchGraphicalEditor";

    /// <summary>
    /// Interactive properties panel view used for server documents (like sch graphical editor)
    /// </summary>
    public const string SchInteractivePropertiesPanelView = "SCHInteractivePropertiesPanelView";
  }
}
