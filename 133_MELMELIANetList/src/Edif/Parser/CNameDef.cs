using MELMELIA.Common;

namespace MELMELIA.NetList.Edif.Parser
{
  /// <summary>
  ///   The edif name for an instance or net with an optional ToolName which
  ///   overrides what's in the edif file.
  /// </summary>
  class CNameDef
  {
    public CNameDef( string edifName )
      : this( edifName, edifName )
    {
    }

    public CNameDef( string edifName, string displayName )
    {
      EdifName = edifName;
      DisplayName = displayName;
    }

    /// <summary>
    ///   The name as it appears in the Edif file.
    /// </summary>
    public string EdifName { get; }

    /// <summary>
    ///   The name which may be overridden with the ToolName attribute.
    /// </summary>
    public string DisplayName { get; private set; }

    /// <summary>
    /// Only DisplayName changes; EdifName stays fixed so later lookups by the file's name still
    /// work.
    /// </summary>
    public void AddPrefix( string prefix )
    {
      DisplayName = DisplayName.Prefix( prefix );
    }

    public override string ToString()
    {
      // Prints "X (Y)" only when a ToolName override differs, e.g. display "R1" of edif "r_1"
      // gives "R1 (r_1)".
      return EdifName == DisplayName ? EdifName : DisplayName + " (" + EdifName + ")";
    }
  }
}
