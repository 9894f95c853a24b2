/*
 * Formats a reference to one or more runtime net links as text or as an HTML link built by
 * OutputHtml.MakeNetsLink, and reports the underlying nets as circuit elements. When no text is
 * given and a single link groups several nets, the name is expanded with the member net names.
 * Links are made only when a viewer is available, and for more than one link only if multiple
 * viewing is allowed as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime.Output
{
    public class NetLinkFormatter : LinkFormatter
    {
        public NetLinkFormatter(String text, List<RTNetLink> nets)
        {
            m_text = text;
            m_nets = nets;
        }

        public override String PlainContent
        {
            get
            {
                // Without explicit text, the text comes from the first net link, and First needs
                // the list to be non-empty.
                if (String.IsNullOrEmpty(m_text))
                {
                    RTNetLink net = m_nets.First();
                    // A link grouping more than one net lists them all, e.g. "BUS [A, B]" for link
                    // BUS over nets A and B.
                    if (net.Nets.Count() > 1)
                    {
                        return ExpandedNetText;
                    }
                    else
                    {
                        return net.DisplayName;
                    }
                }
                else
                {
                    return m_text;
                }
            }
        }

        public override String HtmlContent
        {
            get
            {
                RTNetLink linkedNet;

                if (m_nets.Count == 1)
                {
                    if (IsViewerAvailable)
                    {
                        // For a single grouping link with no explicit text, the bare display name
                        // and the expanded text are both passed to MakeNetsLink.
                        if (ExpandableText)
                        {
                            linkedNet = m_nets.First();
                            return OutputHtml.MakeNetsLink(linkedNet.DisplayName, ExpandedNetText, new[] { linkedNet });
                        }
                        else
                        {
                            return OutputHtml.MakeNetsLink(PlainContent, m_nets);
                        }
                    }
                    else
                    {
                        return PlainContent.EscapeText();
                    }
                }
                else
                {
                    // CanViewMultipleNets is false whenever no viewer is available, so this check
                    // covers the viewer too.
                    if (CanViewMultipleNets)
                    {
                        return OutputHtml.MakeNetsLink(PlainContent, m_nets);
                    }
                    else
                    {
                        return PlainContent.EscapeText();
                    }
                }
            }
        }

        public override IEnumerable<NetDescriptor> CircuitElementNets
        {
            get
            {
                // Flattens every link to its member nets, identified by board name and net name;
                // Distinct drops nets that are reached through more than one link.
                return m_nets.SelectMany(n => n.Nets).Select(n => new NetDescriptor(n.Board.Name, n.Name)).Distinct();
            }
        }

        public override IEnumerable<DeviceDescriptor> CircuitElementDevices
        {
            get
            {
                return Enumerable.Empty<DeviceDescriptor>();
            }
        }

        public override IEnumerable<PinDescriptor> CircuitElementPins
        {
            get
            {
                return Enumerable.Empty<PinDescriptor>();
            }
        }

        private bool ExpandableText
        {
            get
            {
                // True only with no explicit text and exactly one link that groups two or more
                // nets; in that case PlainContent is the expanded text.
                return String.IsNullOrEmpty(m_text) && m_nets.Count == 1 && m_nets.First().Nets.Count() > 1;
            }
        }

        private String ExpandedNetText
        {
            get
            {
                RTNetLink net = m_nets.First();
                String names = String.Join(", ", net.Nets.Select(n => n.DisplayName));
                // The link name is followed by its member names in brackets, e.g. "BUS [A, B]".
                String text = String.Format("{0} [{1}]", net.DisplayName, names);
                return text;
            }
        }

        private readonly List<RTNetLink> m_nets;
        private readonly String m_text;
    }
}
