namespace Melnotro.Sch.Base
{
  /// <summary>
  /// Projects special file paths
  /// </summary>
  public static class ProjectsSpecialFilePaths
  {
    /// <summary>
    /// Undefined
    /// </summary>
    public const string Undefined = "<undefined>";
  }
}
