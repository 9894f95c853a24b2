/*
 * Tracks, per balloon id, how many times each tip has been shown and whether it was shown this
 * session, and persists those states to a global settings file. The constructor loads the stored
 * states. CanDisplay and BalloonWasShown read and update the in-memory list, and every recorded
 * showing marks it dirty. Dispose writes the list back only if something changed, sorted by id
 * ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.DI;
using MELMELIA.Settings;

namespace MELMELIA.Controls.Balloons
{
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.Application)]
    [SettingsFolderId(FolderId.Global)]
    public class BalloonTipManager : IBalloonTipManager, IDisposable
    {
        public static SettingsFileId<BalloonTipSettings> File { get; } = new SettingsFileId<BalloonTipSettings>("BalloonTips");

        private readonly ISettingsStoreFolder m_settingsFolder;
        private bool m_dirty;

        private readonly List<BalloonTipState> m_settings = new List<BalloonTipState>();

        public BalloonTipManager(ISettingsStoreFolder settingsFolder)
        {
            m_settingsFolder = settingsFolder;
            Load();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Save();
            }
        }

        public bool CanDisplay(BalloonTipDefinition balloon)
        {
            var state = GetSetting(balloon);

            if (state == null)
            {
                // Never shown
                return true;
            }

            // With NumTimesToShow at 3, a stored count of 2 allows one more showing unless
            // ShownThisSession is set; a count of 3 blocks it.
            return state.Count < balloon.NumTimesToShow && !state.ShownThisSession;
        }

        public void BalloonWasShown(BalloonTipDefinition balloon)
        {
            // An id with no stored state gets a new one added to the list before it is marked and
            // counted.
            var state = GetSetting(balloon) ?? CreateNewSetting(balloon);
            state.ShownThisSession = true;
            ++state.Count;
            m_dirty = true;
        }

        private BalloonTipState GetSetting(BalloonTipDefinition balloon)
        {
            // Ids are compared with ordinal, case-sensitive equality even though Save sorts them
            // ignoring case; if ids repeat, the first match is used.
            return m_settings.Find(x => x.Id == balloon.Id);
        }

        private BalloonTipState CreateNewSetting(BalloonTipDefinition balloon)
        {
            var state = new BalloonTipState(balloon);
            m_settings.Add(state);
            return state;
        }

        private void Load()
        {
            var file = m_settingsFolder.OpenFile(File);
            m_settings.Clear();
            // Replaces any in-memory states with the file's contents; the dirty flag is cleared
            // because nothing is unsaved yet.
            m_settings.AddRange(file.LoadSettings().Settings);
            m_dirty = false;
        }

        private void Save()
        {
            // Nothing is written when no tip has been shown since loading.
            if (!m_dirty)
            {
                return;
            }

            var data = new BalloonTipSettings
            {
                Settings = new SerializableList<BalloonTipState>(m_settings.OrderBy(x => x.Id, StringComparer.OrdinalIgnoreCase)),
            };

            var file = m_settingsFolder.OpenFile(File);
            file.Save(data);
            m_dirty = false;
        }
    }
}
