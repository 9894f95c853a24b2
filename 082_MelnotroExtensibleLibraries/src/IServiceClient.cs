namespace Melnotro.ExtensibleLibraries
{
    using Service;

    /// <summary>
    /// Represents a client that can provide service operations to a service. 
    /// </summary>
    public interface IServiceClient : ISourceDefinition
    {
        /// <summary>
        /// Gets the <see cref="IExtensibleLibraryService"/> of this client.
        /// </summary>
        IExtensibleLibraryService Service { get; }

        /// <summary>
        /// Activates the client for use.
        /// </summary>
        void Activate();

        /// <summary>
        /// Deactivates the client.
        /// </summary>
        void Deactivate();

        /// <summary>
        /// Gets if the client is activated.
        /// </summary>
        bool IsActive { get; }
    }
}
