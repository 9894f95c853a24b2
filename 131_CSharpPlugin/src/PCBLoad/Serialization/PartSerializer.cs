/*
 * Writes each part into its own archive folder, named from the part's source unique ID.
 * general.partjson holds the part as JSON and geometry.bin holds its 2D geometry in protobuf form.
 * A STEP subfolder holds the C3D version text plus one .c3d and one .stp entry per model ID.
 * Deserialize reverses this: it reads the JSON first, then uses the restored unique ID and
 * components to locate the geometry and model entries. Saving writes every model in C3DData and
 * STEPData, while loading fetches only the models that a component's generic bodies reference.
 */
using CSharpPlugin.PCBLoad.Board.Utils;
using CSharpPlugin.Utils;
using Newtonsoft.Json;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Linq;

namespace CSharpPlugin.PCBLoad.Serialization
{
	internal class PartSerializer
	{
		private static string generalEntryName = "general.partjson";
		private static string geometryEntryName = "geometry.bin";
		public static string C3DVersionEntryName { get; set; }= "version.txt";

		public static void Serialize(PartDesignData boardData, ZipArchive archive)
		{
			// For example, unique ID "A\B" gives folder "A-B", so on Windows the entry is
			// "A-B\general.partjson".
			var boardDataEntryName = System.IO.Path.Combine(GetPartUniqueID(boardData), generalEntryName);
			var boardDataEntry = archive.CreateEntry(boardDataEntryName, CompressionLevel.Fastest);
			using (StreamWriter boardDataWriter = new StreamWriter(boardDataEntry.Open()))
			{
				// Written with default, non-indented settings; geometry and model bytes go to
				// separate entries afterwards.
				boardDataWriter.Write(Newtonsoft.Json.JsonConvert.SerializeObject(boardData));
			}

			Serialize2DGeometry(archive, boardData);
			SerializeSTEPs(archive, boardData);
		}

		public static PartDesignData Deserialize(ZipArchive archive, ZipArchiveEntry boardDataEntry)
		{
			using (StreamReader boardDataReader = new StreamReader(boardDataEntry.Open()))
			{
				// The JSON must restore the source unique ID and Components, because the geometry
				// and STEP entry paths are rebuilt from them.
				var boardData = Newtonsoft.Json.JsonConvert.DeserializeObject<PartDesignData>(boardDataReader.ReadToEnd());

				Deserialize2DGeometry(archive, boardData);
				DeserializeSTEPs(archive, boardData);

				return boardData;
			}
		}

		private static void Serialize2DGeometry(ZipArchive archive, PartDesignData boardData)
		{
			var archEntryName = System.IO.Path.Combine(GetPartUniqueID(boardData), geometryEntryName);
			var geometryEntry = archive.CreateEntry(archEntryName, CompressionLevel.Fastest);
			using (Stream stream = geometryEntry.Open())
			{
				// Protobuf output goes into a memory buffer with an initial capacity of 67108864
				// bytes (64 MiB), which grows if needed, and is then copied to the entry in one
				// write.
				using (MemoryStream memoryStream = new MemoryStream(67108864))
				{
					Serializer.Serialize(memoryStream, boardData.Geometry2D);
					memoryStream.WriteTo(stream);
				}
			}
		}

		private static void Deserialize2DGeometry(ZipArchive archive, PartDesignData boardData)
		{
			var geometry2DEntryName = System.IO.Path.Combine(GetPartUniqueID(boardData), geometryEntryName);
			var archEntry = archive.GetEntry(geometry2DEntryName);
			using (Stream stream = archEntry.Open())
			{
				// The buffer is sized from the entry's uncompressed Length. Read may return fewer
				// bytes than requested, so the loop repeats until the buffer is full or the stream
				// ends.
				byte[] buffer = new byte[archEntry.Length];

				int totalRead = 0;
				while (totalRead < buffer.Length)
				{
					int read = stream.Read(buffer, totalRead, buffer.Length - totalRead);
					if (read == 0)
					{
						break;
					}
					totalRead += read;
				}
				using (MemoryStream memoryStream = new MemoryStream(buffer))
				{
					boardData.Geometry2D = Serializer.Deserialize<Geometry2DAccumulator>(memoryStream);
				}
			}
		}

