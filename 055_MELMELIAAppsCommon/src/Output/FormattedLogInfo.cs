using System.IO;
using System.Xml.Serialization;
using Ionic.Zip;
using MELMELIA.Common.Serialization;

namespace MELMELIA.AppsCommon.Output
{
	public enum FormattedLogVersion
	{
		//- Base version - Initial release.
		Base
	}

	/// <summary>
	/// This class contains information about exported logs.
	/// </summary>
	[XmlRoot("LogFileInfo")]
	public class FormattedLogInfo : ICanSerialize
	{
		public const string FileName = "Info.xml";

		/// <summary>
		/// Current version of the logs being generated.
		/// When implementing a change that breaks backward or forward compatibility
		/// increase this value and add a new enum value above to keep versions
		/// of the log pack file consistent.
		/// </summary>
		public const FormattedLogVersion FormatVersion = FormattedLogVersion.Base;

		/// <summary>
		/// Version of the logs being generated.
		/// </summary>
		public FormattedLogVersion Version { get; set; }

		/// <summary>
		/// The number of the tests the logs are derived from.
		/// </summary>
		public int TestRunCount { get; set; }

		/// <summary>
		/// Path to the project whose logs the log pack file was generated from.
		/// </summary>
		[XmlElement("ProjectPath")]
		public string PackFilePath { get; set; }

		/// <summary>
		/// Was generated from the output export button.
		/// If false it was generated from the project export function.
		/// </summary>
		public bool ExportedFromOutput { get; set; }

		/// <summary>
		/// Constructor used for deserialization, do not use otherwise.
		/// </summary>
		public FormattedLogInfo()
		{
		}

		public FormattedLogInfo(int testRunCount, string packFilePath, bool exportedFromOutput)
		{
			// New instances are stamped with the current format. Deserialized ones keep the
			// version read from the XML.
			Version = FormatVersion;
			TestRunCount = testRunCount;
			PackFilePath = packFilePath;
			ExportedFromOutput = exportedFromOutput;
		}

		public void Write(Stream stream)
		{
			// The writer is flushed rather than disposed, so the caller's stream stays open for
			// further writes.
			StreamWriter writer = new StreamWriter(stream);
			Serialize.WriteXml(this, writer, false);
			writer.Flush();
		}

		public static FormattedLogInfo Read(Stream stream)
		{
			// Disposing the reader also closes the caller's stream.
			using (StreamReader reader = new StreamReader(stream))
				return Serialize.ReadXml<FormattedLogInfo>(reader);
		}

		public static FormattedLogInfo ExtractFromZip(string zipPath)
		{
			using (ZipFile zip = ZipFile.Read(zipPath))
			{
				using (MemoryStream stream = new MemoryStream())
				{
					ZipEntry entry = zip[FileName];
					entry.Extract(stream);
					// Extract leaves the position at the end of the written data, so rewind it or
					// Read would find no XML.
					stream.Position = 0;

					return Read(stream);
				}
			}
		}

		public override bool Equals(object obj)
		{
			// Null or any other type compares as unequal.
			return Equals(obj as FormattedLogInfo);
		}

		public bool Equals(FormattedLogInfo other)
		{
			if (other == null)
				return false;

			if (Version != other.Version)
				return false;

			if (TestRunCount != other.TestRunCount)
				return false;

			if (PackFilePath != other.PackFilePath)
				return false;

			if (ExportedFromOutput != other.ExportedFromOutput)
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			// Only TestRunCount feeds the hash. Objects that are equal under Equals always share
			// it, so the hash stays consistent with Equals.
			int hash = TestRunCount.GetHashCode();
			return hash;
		}
	}
}
