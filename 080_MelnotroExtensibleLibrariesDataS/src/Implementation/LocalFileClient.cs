/*
 * Lazy holder for an extensible library service backed by a local file. The service is resolved
 * from the DI container on first access to Service or on Activate, and released by Deactivate.
 * After Deactivate, the next access resolves a fresh service.
 */
using System;

using Melnotro.Infrastructure.Composition;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class LocalFileClient : IServiceClient, ISourceDefinition
    {
        private IExtensibleLibraryService service;

        public LocalFileClient(IDIContainer dicontainer, String name, Uri uri, Boolean isReadOnly)
        {
            DIContainer = dicontainer;
            Name = name;
            Uri = uri;
            IsReadOnly = isReadOnly;
        }



        private IDIContainer DIContainer { get; }
        public String Name { get; }
        public Uri Uri { get; }
        public Boolean IsReadOnly { get; }

        public Boolean IsActive => service != null;

        public IExtensibleLibraryService Service
        {
            get
            {
                if (service == null)
                {
                    Activate();
                }

                return service;
            }
        }

        public void Activate()
        {
            if (IsActive) return;


            // Uri.LocalPath turns the URI into a file system path, which is passed with the
            // read-only flag as named constructor overrides for the
            // ExtensibleLibraryServiceFromFile registration.
            service = DIContainer.Resolve<IExtensibleLibraryService>("ExtensibleLibraryServiceFromFile", new CtorParameterOverride("storageFilePath", Uri.LocalPath), new CtorParameterOverride("isReadOnly", IsReadOnly));
        }

        public void Deactivate()
        {
            if (!IsActive) return;


            // The field is cleared before Dispose, so IsActive reads false and the next access
            // resolves anew even if Dispose throws.
            IExtensibleLibraryService result = service;
            service = null;
            (result as IDisposable)?.Dispose();
        }
    }
}
