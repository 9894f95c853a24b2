/*
 * Loads an Eagle XML board file, finds the eagle/drawing/board element and builds nets and pins
 * from its signal and contactref entries, then BOM data from its element entries. The signal pass
 * must run first, because it fills seenComponents, and the element pass only handles elements that
 * some pin referred to.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;


namespace MELMELIA.NetList.Importers
{
	/// <summary>
	/// Importer of Eagle board XML files
	/// </summary>
	class EagleXmlImporter : NetListParserBase
	{
		#region NetListParserBase implementation
		public override string FormatDescription { get { return "Eagle XML"; } }

		public override bool IsBomCapable { get { return true; } }

		public override void Parse(IIoContext ioContext, string filename, NCBoard board)
		{
			base.Parse(ioContext, filename, board);
			XDocument doc = LoadDocument(ioContext, filename);

			XElement boardElement = doc.Elements("eagle")
				.Elements("drawing")
				.Elements("board").FirstOrDefault();
			// A file with no board element, such as a schematic-only drawing, is rejected here.
			if (boardElement == null)
				throw new ParseException("No board element found");

			// The part list is a list of element tags
			var components = boardElement.Elements("elements").Elements("element")
				.Select(element => (
					Name: GetAttr(element, "name")
					, Value: GetAttr(element, "value")
					, Package: GetAttr(element, "package")
				));
			// The signal list is a list of signal tags
			var signals =
				boardElement.Elements("signals").Elements("signal")
				.Select(signal => (
					Name: GetAttr(signal, "name")
					, Pins:
						(from c in signal.Elements("contactref")
							select (Component: GetAttr(c, "element"), PinNum: GetAttr(c, "pad")))
				 ));

			// The element and signal queries above are lazy LINQ queries, so no XML is read until
			// the loops below enumerate them.
			var seenComponents = new HashSet<string>();

			foreach (var signal in signals.Where(n => n.Name != null))
			{
				var pins = signal.Pins.ToList();
				// A signal with no contactref children creates no net at all.
				if (pins.Count > 0)
				{
					NCNet net = GetNet(signal.Name);
					// Contactrefs without an element or pad attribute are skipped, but the net is
					// already created, so a signal whose only contactref lacks a pad still yields
					// an empty net.
					foreach (var pin in signal.Pins.Where(p => p.Component != null && p.PinNum != null))
					{
						CreatePin(net, pin.Component, pin.PinNum);
						seenComponents.Add(pin.Component);
					}
				}
			}

			// Elements that no pin referenced, such as mounting holes, get no component and no BOM
			// entry.
			foreach (var component in components.Where(c => c.Name != null && seenComponents.Contains(c.Name)))
			{
				NCComponent cpt = GetComponent(component.Name);
				var bom = new ComponentBomData.Builder();
				if (component.Value != null)
					bom.AddValue(component.Value);
				if (component.Package != null)
					bom.Add(BomFields["Package"], component.Package);
				BomBuilder.Add(component.Name, bom.Build());
			}
		}
		#endregion

		/// <summary>
		/// A missing attribute gives null rather than throwing, and the Where filters above rely on
		/// this.
		/// </summary>
		string GetAttr(XElement element, XName name)
		{
			return element.Attribute(name)?.Value;
		}

		static XDocument LoadDocument(IIoContext ioContext, string filename)
		{
			try
			{
				// Only IOException is turned into ParseException here; errors from XDocument.Load
				// in malformed XML propagate as they are.
				using (Stream parsed = ioContext.Open(filename, FileMode.Open, FileAccess.Read, OpenOptions.Default))
					return XDocument.Load(parsed);
			}
			catch (IOException ex)
			{
				throw new ParseException(ex.Message, ex);
			}
		}
	}
}
