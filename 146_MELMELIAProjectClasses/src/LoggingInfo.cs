/*
 * Stores a project's log file settings. The file name format is held as a name part and an
 * extension, and setting either part rebuilds FileNameFormat once the other is non-null.
 * LoadOldLogFileInfo turns the older boolean include flags into format strings and then splits
 * FileNameFormat into its two parts, so it needs those flags set before it runs.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MELMELIA.Collections;

namespace MELMELIA.ProjectClasses
{
    [XmlType("LoggingInfo")]
    public class LoggingInfo
    {
        private const string DefaultExtension = "txt";
        private const string DefaultFormat = "%{Project}_%Y-%m-%d %H:%M:%S";

        private string m_fileNameFormatWithoutExtension;
        private string m_fileExtension;

        public bool EnableLogging { get; set; }

        public bool EnableFormattedLogging { get; set; }

        public string Directory { get; set; }

        public string? FileNameFormat { get; set; }
        public string? FileNameFormatWithoutExtension
        {
            get => m_fileNameFormatWithoutExtension;
            set
            {
                m_fileNameFormatWithoutExtension = value;
                // The combined name is only rebuilt when the extension is known; the constructor
                // sets both backing fields directly, so a new instance has FileNameFormat null
                // until one of these setters runs.
                if(m_fileExtension != null)
                {
                    FileNameFormat = LogFiles.CombineFileNameWithExtension(value, m_fileExtension);
                }
            }
        }
        public string? FileExtension
        {
            get => m_fileExtension;
            set
            {
                m_fileExtension = value;
                if (m_fileNameFormatWithoutExtension != null)
                {
                    FileNameFormat = LogFiles.CombineFileNameWithExtension(m_fileNameFormatWithoutExtension, value);
                }
            }
        }

        [XmlElement("HeaderFormat")]
        public CDataElement? HeaderFormat { get; set; }

        public bool RelativePath { get; set; }

        //OLD
        public bool FileNameIncludeUser { get; set; }

        public bool FileNameIncludeSerial { get; set; }

        public bool FileNameIncludeDateTime { get; set; }

        public bool HeaderIncludeTime { get; set; }

        public bool HeaderIncludeDate { get; set; }

        public bool HeaderIncludeSerial { get; set; }

        public bool HeaderIncludeUser { get; set; }

        /// <summary>
        /// If no file name format exists, builds one from the project token plus the user, serial,
        /// and long date with time tokens whose flags are set, joined with "-" and given the txt
        /// extension; with only FileNameIncludeUser set that is the project token, "-", the user
        /// token and ".txt".
        /// </summary>
        public void LoadOldLogFileInfo()
        {
            var project = FormatFieldTypeExtensions.GetFormattedName(FormatFieldType.Project);
            var user = FormatFieldTypeExtensions.GetFormattedName(FormatFieldType.User);
            var serial = FormatFieldTypeExtensions.GetFormattedName(FormatFieldType.Serial);
            var longDate = FormatFieldTypeExtensions.GetFormattedName(FormatFieldType.LongDate);
            var shortDate = FormatFieldTypeExtensions.GetFormattedName(FormatFieldType.ShortDate);
            var time = FormatFieldTypeExtensions.GetFormattedName(FormatFieldType.Time);

            if (FileNameFormat == null)
            {
                var list = new List<string> {project};
                if (FileNameIncludeUser)
                {
                    list.Add(user);
                }
                if (FileNameIncludeSerial)
                {
                    list.Add(serial);
                }
                if (FileNameIncludeDateTime)
                {
                    list.Add(longDate);
                    list.Add(time);
                }

                FileNameFormatWithoutExtension = list.StringJoin("-");
                FileExtension = DefaultExtension;
            }

            // This also re-splits a format just built above; the tuple assigns the name first and
            // then the extension, and each setter rebuilds FileNameFormat, so it ends matching
            // both parts.
            if (!string.IsNullOrEmpty(FileNameFormat))
            {
                (FileNameFormatWithoutExtension, FileExtension) = LogFiles.SplitPathToNameAndExtension(FileNameFormat);
            }

            // Header tokens go in a different order from the file name: date, time, user, then
            // serial.
            if (HeaderFormat == null)
            {
                var list = new List<string>();

                if (HeaderIncludeDate)
                {
                    list.Add(shortDate);
                }
                if (HeaderIncludeTime)
                {
                    list.Add(time);
                }
                if (HeaderIncludeUser)
                {
                    list.Add(user);
                }
                if (HeaderIncludeSerial)
                {
                    list.Add(serial);
                }

                HeaderFormat = list.StringJoin("-");
            }
        }

        public LoggingInfo()
        {
            Directory = string.Empty;
            RelativePath = true;
            m_fileExtension = DefaultExtension;
            m_fileNameFormatWithoutExtension = DefaultFormat;
        }

        /// <summary>
        /// Shallow-copy the LoggingInfo class.
        /// </summary>
        /// <returns>New value with copied properties.</returns>
        public LoggingInfo Clone()
        {
            // MemberwiseClone copies the backing fields together with FileNameFormat, so the
            // copy's name parts and combined format stay consistent.
            return (LoggingInfo) MemberwiseClone();
        }
    }
}
