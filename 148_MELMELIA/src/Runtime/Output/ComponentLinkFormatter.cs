/*
 * Formats a reference to one or more runtime components as plain text or as an HTML link carrying
 * the components' descriptors. A link is emitted only when a viewer is available, and, for
 * anything other than exactly one component, only when multiple viewing is also allowed. Otherwise
 * the escaped plain text is returned. Only devices are reported as circuit elements; nets and pins
 * are always empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Collections;
using MELMELIA.NetClasses;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime.Output
{
    public class ComponentLinkFormatter : LinkFormatter
    {
        public ComponentLinkFormatter(String text, List<RTComponent> components)
        {
            m_text = text;
            // The caller's list is kept by reference and replaces the empty list from the field
            // initialiser, so later changes to it show in the output.
            m_components = components;
        }

        public override String PlainContent
        {
            get
            {
                // Explicit text wins. With no text, the first component's display name is used,
                // and an empty list gives an empty string.
                return String.IsNullOrEmpty(m_text) ?
                    (m_components.Count > 0 ? m_components.First().DisplayName : "") :
                    m_text;
            }
        }

        public override String HtmlContent
        {
            get
            {
                // A count of zero also falls into the multi-component branch below.
                if (m_components.Count == 1)
                {
                    if (IsViewerAvailable)
                    {
                        // The encoded descriptor is used both as the component: link target and as
                        // the argument to ShowComponentMenu on mouse down.
                        String url = OutputHtml.EncodeLinkUrl(new[] { m_components.First().ToDescriptor() });
                        return "<a href=\"component:" + url + "\" onmousedown=\"ShowComponentMenu(event, '" + url + "')\">" + PlainContent.EscapeText() + "</a>";
                    }
                    else
                    {
                        return PlainContent.EscapeText();
                    }
                }
                else
                {
                    // CanViewMultipleNets already requires IsViewerAvailable, so this branch needs
                    // no separate viewer check.
                    if (CanViewMultipleNets)
                    {
                        String url = OutputHtml.EncodeLinkUrl(m_components.Select(c => c.ToDescriptor()));
                        return "<a href=\"component:" + url + "\" onmousedown=\"ShowComponentMenu(event, '" + url + "')\">" + PlainContent.EscapeText() + "</a>";
                    }
                    else
                    {
                        return PlainContent.EscapeText();
                    }
                }
            }
        }

        public override IEnumerable<DeviceDescriptor> CircuitElementDevices
        {
            get
            {
                // Distinct drops repeated descriptors when the same component appears more than
                // once.
                return m_components.Select(c => c.ToDescriptor()).Distinct();
            }
        }

        public override IEnumerable<NetDescriptor> CircuitElementNets
        {
            get
            {
                return Enumerable.Empty<NetDescriptor>();
            }
        }

        public override IEnumerable<PinDescriptor> CircuitElementPins
        {
            get
            {
                return Enumerable.Empty<PinDescriptor>();
            }
        }

        private readonly List<RTComponent> m_components = new List<RTComponent>();
        private readonly String m_text;
    }
}
