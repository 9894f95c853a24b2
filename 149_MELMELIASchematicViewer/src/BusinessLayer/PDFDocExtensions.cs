using pdftron.PDF;
using System;
using MELMELIA.Common;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    internal static class PDFDocExtensions
    {
        public static PdfCreator GetCreator(this PDFDoc document)
        {
            PDFDocInfo info = document.GetDocInfo();

            string creator = info.GetCreator();
            // Documents whose creator string mentions Melnotro or llPDFLib, in any case, are treated
            // as Melnotro output.
            if (creator.Contains("Melnotro", StringComparison.InvariantCultureIgnoreCase) || creator.Contains("llPDFLib", StringComparison.InvariantCultureIgnoreCase))
            {
                return PdfCreator.Melnotro;
            }

            return PdfCreator.Unknown;
        }
    }
}
