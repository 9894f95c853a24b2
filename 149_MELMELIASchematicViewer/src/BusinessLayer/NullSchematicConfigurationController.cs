/*
 * A do-nothing configuration controller registered as a single instance: file updates are ignored
 * and the refresh event is never raised.
 */
using System.Collections.Generic;
using System;
using MELMELIA.Common;
using MELMELIA.ProjectClasses;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    [Lifetime(Lifetime.SingleInstance)]
    internal class NullSchematicConfigurationController : ISchematicConfigurationController
    {
        /// <summary>
        /// Starts with an empty handler, so the event is never null.
        /// </summary>
        public event EventHandler<PdfInformationUpdatedEventArgs> SchematicBoardRefreshRequested = delegate { };

        public void UpdateFileInformation(string board, IEnumerable<SchematicFile> schematicFiles, bool refreshViewer)
        {

        }
    }
}
