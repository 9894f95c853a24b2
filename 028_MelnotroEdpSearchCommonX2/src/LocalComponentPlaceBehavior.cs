/*
 * Before a component from a file-based library is placed, checks whether its library is registered
 * with the integrated library data reader and, if not, offers to install it. Libraries the user
 * declined are remembered by GUID, case-insensitively, for the life of this instance, so the
 * question is not asked again. Accepting registers the library file path with the reader.
 */
namespace Melnotro.Edp.Search.Common.X2
{
    using Melnotro.Edp.Search.Common.Interfaces;
    using IntegratedLibrary;
    using RT_ClientServerInterface;
    using RT_IntegratedLibrary;
    using System.Collections.Generic;

    public class LocalComponentPlaceBehavior : IPlaceBehavior<LocalLibraryPlacementInfo>
    {
        private readonly HashSet<string> knownNotInstalledLibraries;

        private readonly IDialogService dialogService; 

        public LocalComponentPlaceBehavior(IDialogService dialogService)
        {
            this.dialogService = dialogService;
            knownNotInstalledLibraries = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
        }

        public void PlaceComponent(string libraryGuid)
        {
            ILibraryMetadata libraryMetadata;
            // Metadata comes back only for a library that is unregistered and whose kind is not
            // INTEGRATEDLIBRARY_LIBRARY; in every other case no prompt is shown.
            if (LibraryNeedsInstall(libraryGuid, out libraryMetadata))
            {
                ConfirmInstallLibrary(libraryMetadata);
            }
        }

        private void ConfirmInstallLibrary(ILibraryMetadata libraryMetadata)
        {
            if (!knownNotInstalledLibraries.Contains(libraryMetadata.GUID()))
            {
                string messageText = $"The library '{ libraryMetadata.Name() }' is not available.\r\nDo you want to install it now?";
                var result = dialogService.ConfirmYesNoEx(messageText);
                // A result other than yes, yes-to-all or no, such as cancel, neither installs nor
                // remembers the library, so the prompt appears again on the next placement.
                if (result == TDialogResult.RESULT_NO)
                {
                    knownNotInstalledLibraries.Add(libraryMetadata.GUID());
                }
                else if (result == TDialogResult.RESULT_YES || result == TDialogResult.RESULT_YESALL)
                {
                    LibarayDataReader.RegisterLibrary(libraryMetadata.FilePath());
                }
            }
        }

        private ILibraryDataReader LibarayDataReader => GlobalVars.IntegratedLibraryServer?.GetDataReader();

        private bool LibraryNeedsInstall(string libraryGuid, out ILibraryMetadata libraryMetadata)
        {
            libraryMetadata = null;
            var libarayDataReader = LibarayDataReader;
            if (libarayDataReader == null)
            {
                // Without a library server nothing can be checked or installed, so the library is
                // treated as not needing an install.
                return false;
            }

            var count = libarayDataReader.Count();
            for (int i = 0; i < count; i++)
            {
                var metadata = libarayDataReader.Get(i);
                if (string.Equals(metadata.GUID(), libraryGuid, System.StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            // Reached only when no registered library matches the GUID; the kind of its metadata
            // decides whether an install prompt makes sense.
            var metadataByGuid = libarayDataReader.GetMetadataByGUID(libraryGuid);
            if (metadataByGuid.Kind() != TLibraryType.INTEGRATEDLIBRARY_LIBRARY)
            {
                libraryMetadata = metadataByGuid;
                return true;
            }

            return false;
        }
    }
}
