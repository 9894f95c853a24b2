namespace Melnotro.ExtensibleLibraries
{
    /// <summary>
    /// Read access to a library of entities and their type metadata.
    /// </summary>
    public interface IEntityLibrary : ITypeMetadataProvider, IEntityProvider
    {
    }
}
