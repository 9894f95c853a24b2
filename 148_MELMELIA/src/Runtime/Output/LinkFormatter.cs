/*
 * Base for inline link formatters. Subclasses supply the plain and HTML content and the circuit
 * elements they reference. This class fixes the IHtmlFormatter members that all links share:
 * inline, no HTML lines, no snippets and no extra XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Runtime;

namespace MELMELIA.Runtime.Output
{
    public abstract class LinkFormatter : IHtmlFormatter
    {
        public abstract String PlainContent { get; }
        public abstract String HtmlContent { get; }

        public bool IsViewerAvailable { get; set; }

        /// <summary>
        /// Reading gives true only when the viewer is available and the flag was set. Writing
        /// stores the flag alone, so it has no effect while no viewer is available.
        /// </summary>
        public bool CanViewMultipleNets
        {
            get { return IsViewerAvailable && m_canViewMultipleNets; }
            set { m_canViewMultipleNets = value; }
        }

        public bool Inline
        {
            get { return true; }
        }

        public int HtmlLines
        {
            get { return 0; }
        }


        public IEnumerable<SnippetEntry> Snippets
        {
            get { return Enumerable.Empty<SnippetEntry>(); }
        }

        public String ExtraXml
        {
            get { return ""; }
        }

        public abstract IEnumerable<DeviceDescriptor> CircuitElementDevices { get; }
        public abstract IEnumerable<NetDescriptor> CircuitElementNets { get; }
        public abstract IEnumerable<PinDescriptor> CircuitElementPins { get; }

        private bool m_canViewMultipleNets = false;
    }
}
