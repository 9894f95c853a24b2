/*
 * Adapts a host net object to DesignerNetBase. The net's name is taken from its first signal, and
 * its pins, colour, line style and width are exposed by reading and writing the host object
 * directly. The colour and width setters change the schematic at once; only the host reference is
 * kept here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ViewDraw;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner.BusinessLayer.NetClasses
{
	public class DxDesignerNet : DesignerNetBase
	{
		private readonly IVdNet m_net;

		public DxDesignerNet(IVdNet net)
		{
			// Host lists are 1-based, so GetItem(1) is the first signal; a net whose first signal
			// name is null or blank is rejected.
			if (net == null || string.IsNullOrWhiteSpace(net.GetSignals().GetItem(1)))
			{
				throw new ArgumentException("Cannot create a net from this object.", nameof(net));
			}

			m_net = net;
			Name = net.GetSignals().GetItem(1);
		}

		public override bool IsPowerNet => IsPowerName();
		public override bool IsGroundNet => IsGroundName();
		/// <summary>
		/// Always exactly one id, the host net's own, which VdNetState reads with First().
		/// </summary>
		public override IEnumerable<string> LineIds => new string[] { m_net.Id.ToString() };

		public override IEnumerable<IDesignerPin> Pins
		{
			get
			{
				var connections = m_net.Connections();
				// Connections are 1-based and re-read on each enumeration. Connections lacking a
				// pin number or component refdes are skipped, matching DxDesignerPin's constructor
				// check so that constructor does not throw.
				for (var i = 1; i <= connections.Count; i++)
				{
					var connection = connections.Item(i) as IVdConnection;
					if (string.IsNullOrWhiteSpace(connection.CompPin?.Number)) continue;
					if (string.IsNullOrWhiteSpace(connection.CompPin?.Component?.Refdes)) continue;

					yield return new DxDesignerPin(connection);
				}
			}
		}

		public Color NetColour
		{
			get
			{
				var vdColour = m_net.GetObjectColor();
				// The three-argument FromArgb gives an opaque colour.
				return Color.FromArgb(vdColour.r, vdColour.g, vdColour.b);
			}
			set
			{
				var vdColour = new VdColor(value);
				m_net.SetObjectColor(vdColour);
			}
		}

		public VdLineStyle LineStyle
		{
			get => m_net.LineStyle;
			set => m_net.LineStyle = value;
		}

		public int LineWidth
		{
			get => m_net.Width;
			set => m_net.Width = value;
		}

		/// <summary>
		/// Read-only adapter that hands a Color to the host; its setters discard values, and alpha
		/// is not passed on.
		/// </summary>
		private class VdColor : IColor
		{
			private readonly Color m_colour;

			public VdColor(Color colour)
			{
				m_colour = colour;
			}

			public int r { get => m_colour.R; set { } }
			public int g { get => m_colour.G; set { } }
			public int b { get => m_colour.B; set { } }
		}
	}
}
