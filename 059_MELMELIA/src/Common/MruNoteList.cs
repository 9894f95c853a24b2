/*
 * Keeps a newest-first list of note entries, five at most by default, that ignores blank entries
 * and shortens long entries for display by cutting them and adding an ellipsis.
 */
using MELMELIA.Settings;


namespace MELMELIA.Common
{
    public class MruNoteList : MruList
    {
        const int DefaultMaxEntries = 5;

        /// <summary>
        /// This list has no settings file, so Add, Remove and Clear change it in memory only.
        /// </summary>
        public MruNoteList() :
            base(DefaultMaxEntries)
        {
        }

        public MruNoteList(ISettingsStoreFolder settingsFolder, SettingsFileId settingsFileId, int maxEntries) :
            base(settingsFolder, settingsFileId, maxEntries)
        {
        }

        /// <summary>
        /// Null, empty or whitespace-only entries stop here without reaching the base Add, so
        /// neither the list nor its Changed event is touched.
        /// </summary>
        public override void Add(string entryName)
        {
            if (!string.IsNullOrWhiteSpace(entryName))
            {
                base.Add(entryName);
            }
        }

        public override string ShortenEntryName(string noteEntry, int maxLength)
        {
            if (noteEntry.Length <= maxLength)
            {
                return noteEntry;
            }

            // With a maxLength of 3 or less there is no room for "...", so the text is cut hard:
            // "abcdef" with 3 gives "abc".
            if (maxLength <= 3)
            {
                return noteEntry.Substring(0, maxLength);
            }

            // Three characters are left for the ellipsis, so "abcdefgh" with a maxLength of 6
            // gives "abc...".
            return noteEntry.Substring(0, maxLength - 3) + "...";
        }
    }
}
