/*
 * Holds per-dialog suppression settings keyed by type name. The settings are loaded from one
 * settings file when the manager is constructed. Get returns the existing entry for a dialog type
 * or creates and registers an empty one. Save writes every entry back to the file. Clear resets
 * the settings in memory only.
 */
using System.Collections.Generic;
using Autofac.Core;
using MELMELIA.Common.Settings;

namespace MELMELIA.Controls.Dialogs
{
    [Lifetime( Lifetime.SingleInstance, LifetimeScope.Application )]
    public class SuppressibleDialogManager : ISuppressibleDialogManager
    {
        private ISettingsFile<SuppressibleDialogSetting[]> m_settingsFile;
        /// <summary>
        /// The keys are the strings produced by Type.ToString, which must match each entry's
        /// DialogType for loaded entries to be found.
        /// </summary>
        public Dictionary<string, SuppressibleDialogSetting> m_suppressibleDialogSettings = new Dictionary<string, SuppressibleDialogSetting>();

        public SuppressibleDialogManager( ISettingsStoreFolder folder, string filename )
        {
            m_settingsFile = folder.GetFile<SuppressibleDialogSetting[]>( filename );
            Load();
        }

        public SuppressibleDialogSetting Get( System.Type dialog )
        {
            SuppressibleDialogSetting setting;
            string dialogName = dialog.ToString();

            // A type's full name, such as "MELMELIA.Controls.Dialogs.EulaDialog", is used as the
            // lookup key.
            if( m_suppressibleDialogSettings.ContainsKey( dialogName ) )
            {
                setting = m_suppressibleDialogSettings[dialogName];
            }
            else
            {
                setting = new SuppressibleDialogSetting( dialogName );
                // The new entry is registered now, so a later Save writes it even if it is never
                // changed.
                m_suppressibleDialogSettings.Add( dialogName, setting );
            }

            return setting;
        }

        private void Load()
        {
            SuppressibleDialogSetting[] loaded = m_settingsFile.Load();
            // Dictionary.Add throws ArgumentException if the file holds two entries with the same
            // DialogType.
            m_suppressibleDialogSettings.Clear();

            if( loaded != null )
            {
                foreach( var entry in loaded )
                {
                    m_suppressibleDialogSettings.Add( entry.DialogType, entry );
                }
            }
        }

        public void Save()
        {
            SuppressibleDialogSetting[] saved = new SuppressibleDialogSetting[m_suppressibleDialogSettings.Count];
            int count = 0;

            // Values are copied in the dictionary's enumeration order, filling the array exactly
            // because its length equals Count.
            foreach( var entry in m_suppressibleDialogSettings.Values )
            {
                saved[count++] = entry;
            }

            m_settingsFile.Save( saved );
        }

        public void Clear()
        {
            // Nothing is written to the file here; the cleared state persists only once Save runs.
            m_suppressibleDialogSettings = new Dictionary<string, SuppressibleDialogSetting>();
        }
    }
}
