using System;
using System.IO;
using System.Xml.Serialization;
using Ionic.Zip;

using MELMELIA.Serialization;

namespace MELMELIA.AppsCommon.Output.Logging
{
    /// <summary>
    /// Extra information about a log file
    /// </summary>
    [XmlRoot("LogFileInfo")]
    public class FormattedLogInfo : ICanSerialize
    {
        /// <summary>
        /// The name of the info entry in the zip file
        /// </summary>
        public const string FileName = "Info.xml";

        /// <summary>
        /// Increment this number when the format changes is a way that may cause problems if read by old software.
        /// </summary>
        public const int FormatVersion = 1;

        /// <summary>
        /// Set to FormatVersion by the writing constructor. When the value is read back from a file
        /// it can differ.
        /// </summary>
        public int Version { get; set; }
        public int TestRunCount { get; set; }
        /// <summary>
        /// Stored as ProjectPath in the XML, so renaming the property does not change the file
        /// format.
        /// </summary>
        [XmlElement("ProjectPath")]
        public string PackFilePath { get; set; }
        public bool ExportedFromOutput { get; set; }

        public FormattedLogInfo()
        {
        }

        public FormattedLogInfo(int testRunCount, string packFilePath, bool exportedFromOutput)
        {
            Version = FormatVersion;
            TestRunCount = testRunCount;
            PackFilePath = packFilePath;
            ExportedFromOutput = exportedFromOutput;
        }

        public void Write(Stream stream)
        {
            var writer = new StreamWriter(stream);
            Serialize.WriteXml(this, writer, false);
            writer.Flush(); //We don't close the StreamWriter as that would close the open underlying stream too
        }

        //Might throw EndOfStreamException if no Start element, etc
        public static FormattedLogInfo Read(Stream stream)
        {
            // Disposing the reader also closes the given stream.
            using (var reader = new StreamReader(stream))
            {
                return Serialize.ReadXml<FormattedLogInfo>(reader);
            }
        }

        public static FormattedLogInfo ExtractFromZip(string zipPath)
        { 
            using (var zip = ZipFile.Read(zipPath))
            {
                using (var stream = new MemoryStream())
                {
                    var infoFileEntry = zip[FileName];
                    // With no Info.xml entry the stream stays empty, and Read then fails on it.
                    infoFileEntry?.Extract(stream);
                    // Extract leaves the position at the end of the stream, so it must be reset
                    // before reading.
                    stream.Position = 0; //Allow it to be read from the beginning next time
                    return Read(stream);
                }
            }
        }

        public string GetTestRunName(int testRunIndex)
        {
            // Exported logs always use a single fixed run name, whatever the index.
            if (ExportedFromOutput)
                return "Exported Output";

            return "Run " + testRunIndex;
        }

        public override bool Equals(object? obj)
        {
            return Equals(obj as FormattedLogInfo);
        }

        /// <summary>
        /// If our original project file changes, then we want to get a new key and report the file as invalid. Since the
        /// project won't be available.<para/>
        /// Note - the data must be valid for key calculation.
        /// </summary>
        public bool Equals(FormattedLogInfo? other)
        {
            if (other == null)
            {
                return false;
            }

            if (Version != other.Version)
            {
                return false;
            }

            if (TestRunCount != other.TestRunCount)
            {
                return false;
            }

            if (PackFilePath != other.PackFilePath)
            {
                return false;
            }

            if (ExportedFromOutput != other.ExportedFromOutput)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Only TestRunCount is hashed. This agrees with Equals, because equal objects always
            // have equal counts.
            return TestRunCount.GetHashCode();
        }
    }
}
