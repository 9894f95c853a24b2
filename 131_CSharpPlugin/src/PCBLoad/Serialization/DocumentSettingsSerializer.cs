/*
 * Writes DocumentSettings as indented JSON into the "settings.json" archive entry and reads it
 * back with Newtonsoft.Json.
 */
using CSharpPlugin.SDK;
using Newtonsoft.Json;
using System.IO.Compression;
using System.IO;

namespace CSharpPlugin.PCBLoad.Serialization
{
	internal class DocumentSettingsSerializer
	{
		/// <summary>
		/// DataModelSerializer uses this same name to find the entry on load, so archives written
		/// under another name would load with default settings.
		/// </summary>
		public static string FileName { get; } = "settings.json";

		public static void Serialize(DocumentSettings settings, ZipArchive archive)
		{
			var archEntry = archive.CreateEntry(FileName, CompressionLevel.Fastest);
			using (StreamWriter writer = new StreamWriter(archEntry.Open()))
			{
				writer.Write(Newtonsoft.Json.JsonConvert.SerializeObject(settings, Newtonsoft.Json.Formatting.Indented));
			}
		}

		public static DocumentSettings Deserialize(ZipArchive archive, ZipArchiveEntry archiveEntry)
		{
			using (StreamReader reader = new StreamReader(archiveEntry.Open()))
			{
				// Returns null when the entry holds the JSON literal null.
				var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<DocumentSettings>(reader.ReadToEnd());
				return settings;
			}
		}
	}
}
