namespace MELMELIA.NetList.KiCad;

/// <summary>One row of the KiCad <c>(components …)</c> section: a placed part and its own BOM data.</summary>
record Component(string Reference, string Value, LibPartKey PartRef, ComponentBomData Bom);
