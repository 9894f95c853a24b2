namespace Melnotro.Sch.Interfaces.Design
{
    /// <summary>How far a schematic's data is loaded and whether it holds unsaved changes.</summary>
    public enum SchematicDataState
    {
        Default,
        Shallow,
        ShallowCopy,
        Parsed,
        Loaded,
        Modified,
        ContainsUnsavedChanges,
        Saved,
        Final,
        eCached,
        eModified,
        eRemoved,
    }
}

namespace Melnotro.Sch.Interfaces.Design
{
    /// <summary>An object of the schematic connectivity model.</summary>
    public interface ICoreObject
    {
        string GetUniqueId();
    }
}
