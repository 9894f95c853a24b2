using System;
using System.Collections.Generic;
using System.Xml;
using FileWriterSpace;
using GOSTBOM2.Config;
using GOSTBOM2.Source_Code;
using MelnotroBomSpace;
using Reports;

namespace GOSTBOM2
{
    /// <summary>
    /// The GOST report: the user picks the documents (0 parts list, 1 purchased items,
    /// 2 specification), the focused project is read, written as the report XML and each chosen
    /// document is made from it beside the project file.
    /// </summary>
    public class GostBom
    {
        /// <summary>
        /// Shows the choice first; a cancelled choice makes nothing. Gives the files written.
        /// </summary>
        public static List<string> Run(Configuration configuration)
        {
            Configuration chosen;
            if (!ConfigurationService.ShowConfigurationUi(configuration, out chosen))
            {
                return new List<string>();
            }
            return Generate(chosen);
        }

        public static List<string> Generate(Configuration configuration)
        {
            List<string> files = new List<string>();
            string[] reports = configuration.TestParam.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (reports.Length == 0)
            {
                return files;
            }
            // One step for reading the project, one per document.
            ReportProgressBar progress = new ReportProgressBar(reports.Length + 1);
            PCB_Project source = new PCB_Project();
            // Free documents are not read, and identification errors were already shown: no
            // documents then.
            if (source.Variants == null || !source.AllRight)
            {
                progress.CloseStatusBar();
                return files;
            }
            XmlDocument xml = new XMLWriter(source.Variants, source.ProjectPath).DocumentXML;
            progress.MakeStep();
            foreach (string report in reports)
            {
                Report done = null;
                switch (report)
                {
                    case "0":
                        done = new PerechenReport(xml, source.ProjectPath);
                        break;
                    case "1":
                        done = new VedomostReport(xml, source.ProjectPath);
                        break;
                    case "2":
                        SpecificationReport specification = new SpecificationReport(xml, source.ProjectPath);
                        source.GetPositions(specification.Positions);
                        done = specification;
                        break;
                }
                // A report that failed has shown its error and has no file.
                if (done != null && done.FilePath != null)
                {
                    files.Add(done.FilePath);
                }
                progress.MakeStep();
            }
            return files;
        }
    }
}
