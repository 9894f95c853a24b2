/*
 * Serializable store of the find and replace string lists. They are kept in private lists and
 * exposed to XML as the MruFind and MruReplace properties. The getters return new copies, so
 * changing a returned list leaves the stored one alone, while the setters and UpdateSettings
 * replace the stored contents.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using MELMELIA.Collections;
using MELMELIA.Serialization;

namespace MELMELIA.AppsCommon.Settings
{
    [XmlRoot("CommonEditorSettings")]
    [Serializable]
    public class CommonEditorSettings : ICanSerialize
    {
        /// <summary>
        /// The XML list of find strings... (Not MRU any more)
        /// </summary>
        [XmlElement("MruFind")]
        public SerializableList<string> MruFind
        {
            // Builds a new list on every get, so edits to the returned list are not kept.
            get { return new SerializableList<string>(m_mruFind); }
            set
            {
                // Clears before adding, so the new value replaces the old one rather than
                // appending; setting [a, b] on a list holding [x] leaves [a, b].
                m_mruFind.Clear();
                m_mruFind.AddRange(value);
            }
        }

        /// <summary>
        /// The XML list of replace strings... (Not MRU any more)
        /// </summary>
        [XmlElement("MruReplace")]
        public SerializableList<string> MruReplace
        {
            get { return new SerializableList<string>(m_mruReplace); }
            set
            {
                m_mruReplace.Clear();
                m_mruReplace.AddRange(value);
            }
        }

        public void UpdateSettings(IEnumerable<string> find, IEnumerable<string> replace)
        {
            // Both lists are emptied before either is refilled, so each ends up holding exactly
            // the given sequence.
            m_mruFind.Clear();
            m_mruReplace.Clear();
            m_mruFind.AddRange(find);
            m_mruReplace.AddRange(replace);
        }

        private readonly List<string> m_mruFind = new List<string>();
        private readonly List<string> m_mruReplace = new List<string>();
    }
}
