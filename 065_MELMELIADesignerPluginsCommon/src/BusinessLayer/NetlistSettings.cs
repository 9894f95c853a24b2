/*
 * Stores whether a netlist is supplied by hand and where it is, as an XML file in a subfolder of
 * the designer project directory. The serializer skips the private project directory, so Load
 * restores it after deserializing. The second constructor turns a full netlist path into one
 * relative to that directory, and ProvidedNetlistFullPath turns it back.
 */
using System.IO;
using System.Xml.Serialization;
using MELMELIA.IO;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer
{
    /// <summary>
    /// Saved as XML in a "MELMELIA" folder under the designer project directory; NetlistPath is
    /// stored relative to that directory.
    /// </summary>
    public class NetlistSettings
    {
        public bool ProvidedNetlistChecked;
        public string NetlistPath;
        private string m_projectDirectory; // Where the settings file resides

        public string ProvidedNetlistFullPath
        {
            get
            {
                if (NetlistPath == null) return null;
                // Path.Combine returns NetlistPath unchanged when it is rooted. Otherwise, for
                // example, project C:\Proj and NetlistPath out\a.net give C:\Proj\out\a.net.
                return Path.Combine(m_projectDirectory, NetlistPath);
            }
        }

        public static NetlistSettings Load(string designerProjectDirectory)
        {
            var fullPath = GetXmlFullPath(designerProjectDirectory);

            // A missing file yields null rather than default settings, so callers must handle
            // null.
            if (!File.Exists(fullPath))
                return null;

            var xmlSerialiser = new XmlSerializer(typeof (NetlistSettings));
            using (var sr = new StreamReader(fullPath))
            {
                var data = (NetlistSettings)xmlSerialiser.Deserialize(sr);
                data.m_projectDirectory = designerProjectDirectory;
                return data;
            }
        }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances.
        /// </summary>
        public NetlistSettings()
        {
        }

        public NetlistSettings(bool manuallyProvideNetlist, string netlistFullPath, string projectDirectory)
        {
            ProvidedNetlistChecked = manuallyProvideNetlist;
            NetlistPath = PathUtils.MakeRelativeToDirectory(projectDirectory, netlistFullPath);
            m_projectDirectory = projectDirectory;
        }

        /// <summary>
        /// The "MELMELIA" folder must already exist, because StreamWriter does not create folders.
        /// </summary>
        public void Save()
        {
            var xmlSerialiser = new XmlSerializer(typeof(NetlistSettings));
            // StreamWriter replaces any existing settings file at this path.
            using (var sw = new StreamWriter(GetXmlFullPath(m_projectDirectory)))
                xmlSerialiser.Serialize(sw, this);
        }

        public bool ProjectDirectoriesMatch(string otherProjectDirectory)
        {
            return PathUtils.PathsEqual(m_projectDirectory, otherProjectDirectory);
        }

        private static string GetXmlFullPath(string designerProjectDirectory)
        {
            return Path.Combine(designerProjectDirectory, "MELMELIA", "NetlistSettings.xml");
        }
    }
}
