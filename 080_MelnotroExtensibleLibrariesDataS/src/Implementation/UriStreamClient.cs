/*
 * Read-only client that resolves the library service over a stream opened from a resource URI. The
 * service is created lazily on first access to Service or on Activate, and disposed by Deactivate.
 * After Deactivate, the next access opens the resource again.
 */
using System;

using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.IO;

using Melnotro.ExtensibleLibraries.Service;



namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{
    internal class UriStreamClient : IServiceClient, ISourceDefinition
    {
        private IExtensibleLibraryService service;

        public UriStreamClient(IDIContainer dicontainer, String name, Uri uri)
        {
            DIContainer = dicontainer;
            Name = name;
            Uri = uri;
        }



        private IDIContainer DIContainer { get; }
        public String Name { get; }
        public Uri Uri { get; }
        /// <summary>
        /// Always read-only, whatever the URI points to.
        /// </summary>
        public bool IsReadOnly => true;

        public bool IsActive => service != null;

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


            // A new stream is opened on each activation and handed to the
            // ExtensibleLibraryServiceFromStream registration as the stream constructor parameter.
            service = DIContainer.Resolve<IExtensibleLibraryService>("ExtensibleLibraryServiceFromStream", new CtorParameterOverride("stream", ResourceUriHelper.GetResourceStream(Uri)));
        }

        public void Deactivate()
        {
            if (!IsActive) return;


            IExtensibleLibraryService result = service;
            // Clearing the field before Dispose keeps IsActive false even if Dispose throws.
            service = null;
            (result as IDisposable)?.Dispose();
        }
    }
}
