/*
 * Fixes the credential handling of CredentialsServiceBase to byte-array values, so the storage and
 * serialization services must both work with byte arrays.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces;
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;

namespace Melnotro.Vcs.Git.Services
{
    public class CredentialsService : CredentialsServiceBase<byte[]>, ICredentialsService
    {
        public CredentialsService(
            IStorageService<byte[]> storageService,
            ISerializationService<byte[]> serializationService,
            IUIFactory uiFactory)
            : base(storageService, serializationService, uiFactory)
        {
        }
    }
}
