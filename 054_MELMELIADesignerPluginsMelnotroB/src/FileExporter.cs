/*
 * Generates output files for a project through the output job file "Fabrication.Outjob", which
 * sits in the project's directory. ExportNetlist opens that job and runs the PCAD netlist output.
 * It then returns focus to the document that was active before. All three export helpers funnel
 * into Export, which adds an outputer to the job and generates its files only if the named output
 * medium exists.
 */
using Melnotro.SDK;


namespace MELMELIA.DesignerPlugins.Melnotro.BusinessLayer
{
    class FileExporter
    {
        /// <summary>
        /// Generates the netlist export file.
        /// </summary>
        /// <returns>Path to the netlist, or null if the file required was not found</returns>
        public string ExportNetlist(DXP.IClient client, EDP.IProject proj)
        {
            // The current view's document is saved here and shown again at the end, because
            // opening the output job moves focus away from it.
            DXP.IServerDocument activeDoc = client.GetCurrentView().GetOwnerDocument();
            string outputFilePath = System.IO.Path.Combine(
                System.IO.Path.GetDirectoryName(proj.DM_ProjectFullPath()),
                "Fabrication.Outjob");

            DXP.IServerDocument outputDoc = client.OpenDocument("OUTPUTJOB", outputFilePath);
            var outputJob = outputDoc as EDP.IWSM_OutputJobDocument;
            // If the file is missing or is not an output job document, the method returns null
            // before any outputer is created.
            if (outputJob == null)
            {
                return null;
            }
            string netlistPath = null;
            // ExportPCAD's return value is not checked. When the "Folder Structure" medium is
            // missing, netlistPath stays null and null is returned.
            ExportPCAD(outputJob, ref netlistPath);

            client.ShowDocument(activeDoc);
            return netlistPath;
        }

        // Export PCAD netlist, Folder Structure
        private bool ExportPCAD(EDP.IWSM_OutputJobDocument outputDoc, ref string netlistPath)
        {
            return Export(outputDoc, ref netlistPath, "Netlist", "PCADNetlist", "Folder Structure");
        }

        // Export ODB, Folder Structure
        private bool ExportODB(EDP.IWSM_OutputJobDocument outputDoc, ref string odbFiles)
        {
            return Export(outputDoc, ref odbFiles, "Fabrication", "ODB", "Folder Structure");
        }

        // Export Schematic, Folder Structure
        private bool ExportSchematic(EDP.IWSM_OutputJobDocument outputDoc, ref string schematicPath)
        {
            return Export(outputDoc, ref schematicPath, "Documentation", "Schematic Print", "Folder Structure");
        }

        private bool Export(EDP.IWSM_OutputJobDocument outputDoc,
            ref string generatedFilenames,
            string outputCategory,
            string outputName,
            string mediumName)
        {
            // The output name serves as both the type and the display name of the new outputer.
            // The begin/end modify pair is applied to it straight after creation.
            EDP.IOutputer outputer = outputDoc.CreateOutputer(outputCategory, outputName, outputName);
            outputDoc.BeginModifyOutputer(outputer);
            outputDoc.EndModifyOutputer();

            EDP.IOutputMedium outputMedium = null;
            // Output mediums are matched by exact name, and the first match wins. Without a match,
            // Export returns false and generates nothing.
            for (int i = 0; i < outputDoc.GetState_OutputMediumCount(); i++)
            {
                if (outputDoc.GetState_OutputMedium(i).GetState_Name() == mediumName)
                {
                    outputMedium = outputDoc.GetState_OutputMedium(i);
                    break;
                }
            }

            if (outputMedium == null)
            {
                return false;
            }

            // Generated file names come back through the ref parameter and replace whatever the
            // caller passed in.
            outputer.DM_Generate_OutputFiles(ref generatedFilenames);
            return true;
        }
    }
}
