/*
 * Holds one board's name, its schematic files and its merged PDF information; the board name also
 * serves as the key, so a lookup by key finds that board's controller.
 */
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.IO;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    class SchematicViewerController : ISchematicViewerController, IHasKey
    {
        private readonly RootIoContext m_projectIoContext;

        public string BoardName { get; set; }
        public IEnumerable<MelmeliaFile> SchematicFiles { get; set; }
        
        public MergedPdfInfo PdfInfo { get; set; }

        /// <summary>
        /// Computed from BoardName, so reassigning BoardName changes the key as well.
        /// </summary>
        public string Key => BoardName;

        public SchematicViewerController(string boardName, RootIoContext projectIoContext, IEnumerable<MelmeliaFile> schematics)
        {
            BoardName = boardName;
            m_projectIoContext = projectIoContext;
            SchematicFiles = schematics;
        }
    }
}
