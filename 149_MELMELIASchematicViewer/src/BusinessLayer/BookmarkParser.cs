using System;
using pdftron.PDF;
using MELMELIA.SchematicViewer.BusinessLayer.PDFParsing.Bookmarks;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;

namespace MELMELIA.SchematicViewer.BusinessLayer
{
    /// <summary>
    /// Asynchronously reads and parses a <see cref="PDFDoc"/>'s bookmarks.
    /// </summary>
    /// <remarks><para>For the time being, this will only read documents crated by Melnotro.</para></remarks>
    internal class BookmarkParser : IDisposable
    {
        #region Constructor

        /// <summary>
        /// Creates a new <see cref="BookmarkParser"/> object.
        /// </summary>
        public BookmarkParser()
        {
            // Result is never null, even before any document has been parsed.
            m_result = new BookmarkParseResult();
        }

        /// <summary>
        /// Creates a new <see cref="BookmarkParser"/> object.
        /// </summary>
        /// <remarks>The <paramref name="document"/> will be started parsing immediately.</remarks>
        public BookmarkParser(PDFDoc document) : this()
        {
            Add(document);
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the first explicit dispose stops work; later calls just keep the flag set.
            if (!m_isDisposed & disposing)
            {
                ForceStop();
            }
            m_isDisposed = true;
        }

        #endregion

        #region Public Interface

        public event EventHandler<PDFDoc> ParsingFinished;

        /// <summary>
        /// Gets the results of the bookmark parsing.
        /// </summary>
        /// <remarks>If called when a parse is in progress, this property will block until parsing is complete.</remarks>
        public BookmarkParseResult Result
        {
            get
            {
                // Reading the result waits for the running parse, so it must not be read from the
                // parse thread itself or it will block on its own task.
                WaitForCompletion();
                return m_result;
            }
        }

        /// <summary>
        /// Adds this <paramref name="document"/> to the queue of <see cref="PDFDoc"/>'s to be parsed.
        /// </summary>
        public void Add(PDFDoc document)
        {
            // Only Melnotro-made documents are queued; others are reported finished at once so
            // listeners still get one event per document.
            if (document.GetCreator() == PdfCreator.Melnotro)
            {
                lock (m_queueLock)
                {
                    m_toParseQueue.Enqueue(document);                
                }
            }
            else
            {
                ParsingFinished?.Invoke(this, document);
            }
            // Called on every add so an idle parser picks up the new document straight away.
            HandleQueue();
        }

        public bool IsRunning { get; private set; }

        #endregion

        #region Implementation

        private readonly Queue<PDFDoc> m_toParseQueue = new Queue<PDFDoc>();
        private readonly CancellationTokenSource m_tokenSource = new CancellationTokenSource();
        private readonly object m_queueLock = new object();

        private Task m_parseTask;
        private BookmarkParseResult m_result;
        private bool m_isDisposed;

        private void HandleQueue()
        {
            PDFDoc document = null;
            lock (m_queueLock)
            {
                // One document is parsed at a time; the continuation calls back here to take the
                // next one.
                if (IsRunning || m_toParseQueue.Count == 0)
                {
                    return;
                }

                document = m_toParseQueue.Dequeue();
                if (document == null)
                {
                    return;
                }
            }

            // The reader receives the current result, which blocks until any earlier parse is
            // done.
            MelnotroBookmarkReader reader = new MelnotroBookmarkReader(Result);

            IsRunning = true;
            // Each finished parse chains back into HandleQueue, draining the queue in order.
            m_parseTask = Task.Run(() => ParseDocument(reader, document), m_tokenSource.Token).ContinueWith(_ => HandleQueue(), m_tokenSource.Token);
        }

        private void ParseDocument(IBookmarkReader reader, PDFDoc document)
        {
            try
            {
                Bookmark firstBookmark = document.GetFirstBookmark();
                // The whole result is replaced by this document's parse.
                m_result = reader.Parse(firstBookmark, m_tokenSource.Token);
            }
            finally
            {
                IsRunning = false;
                m_parseTask = null;

                // Raised on the worker thread, so handlers that touch the UI must marshal back.
                ParsingFinished?.Invoke(this, document);
            }
        }

        private void ForceStop()
        {
            if (!IsRunning)
            {
                return;
            }

            try
            {
                // Queued documents are dropped before cancelling so the continuation finds nothing
                // left to start.
                m_toParseQueue.Clear();
                m_tokenSource.Cancel();
                WaitForCompletion();
            }
            catch (AggregateException)
            {
                // Just suppress the TaskCanceledException.
            }
            finally
            {
                // The token source is disposed here, so no document can be parsed after a forced
                // stop.
                m_tokenSource.Dispose();
            }
        }

        private void WaitForCompletion()
        {
            if (IsRunning)
            {
                // The flag is cleared before waiting, so a second caller returns at once instead
                // of waiting again.
                IsRunning = false;
                m_parseTask?.Wait();
            }
        }

        #endregion
    }
}
