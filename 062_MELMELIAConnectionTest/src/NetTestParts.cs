using System.Collections.Generic;
using System.Linq;
using System.Net;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Output;

namespace MELMELIA.ConnectionTest
{
    /// <summary>Board types of the cable adaptors whose pins a net test may drive.</summary>
    internal static class Cable
    {
        internal static class Adaptor
        {
            internal static class Type
            {
                public const BoardType XJ500V1 = BoardType.XJLink2;
                public const BoardType XJ500V2 = BoardType.XJLink2_Pins;
            }
        }
    }
}

namespace MELMELIA.ConnectionTest.NetTest
{
    /// <summary>A heading in the net test output; level 1 is the largest.</summary>
    public class NetTestFormatter : IHtmlFormatter
    {
        private readonly int m_level;
        private readonly string m_text;

        public NetTestFormatter(int level, string text)
        {
            m_level = level;
            m_text = text;
        }

        public bool Inline => false;
        public string PlainContent => m_text;
        public string HtmlContent => $"<h{m_level}>{WebUtility.HtmlEncode(m_text.Trim())}</h{m_level}>";
        public int HtmlLines => 1;
        public IEnumerable<DeviceDescriptor> CircuitElementDevices => Enumerable.Empty<DeviceDescriptor>();
        public IEnumerable<PinDescriptor> CircuitElementPins => Enumerable.Empty<PinDescriptor>();
        public IEnumerable<NetDescriptor> CircuitElementNets => Enumerable.Empty<NetDescriptor>();
        public string ExtraXml => string.Empty;
        public IEnumerable<SnippetEntry> Snippets => Enumerable.Empty<SnippetEntry>();
    }
}
