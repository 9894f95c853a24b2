using System.IO;
using System.Reactive.Subjects;
using System.Text;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// One stage of the pipeline the generated C# passes through line by line: it observes the
    /// lines of the stage before it and passes (changed) lines on to its own observers.
    /// </summary>
    internal interface ISourcePipelineStage : IObserver<string>, IObservable<string>, IDisposable
    {
    }

    /// <summary>
    /// A text writer that hands each completed line to its observers; disposing it hands on a
    /// last unfinished line and then completes the sequence.
    /// </summary>
    internal class ObservableTextWriter : TextWriter, IObservable<string>
    {
        private readonly Subject<string> m_lines = new Subject<string>();
        private readonly StringBuilder m_line = new StringBuilder();
        private bool m_completed;

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            if (value == '\n')
            {
                EmitLine();
            }
            else if (value != '\r')
            {
                m_line.Append(value);
            }
        }

        public IDisposable Subscribe(IObserver<string> observer) => m_lines.Subscribe(observer);

        private void EmitLine()
        {
            string line = m_line.ToString();
            m_line.Clear();
            m_lines.OnNext(line);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !m_completed)
            {
                m_completed = true;
                if (m_line.Length > 0)
                {
                    EmitLine();
                }
                m_lines.OnCompleted();
                m_lines.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
