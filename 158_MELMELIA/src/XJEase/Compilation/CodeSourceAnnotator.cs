using System;
using System.Reactive.Subjects;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation
{
    internal class CodeSourceAnnotator : ISourcePipelineStage
    {
        public CodeSourceAnnotator(RootIoContext ioContext)
        {
            m_ioContext = ioContext;
        }

        #region Disposal

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                m_output.Dispose();
            }

            m_isDisposed = true;
        }

        #endregion


        private void ProcessLine(string line)
        {
            string outLine = null;
            string trimLine = line.Trim();

            FileLocation loc = CodeFormatting.ExtractFileLocation(line);
            if (!loc.IsEmpty)
            {
                string relPath = m_ioContext.GetPathRelativeToProject(loc.FileName);
                m_outputLocation = new FileLocation(relPath, loc.LineNumber - 1);
            }
            else if (trimLine.StartsWith("#line"))
            {
                // A #line with no extractable location stops annotation until a new location
                // appears; it is tested only after extraction has failed.
                m_outputLocation = FileLocation.Empty;
            }
            else if (trimLine.StartsWith(XJEaseCodeAttributeLine))
            {
                // Attribute lines consume a source line number but are not annotated.
                m_outputLocation = new FileLocation(m_outputLocation.FileName, m_outputLocation.LineNumber + 1);
                // Clearing the last location stops the next line from being flagged as going
                // backwards.
                m_lastLocation = FileLocation.Empty;
            }
            else if (trimLine.Length == 0 || trimLine == "{")
            {
                // Blank and lone-brace lines also advance the count yet keep the plain margin.
                m_outputLocation = new FileLocation(m_outputLocation.FileName, m_outputLocation.LineNumber + 1);
            }
            else if (!m_outputLocation.IsEmpty)
            {
                m_outputLocation = new FileLocation(m_outputLocation.FileName, m_outputLocation.LineNumber + 1);
                string locStr = m_outputLocation.ToString();
                // A "!" after the location marks a line whose source line is earlier than the
                // previous annotated line in the same file.
                if (PathUtils.PathsEqual(m_outputLocation.FileName, m_lastLocation.FileName)
                        && m_outputLocation.LineNumber < m_lastLocation.LineNumber)
                {
                    locStr += '!';
                }
                else
                {
                    locStr += ' ';
                }
                // Long locations keep their right-hand end, so the line number survives and the
                // path is cut from the left.
                if (locStr.Length > LocationWidth)
                    locStr = locStr.Substring(locStr.Length - LocationWidth);
                // The format gives 3 + 26 + 3 = 32 columns, the same width as EmptyMargin, so
                // annotated and plain lines stay aligned; e.g. a 10-character location is padded
                // on the left with 16 spaces.
                outLine = String.Format(LocationFormat, locStr, line);

                // Only annotated lines update the last location used for the backwards check.
                m_lastLocation = m_outputLocation;
            }

            if (outLine == null)
                outLine = EmptyMargin + line;
            m_output.OnNext(outLine);
        }

        #region IObserver<string>, IObservable<string>

        public void OnCompleted()
        {
            m_output.OnCompleted();
        }

        public void OnError(Exception error)
        {
            m_output.OnError(error);
        }

        public void OnNext(string value)
        {
            ProcessLine(value);
        }

        public IDisposable Subscribe(IObserver<string> observer)
        {
            return m_output.Subscribe(observer);
        }

        #endregion

        private const int LocationWidth = 26;
        private static readonly string EmptyMargin = new string(' ', 32);
        private static readonly string LocationFormat = string.Format("/* {{0,{0}}}*/ {{1}}", LocationWidth);
        private static readonly string XJEaseCodeAttributeLine = string.Format("[{0}(", typeof(XJEaseCodeAttribute).FullName);

        private readonly RootIoContext m_ioContext;
        private bool m_isDisposed;
        private readonly Subject<string> m_output = new Subject<string>();

        private FileLocation m_outputLocation;
        private FileLocation m_lastLocation;
    }
}
