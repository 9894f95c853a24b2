/*
 * Holds one dock panel's layout as XML that the serializer stores under a Docking element.
 * SetDocking captures the layout from a panel, and LoadDocking rebuilds a panel from it through
 * the caller's content factory.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using MELMELIA.Docking;
using MELMELIA.Serialization;

namespace MELMELIA.Controls.Settings;

public class ApplicationDockingSettings : ICanSerialize
{
	[XmlElement("Docking")]
	public XElement? _Docking { get; set; }

	public void SetDocking(DockPanel panel)
	{
		List<DockPanel> panels = new List<DockPanel> { panel };
		XElement? dockingXML = null;
		XmlNode? x = DockPanel.Persistor.GetXml(panels);
		if (x != null)
		{
			dockingXML = XElement.Load(new XmlNodeReader(x));
		}

		if (dockingXML != null)
		{
			// The capture is wrapped in a MainForm element; when persistence yields nothing, the
			// stored layout is cleared rather than left stale.
			_Docking = new XElement("MainForm", dockingXML);
		}
		else
		{
			_Docking = null;
		}
	}

	public bool LoadDocking(DockPanel panel, Func<string, IDockContent?> deserializeHander)
	{
		return _Docking != null && panel.LoadFromXElement(_Docking, deserializeHander.Invoke);
	}
}
