/*
 * Stores the document tree as indented JSON in the "tree.treejson" archive entry and reads it back
 * as a DocumentTreeNode.
 */
using CSharpPlugin.Parts.Matings;
using RT_MBA.DataModel;
using System.IO.Compression;
using System.IO;

namespace CSharpPlugin.PCBLoad.Serialization
{
    internal class TreeSerializer
    {
        /// <summary>
        /// DataModelSerializer looks this entry up by name on load and reads it without a presence
        /// check, so every saved archive needs it.
        /// </summary>
        public static string FileName { get; } = "tree.treejson";

        public static void Serialize(DocumentTreeNode tree, ZipArchive archive)
        {
            var archEntry = archive.CreateEntry(FileName, CompressionLevel.Fastest);
            using (StreamWriter writer = new StreamWriter(archEntry.Open()))
            {
                writer.Write(Newtonsoft.Json.JsonConvert.SerializeObject(tree, Newtonsoft.Json.Formatting.Indented));
            }
        }

        public static DocumentTreeNode Deserialize(ZipArchive archive, ZipArchiveEntry archiveEntry)
        {
            using (StreamReader reader = new StreamReader(archiveEntry.Open()))
            {
                // Returns null if the entry holds the JSON literal null.
                var tree = Newtonsoft.Json.JsonConvert.DeserializeObject<DocumentTreeNode>(reader.ReadToEnd());
                return tree;
            }
        }
    }
}
