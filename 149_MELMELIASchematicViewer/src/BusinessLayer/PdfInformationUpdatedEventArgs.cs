/*
 * Event data naming a board and the schematic files now known for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.ProjectClasses;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    public class PdfInformationUpdatedEventArgs : EventArgs
    {
        public string BoardName { get; }
        public List<SchematicFile> SchematicInfo { get; }

        public PdfInformationUpdatedEventArgs(string boardName, IEnumerable<SchematicFile> schematics)
        {
            BoardName = boardName;
            // ToList copies the sequence once, so handlers see a snapshot that later changes to
            // the source don't affect.
            SchematicInfo = schematics.ToList();
        }
    }
}
