/*
 * Project setting that holds the categorisation history as a CategorisationRecordCollection under
 * the key CategorisationHistory. It can be rebuilt from stored project settings, copied from
 * another instance, or serialized back to an XElement.
 */
using System.Xml.Linq;
using System.Xml.Serialization;

using MELMELIA.Collections;
using MELMELIA.Serialization;
using MELMELIA.Controls.Settings;

namespace MELMELIA.AppsCommon.Settings
{
    [XmlRoot("CategorisationHistory")]
    public class CategorisationHistorySettings : IProjectSetting, IHasKey
    {
        public const string SettingsKey = "CategorisationHistory";

        public string Key => SettingsKey;

        [XmlElement("Categorisations")]
        public CategorisationRecordCollection Categorisations { get; set; } = new CategorisationRecordCollection();

        public CategorisationHistorySettings()
        {
        }

        /// <summary>
        /// Reads the stored element through DeserializeSetting; when nothing is stored or the data
        /// is bad, null is passed on and the copy constructor leaves an empty collection.
        /// </summary>
        public CategorisationHistorySettings(IProjectSettings settings)
            : this(settings.DeserializeSetting<CategorisationHistorySettings>(SettingsKey))
        {
        }

        public CategorisationHistorySettings(CategorisationHistorySettings other)
        {
            if (other != null)
            {
                // The copy gets its own collection, so adding records to it leaves other
                // unchanged, though the record objects themselves are shared.
                Categorisations = new CategorisationRecordCollection(other.Categorisations);
            }
        }

        public void CanUpdateSettings(bool canUpdate)
        {
        }

        public XElement SerialiseSettings()
        {
            // Serializes the whole object, giving a root element named CategorisationHistory with
            // a Categorisations child.
            return Serialize.ToXElement(this);
        }
    }
}
