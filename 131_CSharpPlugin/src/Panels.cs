using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using RT_ClientServerInterface;

namespace CSharpPlugin
{
    /// <summary>
    /// Host panel form showing one WPF view (the tree panel or the view configuration).
    /// </summary>
    public class MultiBoardAssemblyPanelForm : DXP.ServerPanelForm
    {
        private readonly ElementHost host = new ElementHost { Dock = DockStyle.Fill };

        public MultiBoardAssemblyPanelForm()
        {
            Controls.Add(host);
        }

        public System.Windows.UIElement View => host.Child;

        public void SetView(System.Windows.UIElement view)
        {
            host.Child = view;
        }
    }
}

namespace CSharpPlugin.Panels
{
    /// <summary>
    /// One panel per document, created on first request by the registered factory and kept until
    /// the document releases it.
    /// </summary>
    public class DocumentViewPanelCache
    {
        private readonly Func<IServerDocument, IServerView> createView;
        private readonly Dictionary<IServerDocument, IServerView> views = new Dictionary<IServerDocument, IServerView>();

        public DocumentViewPanelCache(string panelId, Func<IServerDocument, IServerView> createView)
        {
            PanelId = panelId;
            this.createView = createView;
        }

        public string PanelId { get; }

        public IServerView GetView(IServerDocument document)
        {
            IServerView view;
            if (!views.TryGetValue(document, out view))
            {
                view = createView(document);
                views.Add(document, view);
            }
            return view;
        }

        public void ReleaseView(IServerDocument document)
        {
            IServerView view;
            if (views.TryGetValue(document, out view))
            {
                views.Remove(document);
                (view as MultiBoardAssemblyPanelView)?.Release();
                (view as IDisposable)?.Dispose();
            }
        }
    }
}

namespace CSharpPlugin.Utils
{
    /// <summary>
    /// Which modifier key makes the mouse wheel zoom or scroll, from the host's system preferences
    /// (section "MouseWheel"; by default Ctrl zooms, Shift scrolls sideways, no key scrolls up/down).
    /// </summary>
    public class PreferencesService
    {
        public Keys MouseWheelZoomModifier { get; private set; } = Keys.Control;
        public Keys MouseWheelHorizontalScrollModifier { get; private set; } = Keys.Shift;
        public Keys MouseWheelVerticalScrollModifier { get; private set; } = Keys.None;

        public void UpdateMouseWheelModifiers()
        {
            var reader = DXP.GlobalVars.Client?.GetClientAPI()?.GetOptionsManager()?.GetOptionsReader("Client", string.Empty);
            if (reader == null)
                return;
            MouseWheelZoomModifier = Read(reader, "Zoom", MouseWheelZoomModifier);
            MouseWheelHorizontalScrollModifier = Read(reader, "HorizontalScroll", MouseWheelHorizontalScrollModifier);
            MouseWheelVerticalScrollModifier = Read(reader, "VerticalScroll", MouseWheelVerticalScrollModifier);
        }

        private static Keys Read(IOptionsReader reader, string name, Keys current)
        {
            Keys value;
            return Enum.TryParse(reader.ReadString("MouseWheel", name, current.ToString()), out value) ? value : current;
        }
    }
}
