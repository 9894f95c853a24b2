/*
 * Chooses a service client for a source definition: a file URI gets a LocalFileClient that is
 * given the definition's read-only flag, and any other URI gets a UriStreamClient. Both clients
 * receive the container that was passed to the constructor.
 */
using System;

using Melnotro.ExtensibleLibraries.DataSource.Implementation;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.ExtensibleLibraries.DataSource
{
  public class DefaultServiceClientFactory : IServiceClientFactory
  {
    public DefaultServiceClientFactory(IDIContainer dicontainer)
    {
      DIContainer = dicontainer;
    }

    private IDIContainer DIContainer { get; }

    /// <summary>
    /// Virtual, so a subclass can route some definitions elsewhere. The only check is Uri.IsFile,
    /// so a file URI never reaches the stream client.
    /// </summary>
    public virtual IServiceClient CreateClient(ISourceDefinition sourceDefinition)
    {
      if (sourceDefinition.Uri.IsFile)
        return CreateLocalFileClient(sourceDefinition.Name, sourceDefinition.Uri, sourceDefinition.IsReadOnly);

      // IsReadOnly is not passed on this path.
      return CreateUriStreamClient(sourceDefinition.Name, sourceDefinition.Uri);
    }
    
    private IServiceClient CreateLocalFileClient(String sourceName, Uri uri, bool isReadOnly)
    {
      var fileClient = new LocalFileClient(DIContainer, sourceName, uri, isReadOnly);

      return fileClient;
    }

    private IServiceClient CreateUriStreamClient(String sourceName, Uri uri)
    {
      var uriClient = new UriStreamClient(DIContainer, sourceName, uri);

      return uriClient;
    }
  }
}
