namespace Melnotro.ExtensibleLibraries
{
    /// <summary>
    /// Interface for the service client factory.
    /// </summary>
    public interface IServiceClientFactory
    {
        /// <summary>
        /// Creates a client using a specific source definition.
        /// </summary>
        /// <param name="sourceDefinition">
        /// Source definition to create the client with.
        /// </param>
        IServiceClient CreateClient(ISourceDefinition sourceDefinition);
    }
}
