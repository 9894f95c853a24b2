namespace MELMELIA.AppsCommon
{
  /// <summary>
  /// Library file description. Can be appended for the displayed name, to indicate 
  /// outdated or modified library files in the UI.
  /// </summary>
  /// <param name="LibraryName">The loaded library name</param>
  /// <param name="Outdated">If true, the library file name is outdated or missing</param>
  /// <param name="Modified">If true, the library file has been modified</param>
  public record LibraryFileInfo(string LibraryName, bool Outdated = false, bool Modified = false)
  {
    /// <summary>
    /// Name of the library, possibly with indication subtext such as " [Outdated]".
    /// </summary>
    public string DisplayName
    {
      get
      {
        // Both flags share one bracket, e.g. "Lib [Outdated, Modified]", never two separate
        // suffixes.
        if (Outdated)
        {
          if (Modified)
            return LibraryName + " [Outdated, Modified]";
          else
            return LibraryName + " [Outdated]";
        }
        else
        {
          if (Modified)
            return LibraryName + " [Modified]";
        }

        return LibraryName;
      }
    }

    /// <summary>
    /// Replaces the record's generated ToString, which lists every member, so list controls that
    /// call ToString show the display name.
    /// </summary>
    public override string ToString() => DisplayName;
  }
}