		private static void DeserializeSTEPs(ZipArchive archive, PartDesignData boardData)
		{
			// Each loaded part gets a new working directory, and the version text is extracted
			// there under C3DVersionEntryName.
			boardData.WorkingDirectory = Board.Utils.BoardUtils.GetBoardTemporaryDirectory();
			var stepC3DVersionEntryName = GetC3DVersionEntryPath(boardData);
			var C3DVersionEntry = archive.GetEntry(stepC3DVersionEntryName);
			var C3DVersionFile = System.IO.Path.Combine(boardData.WorkingDirectory, C3DVersionEntryName);
			// ExtractToFile without an overwrite flag throws if that file already exists.
			C3DVersionEntry.ExtractToFile(C3DVersionFile);

			// Several components can share a ModelID; the set makes each model's entries be read
			// and added to the dictionaries once.
			HashSet<uint> modelIds = new HashSet<uint>();
			foreach (var component in boardData.Components)
			{
				foreach (var generic in component.Generics)
				{
					if (modelIds.Contains(generic.ModelID))
					{
						continue;
					}

					var stepC3DEntryName = GetC3DEntryPath(boardData, generic.ModelID);
					var C3DEntry = archive.GetEntry(stepC3DEntryName);
					// Both the .c3d and the .stp entry must exist for every referenced model.
					boardData.C3DData.Add(generic.ModelID, C3DEntry.ReadAllBytes());

					var stepSTEPEntryName = GetSTEPEntryPath(boardData, generic.ModelID);
					var STEPEntry = archive.GetEntry(stepSTEPEntryName);
					boardData.STEPData.Add(generic.ModelID, STEPEntry.ReadAllBytes());

					modelIds.Add(generic.ModelID);
				}
			}
		}

		private static void SerializeSTEPs(ZipArchive archive, PartDesignData boardData)
		{
			var stepC3DVersionEntryName = GetC3DVersionEntryPath(boardData);
			var C3DVersionEntry = archive.CreateEntry(stepC3DVersionEntryName, CompressionLevel.Fastest);
			using (StreamWriter writer = new StreamWriter(C3DVersionEntry.Open()))
			{
				// C3DVersion is written as text; on load it is extracted as a file rather than
				// parsed.
				writer.Write(boardData.C3DVersion);
			}

            foreach (KeyValuePair<uint, byte[]> keyValue in boardData.C3DData)
            {
                var chipId = keyValue.Key;
                var modelData = keyValue.Value;
                var stepC3DEntryName = GetC3DEntryPath(boardData, chipId);
                var C3DEntry = archive.CreateEntry(stepC3DEntryName, CompressionLevel.Fastest);
                using (StreamWriter writer = new StreamWriter(C3DEntry.Open()))
                {
                    // Bytes go straight to the base stream, bypassing the writer's text encoding,
                    // so model data is stored unchanged.
                    writer.BaseStream.Write(modelData, 0, modelData.Length);
                }
            }

            foreach (KeyValuePair<uint, byte[]> keyValue in boardData.STEPData)
            {
                var chipId = keyValue.Key;
                var modelData = keyValue.Value;
                var stepSTEPEntryName = GetSTEPEntryPath(boardData, chipId);
                var STEPEntry = archive.CreateEntry(stepSTEPEntryName, CompressionLevel.Fastest);
                using (StreamWriter writer = new StreamWriter(STEPEntry.Open()))
                {
					writer.BaseStream.Write(modelData, 0, modelData.Length);
                }
            }
        }
        private static string GetPartUniqueID(PartDesignData boardData)
        {
            // Backslashes in the ID become '-', so the ID stays a single folder level.
            return boardData.GetECOProperties().GetSourceUniqueID().Replace('\\', '-');
        }

        private static string GetC3DEntryPath(PartDesignData boardData, uint modelID)
        {
            return System.IO.Path.Combine(GetPartUniqueID(boardData), "STEP", modelID + ".c3d");
        }

        private static string GetSTEPEntryPath(PartDesignData boardData, uint modelID)
        {
            return System.IO.Path.Combine(GetPartUniqueID(boardData), "STEP", modelID + ".stp");
        }

        private static string GetC3DVersionEntryPath(PartDesignData boardData)
        {
            return System.IO.Path.Combine(GetPartUniqueID(boardData), "STEP", C3DVersionEntryName);
        }
	}

	/// <summary>
	/// JSON converter that accepts every type and reads any value as T, whatever type was
	/// requested; when writing, it serializes the value as is with the given serializer.
	/// </summary>
	public class ConcreteConverter<T> : Newtonsoft.Json.JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return true;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			return serializer.Deserialize<T>(reader);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}
	}

}
