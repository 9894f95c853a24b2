/*
 * Renders BOM output as page metafiles by generating a temporary Excel workbook and reading its
 * pages through Excel automation. The constructor creates a unique temp folder. Prepare must run
 * before GetPageCount or GetPage, and Dispose closes Excel and deletes the folder with its
 * contents. Exceptions in Prepare, GetPageCount and GetPage are caught and reported to the
 * workspace messages as fatal errors, and those methods then return empty or zero results.
 */
using System;
using System.Runtime.InteropServices;
using Melnotro.BOM.Export.Excel.Automation;
using Melnotro.BOM.Export.Excel.Contracts.Spreadsheets;
using Melnotro.BOM.Output.Config;
using DXP;
using RT_ClientServerInterface;
using System.IO;

namespace Melnotro.BOM.Output.OutputJob
{

    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
    public sealed class OutputMetafileHelper
    {
        private const int ErrorMessageImageIndex = 74;

        private readonly OutputSettings settings;
        private readonly string tmpFolder;
        private IExcel excel;
        /// <summary>
        /// Set only after the workbook opens; GetPageCount returns 0 while it is false.
        /// </summary>
        private bool prepared;

        #region Constructor
        public OutputMetafileHelper(OutputSettings settings)
        {
            this.settings = settings;
            // A new GUID per instance gives each helper its own folder for generated files.
            tmpFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(tmpFolder);
        }
        #endregion

        #region Public
        public void Prepare()
        {
            try
            {
                string fileName;
                if (!GenerateExcelFile(tmpFolder, out fileName))
                {
                    excel = null;
                    return;
                }

                excel = new ExcelAutomationAdapter();
                excel.OpenWorkbook(fileName);
                prepared = true;
            }
            catch (Exception ex)
            {
                ReportErrorInMessages(ex.Message);
            }
        }

        public void Dispose()
        {
            excel?.Dispose();

            Directory.Delete(tmpFolder, true);
        }

        public int GetPageCount()
        {
            try
            {
                return prepared ? excel.GetPageCount(true) : 0;
            }
            catch (Exception ex)
            {
                ReportErrorInMessages(ex.Message);
                return 0;
            }
        }

        public byte[] GetPage(int pageIndex, out long dataSize)
        {
            try
            {
                return excel.GetPageAsMetafile(pageIndex, out dataSize, true);
            }
            catch (Exception ex)
            {
                // The page number in the message is one-based, so index 0 is reported as page 1.
                ReportErrorInMessages(ex.Message + $" (page {pageIndex + 1})");
                dataSize = 0;
                return new byte[0];
            }
        }
        #endregion

        #region Implementation
        private static void ReportErrorInMessages(string errorMessage)
        {
            var messagesManager = GlobalVars.DXPWorkSpace?.DM_MessagesManager();
            // Nothing is reported when no workspace or messages manager is available.
            messagesManager?.AddMessage("[Fatal Error]", errorMessage, "BOM Export", null, null, null, ErrorMessageImageIndex, false, null, null);
        }

        private bool GenerateExcelFile(string targetFolder, out string fileName)
        {
            // The workbook is produced by the regular BOM generator from a fresh configuration
            // built on the same settings.
            IBomOutputGenerator generator = new BomOutputGenerator(new OutputConfiguration(settings), new BomOutputConfiguration(settings.Settings));
            using ((IDisposable)generator)
            {
                // A random name inside the temp folder keeps each generated workbook distinct.
                fileName = Path.Combine(targetFolder, Path.ChangeExtension(Path.GetRandomFileName(), ".xlsx"));
                //Disable creation of other output files. ExcelApplicationFiles should be coming as metafiles
                generator.Configuration.General.BatchMode = BomReportMode.ExcelApplicationFiles;

                // Generate full output file and atteched supplementary files.
                generator.GenerateOutput(null, fileName, false, true, true);
                return true;
            }
        }
        #endregion

    }
}
