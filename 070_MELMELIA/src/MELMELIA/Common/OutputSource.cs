using System;
using System.Collections.Generic;

namespace MELMELIA.Common
{
    /// <summary>
    /// One of the standard text channels (print, error, log, debug, warning). Text written to a
    /// channel goes to every <see cref="OutputDest"/> redirected to it.
    /// </summary>
    public sealed class OutputSource
    {
        private readonly object m_lock = new object();
        private List<OutputDest> m_dests = new List<OutputDest>();

        /// <param name="index">Channel number: 0 print, 1 error, 2 log, 3 debug, 4 warning.</param>
        /// <param name="standard">Connect the channel to its default destinations.</param>
        internal OutputSource(uint index, bool standard)
        {
            Index = index;
            if (standard)
            {
                switch (index)
                {
                    case 0:
                        m_dests.Add(OutputDest.StdOutput);
                        break;
                    case 1:
                    case 4:
                        m_dests.Add(OutputDest.StdError);
                        m_dests.Add(OutputDest.ErrorLog);
                        break;
                    default:
                        m_dests.Add(OutputDest.DebugLog);
                        break;
                }
            }
        }

        public uint Index { get; }

        public static OutputSource Print { get; } = Module1.CreateOutputSourceIndex0();
        public static OutputSource Error { get; } = Module1.CreateOutputSourceIndex1();
        public static OutputSource Log { get; } = Module1.CreateOutputSourceIndex2();
        public static OutputSource Debug { get; } = Module1.CreateOutputSourceIndex3();
        public static OutputSource Warning { get; } = Module1.CreateOutputSourceIndex4();

        public void Write(string text)
        {
            OutputDest[] dests;
            lock (m_lock)
                dests = m_dests.ToArray();
            foreach (var dest in dests)
                dest.Receive(text);
        }

        public void Write(string format, params object[] args)
        {
            Write(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        public void WriteLine(string text)
        {
            Write(text + "\r\n");
        }

        public void WriteLine(string format, params object[] args)
        {
            WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
        }

        /// <summary>Snapshot of the destinations, for <see cref="RestoreConfiguration"/>.</summary>
        public object SaveConfiguration()
        {
            lock (m_lock)
                return m_dests.ToArray();
        }

        public void RestoreConfiguration(object configuration)
        {
            lock (m_lock)
                m_dests = new List<OutputDest>((OutputDest[])configuration);
        }

        internal void Attach(OutputDest dest, bool exclusive)
        {
            lock (m_lock)
            {
                if (exclusive)
                    m_dests.Clear();
                if (!m_dests.Contains(dest))
                    m_dests.Add(dest);
            }
        }

        internal void Detach(OutputDest dest)
        {
            lock (m_lock)
                m_dests.Remove(dest);
        }
    }
}
