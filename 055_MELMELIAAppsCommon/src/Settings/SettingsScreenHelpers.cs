/*
 * Holds the settings classes used by screens. PinMapScreenSettings is in-memory per-screen state,
 * restored to defaults by ResetSettings. ProjectSettings loads an XML file beside the project when
 * constructed and writes its own sections back to it. On writing, it appends any sections from the
 * loaded document it has no entry for, so they survive a save. SettingsFile lists the identifiers
 * of shared settings files, and XJEaseSettings normalises line endings in custom globals.
 */
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.Service.Interface.Users;
using MELMELIA.Settings;

namespace MELMELIA.AppsCommon.Settings
{
    [Lifetime(Lifetime.Scoped, LifetimeScope.Screen)]
    public class PinMapScreenSettings
    {
        public PinMapScreenSettings()
        {
            ResetSettings();
        }

        public int CurrentTabIndex { get; set; }
        public int PinMapTabCurrentlySelectedPin { get; set; }
        public List<int> PinMapTabFixedPinsForAutoDetect { get; set; }

        public int TrstTabCurrentSequence { get; set; }
        public int TrstTabCurrentPinRow { get; set; }
        public int TrstTabCurrentPinColumn { get; set; }
        public Controls.ListViewSortOrder TrstSortOrder { get; set; }

        /// <summary>
        /// The constructor also calls this: tab 0, -1 for each selection or position index, an
        /// empty fixed-pin list and the list view's default sort order.
        /// </summary>
        public void ResetSettings()
        {
            CurrentTabIndex = 0;
            PinMapTabCurrentlySelectedPin = -1;
            PinMapTabFixedPinsForAutoDetect = new List<int>();
            TrstSortOrder = Controls.Lists.MELMELIAListView.DefaultSortOrder;
            TrstTabCurrentSequence = -1;
            TrstTabCurrentPinRow = -1;
            TrstTabCurrentPinColumn = -1;
        }
    }

    [Lifetime(Lifetime.Scoped, LifetimeScope.Screen)]
    public class ProjectSettings : NonPersistentProjectSettings
    {
        private readonly string m_filename;

        public ProjectSettings(string settingsPath)
        {
            m_filename = settingsPath;

            LoadSettings();
        }

        
        /// <summary>
        /// Swaps the project extension for .settings in the same folder, e.g. "proj/board.prj"
        /// gives "proj/board.settings"; a null directory becomes "", leaving just the file name.
        /// </summary>
        public static string GetSettingsFileName(string projectPath)
        {
            string directoryName = Path.GetDirectoryName(projectPath) ?? string.Empty;
            string filenameWithoutExtension = Path.GetFileNameWithoutExtension(projectPath);

            return Path.Combine(directoryName, filenameWithoutExtension + ".settings");
        }

        public override void WriteSettings()
        {
            // This overload runs the base write and then saves to the file given at construction;
            // the other overload writes only to the path passed in.
            base.WriteSettings();

            Write(m_filename);
        }

        public override void WriteSettings(string settingsPath)
        {
            Write(settingsPath);
        }

        private void Write(string filename)
        {
            var xmlSettings =
                new XmlWriterSettings
                    {
                        Indent = true,
                        NewLineHandling = NewLineHandling.Entitize
                    };

            // XML, IO and argument errors are swallowed, so a failed save raises nothing to the
            // caller.
            try
            {
                IoHelpers.WrapIoExceptions(() => WriteXml(filename, xmlSettings));
            }
            catch (Exception ex) when (IsSettingsIoException(ex))
            {
                // Ignore IO exceptions
            }
        }

        private void WriteXml(string filename, XmlWriterSettings settings)
        {
            // This changes the settings object passed in, as well as using it.
            settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
            using var writer = XmlWriter.Create(filename, settings);

            writer.WriteStartElement("Settings");

            // Declares the xsd and xsi prefixes once on the root element.
            writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");

            var writeSections = GetSectionsToWrite();
            foreach (var section in writeSections)
            {
                section.WriteTo(writer);
            }

            writer.WriteEndElement();
        }

        private IEnumerable<XElement> GetSectionsToWrite()
        {
            // Lazy sequence, enumerated only while the writer runs.
            IEnumerable<XElement> writeSections = m_settings.Select(x => x.Value);

            if (m_document != null)
            {
                // Write the settings sections it doesn't know about - external tools or verification sections
                var documentSections = m_document.Elements("Settings").Elements().Where(e => !m_settings.ContainsKey(e.Name.LocalName));
                writeSections = writeSections.Concat(documentSections);
            }

            return writeSections;
        }

        private void LoadSettings()
        {
            // Cleared first so a failed load leaves no document, and then no unknown sections are
            // preserved on write.
            m_document = null;
            try
            {
                m_document = IoHelpers.WrapIoExceptions(() => XDocument.Load(m_filename));
            }
            catch (Exception ex) when (IsSettingsIoException(ex))
            {
                // Ignore IO exceptions
                return;
            }
        }

        /// <summary>
        /// Exceptions treated as ignorable for loading and saving settings files.
        /// </summary>
        private static bool IsSettingsIoException(Exception e) =>
            e is XmlException or IOException or ArgumentException;
    }

    public static class SettingsFile
    {
        /// <summary>
        /// VersionAgnostic and Version are the two file scopes used here; Mru is the only id
        /// without a settings type.
        /// </summary>
        public static readonly SettingsFileId<XJEaseSettings> Xjease = new("XJEase", SettingsFileScope.VersionAgnostic);
        public static readonly SettingsFileId<ApplicationOptionSettings> Options = new("ApplicationOptions", SettingsFileScope.VersionAgnostic);
        public static readonly SettingsFileId<Categories.SerializableFilters> Filters = new("Filter", SettingsFileScope.VersionAgnostic);
        public static readonly SettingsFileId<LayoutViewerSettings> LayoutViewer = new("LayoutViewer", SettingsFileScope.VersionAgnostic);
        public static readonly SettingsFileId<CommonEditorSettings> EditorCommon = new("EditorCommon", SettingsFileScope.Version);
        public static readonly SettingsFileId Mru = new("Mru", SettingsFileScope.Version);
    }

    [NoMigration]
    public class XJEaseSettings : ICanSerialize
    {
        [Browsable(false)]
        public string? CustomGlobals { get; set; }
        
        public bool IsCustomGlobalsEnabled { get; set; }

        /// <summary>
        /// Strips every CR and then turns each LF into CRLF, e.g. "a\r\nb\nc" becomes
        /// "a\r\nb\r\nc"; null CustomGlobals gives "".
        /// </summary>
        public string GetXJEaseCustomGlobals()
        {
            StringBuilder sb = new(CustomGlobals);
            sb.Replace("\r", "");
            sb.Replace("\n", "\r\n");
            return sb.ToString();
        }
    }
}
