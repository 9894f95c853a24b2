/*
 * Holds one keyed dock layout as XML for project settings. LoadDocking rebuilds a panel from the
 * held XML using the content factory given at construction. StoreSettings captures fresh XML from
 * panels only after CanUpdateSettings(true) has been called. SerialiseSettings returns whatever
 * XML is currently held, either the constructor's or the last stored capture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using MELMELIA.Collections;
using MELMELIA.Docking;

namespace MELMELIA.Controls.Settings
{
	public class DockPanelSettings: IProjectSetting, IHasKey
	{
		public string Key { get; private set; }

		private readonly DeserializeDockContent m_deserializeDockContentHandler;
		private XElement? m_serialisedDockSettings;
		private bool m_canUpdateSettings;

		public DockPanelSettings(string settingKey, XElement? dockSettings, Func<string, IDockContent?> getContentFromPersistString)
		{
			Key = settingKey;

			m_serialisedDockSettings = dockSettings;
			m_deserializeDockContentHandler = getContentFromPersistString.Invoke;
		}

		public void CanUpdateSettings(bool canUpdate)
		{
			m_canUpdateSettings = canUpdate;
		}

		public bool LoadDocking(DockPanel panel)
		{
			// With no held XML this returns false without touching the panel.
			return m_serialisedDockSettings != null && panel.LoadFromXElement(m_serialisedDockSettings, m_deserializeDockContentHandler);
		}

		public void StoreSettings(IEnumerable<DockPanel> panels)
		{
			if (m_canUpdateSettings)
			{
				// The capture is wrapped in an element named by Key, so Key must be a valid XML
				// name; when persistence yields nothing, the element is left empty.
				m_serialisedDockSettings = new XElement(Key, GetDockingXML(panels));
			}
		}

		public void StoreSettings(params DockPanel[] panels)
		{
			StoreSettings(panels.AsEnumerable());
		}

		public XElement? SerialiseSettings()
		{
			return m_serialisedDockSettings;
		}

		private XElement? GetDockingXML(IEnumerable<DockPanel> panels)
		{
			return m_deserializeDockContentHandler != null ? GetDockingXElement(panels) : null;
		}

		private XElement? GetDockingXElement(IEnumerable<DockPanel> panels)
		{
			XmlNode? x = DockPanel.Persistor.GetXml(panels.ToList());
			return x != null ? XElement.Load(new XmlNodeReader(x)) : null;
		}
	}
}
