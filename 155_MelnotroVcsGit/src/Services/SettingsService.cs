/*
 * Persists the working copy path chosen for each remote address. The address serves as the storage
 * key and "WorkingCopyPath" as the value name in the injected string storage.
 */
using Melnotro.Vcs.Git.Contracts.Interfaces.Services;
using Melnotro.Vcs.Git.Contracts.Models;
using JetBrains.Annotations;

namespace Melnotro.Vcs.Git.Services
{
    internal class SettingsService : ISettingsService
    {
        [NotNull] private readonly IStorageService<string> storageService;

        private const string WorkingCopyPathSection = "WorkingCopyPath";

        public SettingsService([NotNull] IStorageService<string> storageService)
        {
            this.storageService = storageService;
        }

        public string GetWorkingCopyPath(string remoteAddress)
        {
            var keyValue = storageService.Get(remoteAddress, WorkingCopyPathSection);
            // Null when nothing has been saved for this address.
            return keyValue?.Value;
        }

        public void SaveWorkingCopyPath(string remoteAddress, string workingCopyPath)
        {
            // The storage's success flag is ignored, so a failed save goes unnoticed here.
            storageService.Save(new KeyValue<string>
            {
                Key = remoteAddress,
                ValueName = WorkingCopyPathSection,
                Value = workingCopyPath
            });
        }
    }
}
