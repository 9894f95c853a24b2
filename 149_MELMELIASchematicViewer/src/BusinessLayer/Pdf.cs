/*
 * Record of one PDF: its path, page count and a range, with the path also serving as its lookup
 * key.
 */
using MELMELIA.Collections;
using MELMELIA.Common;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    class Pdf : IHasKey
    {
        public Pdf(string path, int pageCount, ItemRange<int> documentRange)
        {
            Path = path;
            PageCount = pageCount;
            Key = path;
            DocumentRange = documentRange;
        }

        public string Path { get; private set; }
        public int PageCount { get; private set; }
        /// <summary>
        /// This is the only property with a public setter, so the range can be reassigned while the
        /// path, page count and key stay fixed.
        /// </summary>
        public ItemRange<int> DocumentRange { get; set; }

        #region IHasKey Members

        //Saves a key when searching for the Pdf
        public string Key { get; private set; }

        #endregion
    }
}
