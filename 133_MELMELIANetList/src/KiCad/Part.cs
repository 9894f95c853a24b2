using System.Collections.Generic;

namespace MELMELIA.NetList.KiCad;

/// <summary>
/// Definition of a single library part with its pins and BOM data.
/// </summary>
record Part(string Lib, string Name, List<string> Pins, ComponentBomData Bom)
{
    /// <summary>Lookup key (Lib/Part) for this part.</summary>
    public LibPartKey Key => new(Lib, Name);
}
