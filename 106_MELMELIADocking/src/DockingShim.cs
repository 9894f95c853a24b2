using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Lib = WeifenLuo.WinFormsUI.Docking;

namespace MELMELIA.Docking
{
    /// <summary>
    /// The dock panel of the MELMELIA applications: the DockPanel Suite panel, with the layout
    /// persistence the applications use (several panels' layouts in one XML node).
    /// </summary>
    public class DockPanel : Lib.DockPanel
    {
        private const string LayoutsElement = "DockPanels";
        private const string LayoutElement = "Layout";
        private const string NameAttribute = "Name";

        public DockPanel()
        {
            Theme = new PlainTheme();
            // Documents are docked windows, not MDI children (Mono's MDI cannot host them).
            DocumentStyle = Lib.DocumentStyle.DockingWindow;
        }

        /// <summary>
        /// The id and the content's own data of a persist string "Id,data" (the id normalised).
        /// </summary>
        public static (string id, string data) SplitPersistString(string persistString)
        {
            int comma = persistString?.IndexOf(',') ?? -1;
            return comma < 0
                ? (NormalisePersistId(persistString), "")
                : (NormalisePersistId(persistString.Substring(0, comma)), persistString.Substring(comma + 1));
        }

        private Lib.DockPanelSkin m_skin;

        /// <summary>The skin the form designers set; the panel's look comes from its theme.</summary>
        public new Lib.DockPanelSkin Skin
        {
            get => m_skin ?? Theme?.Skin;
            set => m_skin = value;
        }

        /// <summary>Redraws the active pane and document pane, so the active window shows as such.</summary>
        public void RefreshActiveWindow()
        {
            ActivePane?.Invalidate(true);
            ActiveDocumentPane?.Invalidate(true);
        }

        /// <summary>
        /// The id part of a persist string: the content's type name without its namespace, as the
        /// default persist string of a content is its full type name.
        /// </summary>
        public static string NormalisePersistId(string persistId)
        {
            if (string.IsNullOrEmpty(persistId))
                return persistId;
            string id = persistId.Trim();
            int dot = id.LastIndexOf('.');
            return dot >= 0 ? id.Substring(dot + 1) : id;
        }

        /// <summary>Saving the layouts of panels.</summary>
        public static class Persistor
        {
            /// <summary>The layouts of the panels, one element per panel named after it; null when there are no panels.</summary>
            public static XmlNode GetXml(IList<DockPanel> panels)
            {
                if (panels == null || panels.Count == 0)
                    return null;

                var root = new XElement(LayoutsElement);
                foreach (DockPanel panel in panels)
                {
                    using (var stream = new MemoryStream())
                    {
                        panel.SaveAsXml(stream, System.Text.Encoding.UTF8, true);
                        stream.Position = 0;
                        root.Add(new XElement(LayoutElement, new XAttribute(NameAttribute, panel.Name ?? ""), XElement.Load(stream)));
                    }
                }

                var doc = new XmlDocument();
                using (XmlReader reader = root.CreateReader())
                    doc.Load(reader);
                return doc.DocumentElement;
            }
        }

        /// <summary>
        /// Restores this panel's layout from XML made by <see cref="Persistor.GetXml"/> (possibly
        /// wrapped in other elements): the layout saved under this panel's name, else the first one.
        /// False if the XML holds no layout.
        /// </summary>
        public bool LoadFromXElement(XElement element, Lib.DeserializeDockContent deserializeContent)
        {
            var layouts = element.DescendantsAndSelf(LayoutElement).ToList();
            XElement layout = layouts.FirstOrDefault(l => (string)l.Attribute(NameAttribute) == (Name ?? ""))
                ?? layouts.FirstOrDefault();
            XElement panelXml = layout?.Elements().FirstOrDefault();
            if (panelXml == null)
                return false;

            using (var stream = new MemoryStream())
            {
                panelXml.Save(stream);
                stream.Position = 0;
                LoadFromXml(stream, deserializeContent);
            }
            return true;
        }
    }

    /// <summary>A dockable window of the MELMELIA applications.</summary>
    public class DockContent : Lib.DockContent
    {
        public DockContent()
        {
            // The tab's context menu is built afresh each time it opens, so that each content can
            // put its own entries in it.
            TabPageContextMenu = new System.Windows.Forms.ContextMenu();
            TabPageContextMenu.Popup += (s, e) =>
            {
                TabPageContextMenu.MenuItems.Clear();
                OnCreatingContextMenu(TabPageContextMenu, ToolTipText);
            };
        }

        private System.Windows.Forms.Form m_mdiParent;

        /// <summary>
        /// The form the window is a document of. The dock panel parents its documents itself (as MDI
        /// children only in its DockingMdi style), so the window is not made an MDI child here.
        /// </summary>
        public new System.Windows.Forms.Form MdiParent
        {
            get => base.MdiParent ?? m_mdiParent;
            set => m_mdiParent = value;
        }

        /// <summary>The id the layout is saved under: by default the content's type name.</summary>
        protected virtual string GetPersistId() => GetType().ToString();

        protected override string GetPersistString() => GetPersistId();

        /// <summary>Shows the window (on <paramref name="panel"/> when it is on no panel yet) and brings it forward.</summary>
        public void ShowAndEnsureVisible(Lib.DockPanel panel)
        {
            if (DockPanel == null)
                Show(panel);
            else
                Show();
            Activate();
        }

        /// <summary>Whether the window is docked in an auto-hide strip (shown only while hovered).</summary>
        public bool IsAutoHidden => Lib.DockHelper.IsDockStateAutoHide(DockState);

        /// <summary>
        /// Called as the tab's context menu opens; <paramref name="activeFileName"/> is the
        /// content's tool tip text, which documents set to their file's path.
        /// </summary>
        public virtual void OnCreatingContextMenu(System.Windows.Forms.ContextMenu menu, string activeFileName)
        {
        }
    }

    public static class DockHelper
    {
        public static bool IsAutoHideState(Lib.DockState state) => Lib.DockHelper.IsDockStateAutoHide(state);
    }

    // The skin classes the form designers name in this namespace.
    public class DockPanelSkin : Lib.DockPanelSkin { }
    public class AutoHideStripSkin : Lib.AutoHideStripSkin { }
    public class DockPaneStripSkin : Lib.DockPaneStripSkin { }
    public class DockPanelGradient : Lib.DockPanelGradient { }
    public class TabGradient : Lib.TabGradient { }
    public class DockPaneStripGradient : Lib.DockPaneStripGradient { }
    public class DockPaneStripToolWindowGradient : Lib.DockPaneStripToolWindowGradient { }
}
