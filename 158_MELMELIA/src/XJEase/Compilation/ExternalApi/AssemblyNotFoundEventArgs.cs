using System;

namespace MELMELIA.XJEase.Compilation.ExternalApi;

/// <summary>
/// Holds information about a single "assembly not found" event.
/// </summary>
internal class AssemblyNotFoundEventArgs : MarshalByRefObject
{
    public string AssemblyFilename { get; }

    /// <summary>
    /// Null until a handler sets it; by-reference marshaling lets the raising app domain see that
    /// value.
    /// </summary>
    public string? Path { get; set; }

    public AssemblyNotFoundEventArgs(string assemblyFilename)
    {
        AssemblyFilename = assemblyFilename;
    }
}
