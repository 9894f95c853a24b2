using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    /// <summary>
    /// A receiver of channel text. Disposing it detaches it from every channel it was redirected to.
    /// </summary>
    public sealed class OutputDest : IDisposable
    {
        private readonly OutputDestHandler m_handler;
        private readonly List<OutputSource> m_sources = new List<OutputSource>();

        public OutputDest(OutputDestHandler handler)
        {
            m_handler = handler;
        }

        public static OutputDest StdOutput { get; } = new OutputDest(text => Console.Out.Write(text));
        public static OutputDest StdError { get; } = new OutputDest(text => Console.Error.Write(text));
        public static OutputDest DebugLog { get; } = new OutputDest(text => StandardLogFile.Debug?.Write(text));
        public static OutputDest ErrorLog { get; } = new OutputDest(text => StandardLogFile.Error?.Write(text));

        /// <summary>
        /// Sends the channel's text here; with <paramref name="exclusive"/> the channel's other
        /// destinations are dropped.
        /// </summary>
        public void Redirect(OutputSource source, bool exclusive)
        {
            source.Attach(this, exclusive);
            lock (m_sources)
                m_sources.Add(source);
        }

        internal void Receive(string text)
        {
            m_handler(text);
        }

        public void Dispose()
        {
            lock (m_sources)
            {
                foreach (var source in m_sources)
                    source.Detach(this);
                m_sources.Clear();
            }
        }
    }
}
