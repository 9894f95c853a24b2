/*
 * Serializable dependency record whose text form shows name and location but omits the path.
 */
using System;

namespace MELMELIA.XJEase.Compilation.ExternalApi;

[Serializable]
internal record Dependency(string Name, string Path, DependencyLocation Location)
{
    public override string ToString()
    {
        return $"{Name} [{Location}]";
    }
}
