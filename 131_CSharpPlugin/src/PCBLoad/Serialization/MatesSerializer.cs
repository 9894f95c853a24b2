/*
 * Stores mating data as indented JSON in the "mates.matesjson" archive entry and reads it back as
 * a MatesCollection.
 */
using CSharpPlugin.Parts.Matings;
using RT_MBA.DataModel;
using System.IO.Compression;
using System.IO;

namespace CSharpPlugin.PCBLoad.Serialization
{
	internal class MatesSerializer
	{
		public static string FileName { get; } = "mates.matesjson";

		public static void Serialize(MatesCollection matesData, ZipArchive archive)
		{
			var archEntry = archive.CreateEntry(FileName, CompressionLevel.Fastest);
			using (StreamWriter writer = new StreamWriter(archEntry.Open()))
			{
				// Only the result of GetAssembliesMatesCollection is written, but reading
				// deserializes into a whole MatesCollection, so that result's JSON shape must fit
				// MatesCollection.
				writer.Write(Newtonsoft.Json.JsonConvert.SerializeObject(matesData.GetAssembliesMatesCollection(), Newtonsoft.Json.Formatting.Indented));
			}
		}

		public static MatesCollection Deserialize(ZipArchive archive, ZipArchiveEntry archiveEntry)
		{
			using (StreamReader reader = new StreamReader(archiveEntry.Open()))
			{
				// The returned collection has no view instance; DataModelSerializer sets one right
				// after this call.
				var matesData = Newtonsoft.Json.JsonConvert.DeserializeObject<MatesCollection>(reader.ReadToEnd());
				return matesData;
			}
		}
	}
}
