/*
 * Stores the viewer's project-level settings as a list of per-board entries and turns them into an
 * XML element with XmlSerializer. Assign copies another instance's entries into this one, and
 * CanUpdateSettings does nothing.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Controls;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    public class LayoutViewerProjectSetting : IProjectSetting, IHasKey
    {
        public string Key { get { return "LayoutViewerProjectSetting"; } }

        void IProjectSetting.CanUpdateSettings(bool canUpdate)
        {
        }

        XElement IProjectSetting.SerialiseSettings()
        {
            var serializer = new XmlSerializer(GetType());
            var doc = new XDocument();

            // The writer must be disposed before the document is read, so that all of its output
            // is flushed into doc and doc.Root exists.
            using (XmlWriter writer = doc.CreateWriter())
            {
                serializer.Serialize(writer, this);
            }

            // Removes the root's attributes, such as namespace declarations the serializer writes,
            // so the returned element carries only its child content.
            doc.Root.RemoveAttributes();

            return doc.Root;
        }

        public void Assign(LayoutViewerProjectSetting other)
        {
            // The list is cleared first, so passing null leaves this instance with no per-board
            // entries.
            PerBoardSettings.Clear();
            if (other != null)
            {
                PerBoardSettings.AddRange(other.PerBoardSettings);
            }
        }

        /// <summary>
        /// In the XML, each list entry is written as a "PerBoard" element inside the array element.
        /// </summary>
        [XmlArray]
        [XmlArrayItem("PerBoard")]
        public readonly List<PerBoardSettings> PerBoardSettings = new List<PerBoardSettings>();
    }
}
