/*
 * Turns a list of active pins and an optional label into link content: plain text for text output,
 * and an anchor opening the pin menu for the encoded pins when the base class allows it. Each
 * pin's descriptor and display name are captured once at construction, so later changes to the
 * pins are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Runtime.Circuit;

namespace MELMELIA.Runtime.Output
{
	public class PinLinkFormatter : LinkFormatter
	{
		class PinInfo
		{
			public PinDescriptor Descriptor { get; }
			public string DisplayName { get; }

			public string BoardName => Descriptor.BoardName;
			public string ComponentRef => Descriptor.Device.Reference;
			public string PinNum => Descriptor.PinKey;


			public PinInfo(IActivePin pin)
			{
				Descriptor = pin.ToDescriptor();
				DisplayName = pin.DisplayName;
			}
		}

		private readonly List<PinInfo> m_pins;
		private readonly string m_text;

		public PinLinkFormatter(string text, List<IActivePin> pins)
		{
			m_text = text;
			m_pins = pins.ConvertAll(p => new PinInfo(p));
		}

		public override string PlainContent
		{
			get
			{
				// With no label the first pin's display name is used, or an empty string when the
				// list is empty.
				if(string.IsNullOrEmpty(m_text))
				{
					if(m_pins.Count == 0)
						return "";

					return m_pins[0].DisplayName;
				}

				return m_text;
			}
		}

		public override string HtmlContent
		{
			get
			{
				// One pin links only when a viewer is available; any other count, zero included,
				// links only when multiple nets can be viewed.
				if(m_pins.Count == 1)
				{
					if(IsViewerAvailable)
					{
						var pin = m_pins[0];
						var url = OutputHtml.EncodeLinkUrl(new[] { pin.Descriptor });
						return $"<a href=\"pin:{url}\" onmousedown=\"ShowPinMenu(event, '{url}')\">{Common.Html.EscapeText(PlainContent)}</a>";
					}

					return Common.Html.EscapeText(PlainContent);
				}

				if(CanViewMultipleNets)
				{
					var url = OutputHtml.EncodeLinkUrl(m_pins.Select(n => n.Descriptor));
					return $"<a href=\"pin:{url}\" onmousedown=\"ShowPinMenu(event, '{url}')\">{Common.Html.EscapeText(PlainContent)}</a>";
				}

				return Common.Html.EscapeText(PlainContent);
			}
		}

		public override IEnumerable<PinDescriptor> CircuitElementPins
		{
			// Descriptors are rebuilt from their parts and duplicates dropped by PinDescriptor
			// equality; no devices or nets are reported.
			get { return m_pins.Select(p => new PinDescriptor(p.BoardName, p.ComponentRef, p.PinNum)).Distinct(); }
		}

		public override IEnumerable<DeviceDescriptor> CircuitElementDevices
		{
			get { return Enumerable.Empty<DeviceDescriptor>(); }
		}

		public override IEnumerable<NetDescriptor> CircuitElementNets
		{
			get { return Enumerable.Empty<NetDescriptor>(); }
		}
	}
}
