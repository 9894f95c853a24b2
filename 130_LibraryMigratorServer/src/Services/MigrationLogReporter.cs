/*
 * Turns report rows into an HTML log file and opens it in the host. Show writes the formatter's
 * preamble, one line per row and the postamble to a new file in the temp folder. It then closes
 * the file and asks the interaction service to open it.
 */
using System;
using LibraryMigrator.Engine.Report;
using LibraryMigrator.Server.Services.Interfaces;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace LibraryMigrator.Server.Services
{
    class MigrationLogReporter : IMigrationLogReporter
    {
        #region Private fields

        private readonly IInteractionService interactionService;
        private readonly IMigrationLogFormatter logFormatter;

        #endregion Private fields

        #region Public constructors

        public MigrationLogReporter(IInteractionService interactionService, IMigrationLogFormatter migrationLogFormatter)
        {
            this.interactionService = interactionService;
            this.logFormatter = migrationLogFormatter;
        }

        #endregion Public constructors

        #region Public methods

        public void Show(List<ReportData> reportDatas)
        {
            if (reportDatas == null)
            {
                throw new ArgumentNullException(nameof(reportDatas));
            }

            // Underscores stand in for colons in the time because Windows file names cannot
            // contain colons, and the invariant culture keeps the digits and separators fixed. Two
            // runs in the same second produce the same name, and File.CreateText overwrites the
            // earlier file.
            var timeStamp = DateTime.Now.ToString("MM-dd-yyyy HH_mm_ss", CultureInfo.InvariantCulture);
            // GetTempPath returns a path ending in a separator, so plain concatenation gives a
            // valid file path.
            var filePath = Path.GetTempPath() + $"Migration Report [{timeStamp}].html";

            using (var stream = File.CreateText(filePath))
            {
                stream.WriteLine(this.logFormatter.AddPreamble());

                foreach (var reportData in reportDatas)
                {
                    var line = this.logFormatter.FormatLine(reportData);
                    stream.WriteLine(line);
                }

                stream.WriteLine(this.logFormatter.AddPostamble());
            }

            // The file is opened only after the using block has flushed and closed it.
            this.interactionService.OpenAndShowDocument(filePath);
        }

        #endregion Public methods
    }
}
