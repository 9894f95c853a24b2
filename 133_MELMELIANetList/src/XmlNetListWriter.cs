using System.IO;
using System.Linq;
using System.Xml;
using MELMELIA.NetClasses;

namespace MELMELIA.NetList
{
	/// <summary>
	/// Writes a board as the MELMELIA XML netlist that XmlNetListImporter reads: its components
	/// with their BOM fields and unconnected pins, then its nets with their pins.
	/// </summary>
	public class XmlNetListWriter : IWriter
	{
		public void Write(NCBoard board, TextWriter outputStream)
		{
			var settings = new XmlWriterSettings { Indent = true, CloseOutput = false };
			using (var writer = XmlWriter.Create(outputStream, settings))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("NetList");
				WriteAttributes(writer);

				foreach (NCComponent component in board.Components)
				{
					WriteComponent(writer, component);
				}

				// Each unconnected pin has a net of its own; those pins are written with their
				// component instead.
				foreach (NCNet net in board.Nets.Where(n => n.Category != NetCategory.NotConnected))
				{
					writer.WriteStartElement("Net");
					writer.WriteAttributeString("Name", net.Name);
					foreach (NCPin pin in net.DirectlyConnectedPins)
					{
						writer.WriteStartElement("Pin");
						writer.WriteAttributeString("Component", pin.Component.Reference);
						writer.WriteAttributeString("Number", pin.PinNum);
						writer.WriteEndElement();
					}
					writer.WriteEndElement();
				}

				writer.WriteEndElement();
				writer.WriteEndDocument();
			}
		}

		/// <summary>
		/// Attributes of the root NetList element; none by default.
		/// </summary>
		protected virtual void WriteAttributes(XmlWriter writer)
		{
		}

		private static void WriteComponent(XmlWriter writer, NCComponent component)
		{
			writer.WriteStartElement("Component");
			writer.WriteAttributeString("Reference", component.Reference);

			foreach (BomFieldData data in component.Bom.BomFieldData.Where(d => !string.IsNullOrEmpty(d.Value)))
			{
				if (data.Field.Equals(BomField.Reference))
				{
					continue;
				}
				if (data.Field.Equals(BomField.Description))
				{
					writer.WriteElementString("Description", data.Value);
				}
				else if (data.Field.Equals(BomField.Value))
				{
					writer.WriteElementString("Value", data.Value);
				}
				else
				{
					writer.WriteStartElement("Bom");
					writer.WriteAttributeString("Field", data.Field.Name);
					writer.WriteString(data.Value);
					writer.WriteEndElement();
				}
			}

			// A pin that joins no net of the board, or only its own not-connected net, is
			// written as not connected.
			var notConnected = component.Pins.Where(p => p.Net == null || p.Net.Category == NetCategory.NotConnected).ToList();
			if (notConnected.Count > 0)
			{
				writer.WriteStartElement("NotConnectedPins");
				foreach (NCPin pin in notConnected)
				{
					writer.WriteStartElement("Pin");
					writer.WriteAttributeString("Number", pin.PinNum);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}
	}
}
