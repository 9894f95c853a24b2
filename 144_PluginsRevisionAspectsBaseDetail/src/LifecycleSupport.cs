using System.Collections.Generic;
using VaultExplorer.Common.Wpf.Services;

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Helpers
{
    public static partial class Helper
    {
        /// <summary>The levels of the revision naming scheme, base level first.</summary>
        public static IEnumerable<IULB_RevisionNameLevel> GetRevisionNameLevels(IULB_RevisionNamingScheme revisionScheme)
        {
            for (int i = 0, count = revisionScheme?.GetLevelCount() ?? 0; i < count; i++)
            {
                var level = revisionScheme.GetLevel(i);
                if (level != null)
                {
                    yield return level;
                }
            }
        }
    }
}

namespace Plugins.RevisionAspects.BaseDetails.Wpf.ItemLifeCycle.Views
{
    /// <summary>The life cycle aspect's dialogs.</summary>
    public static class Dialogs
    {
        /// <summary>Asks No/Yes with a note of at most maxNoteLength characters; true for Yes.</summary>
        public static bool CallConfirmNoYesWithNoteEx(string message, string notePrompt, out string note, int maxNoteLength)
        {
            return new UserInteractionService().ConfirmNoYesWithNote(message, notePrompt, out note, maxNoteLength);
        }
    }
}

namespace VaultExplorer.Common.Entities.SDK.Notifications
{
    /// <summary>
    /// Asks the host's listeners whether the state transition of the revision may go ahead (and for
    /// the note it is made with); valid unless a listener refuses it.
    /// </summary>
    public class ValidateStateTransitionNotification : RT_ClientServerInterface.INotification
    {
        private bool valid = true;
        private string note = string.Empty;

        public IULB_ItemRevision Revision { get; set; }

        /// <summary>The transition as "Name=Value|..." pairs (captions, colours, GUIDs of both states).</summary>
        public string Parameters { get; set; }

        public IEDMS_Vault Vault { get; set; }

        public bool GetValid() => valid;

        public void SetValid(bool value) => valid = value;

        public string GetNote() => note;

        public void SetNote(string value) => note = value ?? string.Empty;
    }

    /// <summary>Tells the explorer to reload the (virtual) folders named, e.g. after a task changed.</summary>
    public class AddFolderListToForceRefreshNotification : VaultExplorer.Aspect.Interfaces.IVaultExplorerNotification
    {
        public AddFolderListToForceRefreshNotification(string[] folders)
        {
            Folders = folders ?? new string[0];
        }

        public string[] Folders { get; }
    }
}
