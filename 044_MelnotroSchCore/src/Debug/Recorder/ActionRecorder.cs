/*
 * Saves a snapshot of a schematic's data as a .schdoc file in a folder derived from the schematic
 * file path. It writes once for each enabled DebugAdapter recording flag, so with both flags on,
 * two files named by the two action strings are written.
 */
using System.IO;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;

namespace Melnotro.Sch.Core.Debug.Recorder
{
    public static class ActionRecorder
    {
        public static void Record(string actionInfo, string actionInfoMultiple, SchematicData schematic)
        {
            if (DebugAdapter.Instance.EditorRecording)
            {
                // The folder path is the schematic path with its extension removed.
                var schematicFilePathWithoutExt = Path.ChangeExtension(schematic.GetFilePath(), "");
                Directory.CreateDirectory(schematicFilePathWithoutExt);
                // The action string becomes the file name, so each distinct action gets its own
                // file and a repeated one overwrites.
                var outputFile = Path.Combine(schematicFilePathWithoutExt, actionInfo) + ".schdoc";
                SchDataModelAccess.WriteSchDoc(outputFile, schematic.SchData);
            }
            
            if (DebugAdapter.Instance.EditorRecordingMultiple)
            {
                var schematicFilePathWithoutExt = Path.ChangeExtension(schematic.GetFilePath(), "");
                Directory.CreateDirectory(schematicFilePathWithoutExt);
                var outputFile = Path.Combine(schematicFilePathWithoutExt, actionInfoMultiple) + ".schdoc";
                SchDataModelAccess.WriteSchDoc(outputFile, schematic.SchData);
            }
        }
    }
}
