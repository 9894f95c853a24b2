using System.IO;
using DXP;
using EDP;

namespace MELMELIA.Melnotro.BusinessLayer
{
    /// <summary>
    /// In order to export a netlist or Odb from an Melnotro project you must to
    /// do this via an outjob document.
    /// </summary>
    internal class FileExporter
    {
        /// <summary>
        /// Opens Fabrication.Outjob in the project folder, exports a PCAD netlist through it, then
        /// shows the previously viewed document again. Returns null when the outjob has no "Folder
        /// Structure" medium.
        /// </summary>
        public string ExportNetlist(IClient client, IProject proj)
        {
            var sourceDoc = client.GetCurrentView().GetOwnerDocument();

            var projPath = Path.GetDirectoryName(proj.DM_ProjectFullPath());
            var outjobPath = Path.Combine(projPath, "Fabrication.Outjob");
            var outjobDocument = client.OpenDocument("OUTPUTJOB", outjobPath) as IWSM_OutputJobDocument;

            string netlistFilename = null;
            ExportPCAD(outjobDocument, ref netlistFilename);

            // Return focus to original document
            client.ShowDocument(sourceDoc);
            return netlistFilename;
        }

        private bool ExportPCAD(IWSM_OutputJobDocument outputDoc, ref string netlistPath)
        {
            return Export(outputDoc, ref netlistPath, "Netlist", "PCADNetlist", "Folder Structure");
        }

        private bool ExportODB(IWSM_OutputJobDocument outputDoc, ref string odbFiles)
        {
            return Export(outputDoc, ref odbFiles, "Fabrication", "ODB", "Folder Structure");
        }

        private bool ExportSchematic(IWSM_OutputJobDocument outputDoc, ref string schematicPath)
        {
            return Export(outputDoc, ref schematicPath, "Documentation", "Schematic Print", "Folder Structure");
        }

        /// <summary>
        /// Each call adds a new outputer to the outjob. Returns false without generating when no
        /// medium has the given name, which leaves generatedFilenames unchanged.
        /// </summary>
        private bool Export(IWSM_OutputJobDocument outputDoc, ref string generatedFilenames, string outputCategory, string outputName, string mediumName)
        {
            // Create an outputer, specifying the category and name (the Outputer's
            // name is assigned as the name--which may be changed--by default).
            var outputer = outputDoc.CreateOutputer(outputCategory, outputName, outputName);

            // Pass the outputer to the document in order to have it register the new
            // outputer for outputting configuration. 
            outputDoc.BeginModifyOutputer(outputer);

            // Indicate that configuration is complete. 
            outputDoc.EndModifyOutputer();

            // Find the output medium from within the outjob, with which you want to
            // carry out the output. 
            IOutputMedium outputMedium = null;
            // Match is exact and case-sensitive, and the first match wins.
            for (int lCount = 0; lCount < outputDoc.GetState_OutputMediumCount(); lCount++)
            {
                string name = outputDoc.GetState_OutputMedium(lCount).GetState_Name();
                if (name == mediumName)
                {
                    outputMedium = outputDoc.GetState_OutputMedium(lCount);
                    break;
                }
            }
            if (outputMedium == null)
                return false;

            // Passed by ref, so the call may replace generatedFilenames with the generated file
            // names.
            outputer.DM_Generate_OutputFiles(ref generatedFilenames);

            return true;
        }
    }
}
