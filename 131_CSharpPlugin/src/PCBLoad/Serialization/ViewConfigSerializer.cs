/*
 * Stores the view configuration as indented JSON in the "view.configjson" archive entry and reads
 * it back.
 */
using CSharpPlugin.Parts.Matings;
using Newtonsoft.Json;
using System.IO.Compression;
using System.IO;

namespace CSharpPlugin.PCBLoad.Serialization
{
	internal class ViewConfigSerializer
	{
		/// <summary>
		/// Unlike the tree entry, this one is optional on load; DataModelSerializer leaves the
		/// configuration null when it is absent.
		/// </summary>
		public static string FileName { get; } = "view.configjson";

		public static void Serialize(ViewConfiguration viewConfig, ZipArchive archive)
		{
			var archEntry = archive.CreateEntry(FileName, CompressionLevel.Fastest);
			using (StreamWriter writer = new StreamWriter(archEntry.Open()))
			{
				writer.Write(Newtonsoft.Json.JsonConvert.SerializeObject(viewConfig, Newtonsoft.Json.Formatting.Indented));
			}
		}

		public static ViewConfiguration Deserialize(ZipArchive archive, ZipArchiveEntry archiveEntry)
		{
			using (StreamReader reader = new StreamReader(archiveEntry.Open()))
			{
				// Returns null if the entry holds the JSON literal null.
				var viewConfig = Newtonsoft.Json.JsonConvert.DeserializeObject<ViewConfiguration>(reader.ReadToEnd());
                return viewConfig;
			}
		}
	}
}
