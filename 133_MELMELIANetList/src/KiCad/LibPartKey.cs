namespace MELMELIA.NetList.KiCad;

/// <summary>Hashable identifier for a library part, made of its library and part name.</summary>
readonly record struct LibPartKey(string Lib, string Part);
