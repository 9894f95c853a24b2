/*
 * Maps the pages of several PDFs, merged in the order they were added, onto one running page
 * number. Each AddDocument call appends a Pdf whose range starts right after the pages counted so
 * far. Lookups then convert between merged and per-file page numbers by file path.
 */
using System;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.SchematicViewer.PresentationLayer;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// Holds information for the merged <see cref="Pdf"/>'s.
    /// </summary>
    internal class MergedPdfInfo
    {
        #region Public Interface

        public void AddDocument(string pdf, int numberOfPages)
        {
            // Adding a 3-page file and then a 5-page file gives the ranges 1–3 and 4–8.
            m_mapping.Add(new Pdf(pdf, numberOfPages, new ItemRange<int>(m_totalPageCount + 1, m_totalPageCount + numberOfPages)));

            m_totalPageCount += numberOfPages;
        }

        /// <summary>
        /// Gets the <see cref="Pdf"/>, and the Page in that doc, for this <paramref name="page"/> in the merged document.
        /// </summary>
        public Pdf GetPdfAtPage(int page)
        {
            return m_mapping.Where(pdfs => pdfs.DocumentRange.Contains(page)).FirstOrDefault();
        }

        public Pdf GetPdfInfo(string key)
        {
            return m_mapping.Where(pdfs => pdfs.Key.PathsEqual(key)).FirstOrDefault();
        }

        public int GetPage(string key, int pdfPage)
        {
            Pdf pdf = m_mapping.Where(pdfs => pdfs.Key.PathsEqual(key)).FirstOrDefault();

            if (pdf != null)
            {
                // For the file with range 4–8, pdfPage 2 maps to 4 + 2 - 1 = 5, while pdfPage 6
                // gives 9, fails the range check and returns -1; an unknown key also gives -1.
                int page = pdf.DocumentRange.LowerBound + pdfPage - 1;

                // Validate
                if (page >= pdf.DocumentRange.LowerBound && page <= pdf.DocumentRange.UpperBound)
                {
                    return page;
                }
            }
            return -1;
        }

        public int GetPdfPage(int documentPage, out Pdf pdf)
        {
            pdf = GetPdfAtPage(documentPage);
            if (pdf != null)
            {
                // The inverse of GetPage: merged page 5 in the range 4–8 gives 5 - 4 + 1 = 2.
                return documentPage - pdf.DocumentRange.LowerBound + 1;
            }
            return -1;
        }
        #endregion

        #region Fields

        private readonly StringKeyCollection<Pdf> m_mapping = new StringKeyCollection<Pdf>();
        private int m_totalPageCount;
        #endregion
    }
}
