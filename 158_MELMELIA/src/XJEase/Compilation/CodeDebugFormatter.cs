/*
 * Filters a stream of generated source lines: each line arrives through OnNext and passes through
 * the state machine in ProcessLine. Kept lines are republished in order to subscribers through a
 * Subject. A blank line is held in a deferred list until the next line decides whether it is
 * dropped along with the #line directives after it. Every line whose trimmed text starts with
 * "#line" is left out of the output. OnCompleted or Dispose releases a blank still held at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Text;

using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Post-processes generated code so that only lines that can cause breakpoints have
    /// preprocessor line directives attached to them.
    /// </summary>
    internal class CodeDebugFormatter : ISourcePipelineStage
    {
        public CodeDebugFormatter()
        { }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Emits any held-back blank before the subject is disposed; subscribers get no
            // OnCompleted from this path.
            if (!m_isDisposed && disposing)
            {
                Flush();
                m_output.Dispose();
            }
        }

        private void ProcessLine(string line)
        {
            string trimmed = line.Trim();

            switch (m_state)
            {
                case State.Start:
                    if (trimmed.Length == 0)
                    {
                        m_deferred.Add(line);
                        m_state = State.SeenBlank;
                        return;
                    }
                    break;

                case State.SeenBlank:
                    if (trimmed == "#line default")
                    {
                        m_state = State.SeenHashLineDefault;
                        return;
                    }
                    else if (!CodeFormatting.ExtractFileLocation(trimmed).IsEmpty)
                    {
                        // The blank before a file-location directive is discarded together with
                        // the directive.
                        m_deferred.Clear();
                        m_state = State.Start;
                        return;
                    }
                    break;

                case State.SeenHashLineDefault:
                    if (trimmed == "#line hidden")
                    {
                        m_deferred.Clear();
                        m_state = State.Start;
                        return;
                    }
                    break;
            }

            // Any line that did not complete a dropped sequence releases the held blank first, so
            // output order matches input order.
            FlushDeferredLines();

            // Directives that reach this point, such as a lone "#line default", are still
            // suppressed.
            if (!trimmed.StartsWith("#line"))
            {
                OutputLine(line);
            }

            m_state = State.Start;
        }

        private void OutputLine(string line)
        {
            m_output.OnNext(line);
        }

        private void FlushDeferredLines()
        {
            if (m_deferred.Count > 0)
            {
                foreach (var line in m_deferred)
                {
                    OutputLine(line);
                }
                m_deferred.Clear();
            }
        }
        private void Flush()
        {
            FlushDeferredLines();
            if (m_buf.Length > 0)
            {
                string line = MELMELIA.Common.StringBuilderExtensions.Take(m_buf);
                ProcessLine(line);
            }
        }

        #region IObserver<string> implementation

        public void OnCompleted()
        {
            Flush();
            m_output.OnCompleted();
        }

        /// <summary>
        /// Errors are forwarded at once, and a deferred blank is not emitted.
        /// </summary>
        public void OnError(Exception error)
        {
            m_output.OnError(error);
        }

        public void OnNext(string value)
        {
            ProcessLine(value);
        }
        #endregion


        #region IObservable<string> implementation

        public IDisposable Subscribe(IObserver<string> observer)
        {
            return m_output.Subscribe(observer);
        }
        #endregion


        private enum State
        {
            Start,
            SeenBlank,
            SeenHashLineDefault,
            SeenHashLineHidden,
        }


        private bool m_isDisposed;
        private State m_state;
        private readonly Subject<string> m_output = new Subject<string>();
        private readonly StringBuilder m_buf = new StringBuilder();
        private readonly List<string> m_deferred = new List<string>();
    }
}
