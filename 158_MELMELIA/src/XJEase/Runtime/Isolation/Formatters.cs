using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading;
using MELMELIA.Runtime.Output;
using ProtoBuf;

namespace MELMELIA.XJEase.Runtime.Isolation
{
    /// <summary>
    /// The formatters whose reports have been sent to the client, kept by id on the server side so
    /// the client can later ask for their snippets (see ISnippetServer) and then release them.
    /// </summary>
    internal class FormatterCollection
    {
        private readonly ConcurrentDictionary<string, IHtmlFormatter> m_formatters = new ConcurrentDictionary<string, IHtmlFormatter>();
        private int m_nextId;

        /// <summary>Keeps the formatter and returns the id it is known by.</summary>
        public string Add(IHtmlFormatter formatter)
        {
            string id = Interlocked.Increment(ref m_nextId).ToString(System.Globalization.CultureInfo.InvariantCulture);
            m_formatters[id] = formatter;
            return id;
        }

        /// <summary>The formatter with this id, or null when there is none (or it was released).</summary>
        public IHtmlFormatter this[string id] => id != null && m_formatters.TryGetValue(id, out var formatter) ? formatter : null;

        public void Release(string id)
        {
            if (id != null)
                m_formatters.TryRemove(id, out _);
        }
    }

    /// <summary>
    /// What the client receives in place of a formatter from the isolated runtime: the report's
    /// contents, the keys of its snippets and the id under which the server keeps the formatter.
    /// </summary>
    [ProtoContract(SkipConstructor = true)]
    internal class HtmlFormatterStub : IHtmlFormatter
    {
        public HtmlFormatterStub(IHtmlFormatter formatter, string id)
        {
            FormatterId = id;
            Inline = formatter.Inline;
            PlainContent = formatter.PlainContent;
            HtmlContent = formatter.HtmlContent;
            HtmlLines = formatter.HtmlLines;
            ExtraXml = formatter.ExtraXml;
            SnippetKeys = formatter.Snippets?.Select(s => s.Key).ToList() ?? new List<string>();
        }

        [ProtoMember(1)]
        public string FormatterId { get; private set; }
        [ProtoMember(2)]
        public bool Inline { get; private set; }
        [ProtoMember(3)]
        public string PlainContent { get; private set; }
        [ProtoMember(4)]
        public string HtmlContent { get; private set; }
        [ProtoMember(5)]
        public int HtmlLines { get; private set; }
        [ProtoMember(6)]
        public string ExtraXml { get; private set; }
        [ProtoMember(7)]
        public List<string> SnippetKeys { get; private set; }

        /// <summary>The server that keeps the formatter; set by the client when the stub arrives.</summary>
        public ISnippetServer Server { get; set; }

        private Dictionary<string, List<string>> m_fetched;

        // The circuit elements stay with the formatter on the server.
        public IEnumerable<DeviceDescriptor> CircuitElementDevices => Enumerable.Empty<DeviceDescriptor>();
        public IEnumerable<PinDescriptor> CircuitElementPins => Enumerable.Empty<PinDescriptor>();
        public IEnumerable<NetDescriptor> CircuitElementNets => Enumerable.Empty<NetDescriptor>();

        /// <summary>The snippets: fetched ones from the copy taken by <see cref="Fetch"/>, the others from the server when shown.</summary>
        public IEnumerable<SnippetEntry> Snippets =>
            (SnippetKeys ?? new List<string>()).Select(key => new SnippetEntry(key, () => GetSnippet(key)));

        private IEnumerable<string> GetSnippet(string key)
        {
            var fetched = m_fetched;
            if (fetched != null)
                return fetched.TryGetValue(key, out var lines) ? lines : Enumerable.Empty<string>();
            return Server?.GetSnippet(FormatterId, key) ?? Enumerable.Empty<string>();
        }

        /// <summary>Copies every snippet from the server, then lets the server release the formatter.</summary>
        public void Fetch()
        {
            var server = Server;
            if (server == null || m_fetched != null)
                return;
            m_fetched = (SnippetKeys ?? new List<string>()).Distinct().ToDictionary(key => key, key => server.GetSnippet(FormatterId, key));
            server.ReleaseFormatter(FormatterId);
        }
    }

    /// <summary>
    /// Formatter stubs waiting to take their snippets from the server. While enabled (between
    /// sessions) a worker fetches them in arrival order; while disabled (in a session) they wait.
    /// </summary>
    internal class HtmlFormatterStubQueue
    {
        private readonly Queue<HtmlFormatterStub> m_queue = new Queue<HtmlFormatterStub>();
        private bool m_enabled = true;
        private bool m_working;

        public bool Enabled
        {
            get { lock (m_queue) return m_enabled; }
            set
            {
                lock (m_queue)
                {
                    m_enabled = value;
                    StartWorker();
                    Monitor.PulseAll(m_queue);
                }
            }
        }

        public void Add(HtmlFormatterStub stub)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(stub);
                StartWorker();
            }
        }

        public void Clear()
        {
            lock (m_queue)
            {
                m_queue.Clear();
                Monitor.PulseAll(m_queue);
            }
        }

        /// <summary>Waits until the queued stubs are fetched (or the queue is disabled); false on timeout.</summary>
        public bool WaitForCompletion(TimeSpan timeout)
        {
            var deadline = DateTime.UtcNow + timeout;
            lock (m_queue)
            {
                while (m_working || (m_enabled && m_queue.Count > 0))
                {
                    var remaining = deadline - DateTime.UtcNow;
                    if (remaining <= TimeSpan.Zero)
                        return false;
                    Monitor.Wait(m_queue, remaining);
                }
                return true;
            }
        }

        // Called under the lock.
        private void StartWorker()
        {
            if (m_working || !m_enabled || m_queue.Count == 0)
                return;
            m_working = true;
            ThreadPool.QueueUserWorkItem(_ => Work());
        }

        private void Work()
        {
            while (true)
            {
                HtmlFormatterStub stub;
                lock (m_queue)
                {
                    if (!m_enabled || m_queue.Count == 0)
                    {
                        m_working = false;
                        Monitor.PulseAll(m_queue);
                        return;
                    }
                    stub = m_queue.Dequeue();
                }

                try
                {
                    stub.Fetch();
                }
                catch (RemotingException)
                {
                    // The runtime has ended; its snippets are gone.
                }
                catch (AppDomainUnloadedException)
                {
                }
            }
        }
    }
}
