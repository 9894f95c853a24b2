/*
 * Walks the pages of a PDF on a background task and adds each word to Words, with its page number
 * and translated coordinates taken from the PDFTron TextExtractor. Start launches the task, and
 * ForceStop sets a flag that the loop checks before each page and each word, then waits for the
 * task; Dispose calls ForceStop. Completed fires only when all pages have been read, not after an
 * early stop. The document keeps a read lock for the whole run.
 */
using System;
using System.Threading.Tasks;
using pdftron.PDF;
using MELMELIA.SchematicViewer.BusinessLayer.Search;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// Extracts text from a <see cref="PDFDoc"/>.
    /// </summary>
    internal class Extractor : IDisposable
    {
        public readonly WordCollection Words = new WordCollection();
        private readonly PDFDoc m_document;

        private Task m_task;
        private bool m_stop;
        private bool m_isDisposed;

        public Extractor(PDFDoc document)
        {
            m_document = document;
            IsRunning = false;
        }

        public event EventHandler Completed;

        public bool IsRunning { get; private set; }

        public void Start()
        {
            IsRunning = true;
            m_task = Task.Factory.StartNew(ExtractText);
        }

        public void ForceStop()
        {
            if (IsRunning)
            {
                m_stop = true;

                try
                {
                    WaitForCompletion();
                }
                catch (AggregateException)
                {
                    // Just suppress the TaskCanceledException.
                }
            }
        }

        public void WaitForCompletion()
        {
            if (IsRunning)
            {
                IsRunning = false;
                // Blocks the caller until the task ends, and any exception thrown by ExtractText
                // comes out here wrapped in an AggregateException.
                m_task.Wait();
            }
        }

        private void ExtractText()
        {
            try
            {
                m_document.LockRead();
                // Pages run from 1 to GetPageCount inclusive, matching the 1-based page numbers
                // stored in each SearchResult.
                for (int pageNumber = 1; pageNumber <= m_document.GetPageCount(); pageNumber++)
                {
                    if (m_stop)
                    {
                        return;
                    }

                    Page page = m_document.GetPage(pageNumber);

                    using (TextExtractor textExtractor = new TextExtractor())
                    {
                        textExtractor.Begin(page);

                        for (TextExtractor.Line line = textExtractor.GetFirstLine(); line.IsValid(); line = line.GetNextLine())
                        {
                            // Lines that have no words are skipped without starting a word walk.
                            if (line.GetNumWords() != 0)
                            {
                                for (TextExtractor.Word word = line.GetFirstWord(); word.IsValid(); word = word.GetNextWord())
                                {
                                    if (m_stop)
                                    {
                                        return;
                                    }

                                    double[] quad = word.GetQuad();
                                    Coordinates coordinates = Coordinates.TranslatePdfNetCoordinates(quad);
                                    // A word is dropped when TranslatePdfNetCoordinates maps its
                                    // quad to null.
                                    if (coordinates != null)
                                    {
                                        Words.Add(new SearchResult(pageNumber, word.GetString(), coordinates));
                                    }
                                }
                            }
                        }
                    }
                }

                Completed?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                // Runs on the early-stop returns and on exceptions as well, so the read lock does
                // not stay held.
                m_document.UnlockRead();
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // ForceStop runs only on the first explicit Dispose; later calls just leave the flag
            // set.
            if (!m_isDisposed & disposing)
            {
                ForceStop();
            }
            m_isDisposed = true;
        }
    }
}
