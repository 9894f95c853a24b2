using System.Collections.Concurrent;
using System.Linq;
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

        // The circuit elements and snippet contents stay with the formatter on the server.
        public IEnumerable<DeviceDescriptor> CircuitElementDevices => Enumerable.Empty<DeviceDescriptor>();
        public IEnumerable<PinDescriptor> CircuitElementPins => Enumerable.Empty<PinDescriptor>();
        public IEnumerable<NetDescriptor> CircuitElementNets => Enumerable.Empty<NetDescriptor>();
        public IEnumerable<SnippetEntry> Snippets => Enumerable.Empty<SnippetEntry>();
    }
}
