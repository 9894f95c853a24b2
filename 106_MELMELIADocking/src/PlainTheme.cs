using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Lib = WeifenLuo.WinFormsUI.Docking;

namespace MELMELIA.Docking
{
    /// <summary>
    /// The look of the applications' dock panels: a caption bar and a strip of text tabs per pane,
    /// drawn in the system colours. DockPanel Suite draws nothing without a theme.
    /// </summary>
    internal sealed class PlainTheme : Lib.ThemeBase
    {
        public PlainTheme()
        {
            Skin = new Lib.DockPanelSkin();
            Extender.DockPaneStripFactory = new Factory();
            Extender.DockPaneCaptionFactory = new Factory();
            Extender.AutoHideStripFactory = new Factory();
            Extender.AutoHideWindowFactory = new Factory();
            Extender.DockIndicatorFactory = new Factory();
            Extender.DockOutlineFactory = new Factory();
            Extender.DockPaneFactory = new Factory();
            Extender.DockPaneSplitterControlFactory = new Factory();
            Extender.DockWindowFactory = new Factory();
            Extender.FloatWindowFactory = new Factory();
            Extender.PaneIndicatorFactory = new Factory();
            Extender.PanelIndicatorFactory = new Factory();
            Extender.WindowSplitterControlFactory = new Factory();
        }

        /// <summary>Makes the library's own windows, panes and splitters, and this theme's strips, captions and drag feedback.</summary>
        private sealed class Factory : Lib.DockPanelExtender.IDockPaneStripFactory, Lib.DockPanelExtender.IDockPaneCaptionFactory, Lib.DockPanelExtender.IAutoHideStripFactory,
            Lib.DockPanelExtender.IAutoHideWindowFactory, Lib.DockPanelExtender.IDockIndicatorFactory, Lib.DockPanelExtender.IDockOutlineFactory,
            Lib.DockPanelExtender.IDockPaneFactory, Lib.DockPanelExtender.IDockPaneSplitterControlFactory, Lib.DockPanelExtender.IDockWindowFactory,
            Lib.DockPanelExtender.IFloatWindowFactory, Lib.DockPanelExtender.IPaneIndicatorFactory, Lib.DockPanelExtender.IPanelIndicatorFactory,
            Lib.DockPanelExtender.IWindowSplitterControlFactory
        {
            public Lib.DockPanel.AutoHideWindowControl CreateAutoHideWindow(Lib.DockPanel panel) => new Lib.DockPanel.AutoHideWindowControl(panel);
            public Lib.DockPanel.DockDragHandler.DockIndicator CreateDockIndicator(Lib.DockPanel.DockDragHandler dockDragHandler) => new Lib.DockPanel.DockDragHandler.DockIndicator(dockDragHandler);
            public Lib.DockOutlineBase CreateDockOutline() => new Outline();
            public Lib.DockPane CreateDockPane(IDockContent content, DockState visibleState, bool show) => new Pane(content, visibleState, show);
            public Lib.DockPane CreateDockPane(IDockContent content, Lib.FloatWindow floatWindow, bool show) => new Pane(content, floatWindow, show);
            public Lib.DockPane CreateDockPane(IDockContent content, Lib.DockPane previousPane, Lib.DockAlignment alignment, double proportion, bool show) => new Pane(content, previousPane, alignment, proportion, show);
            public Lib.DockPane CreateDockPane(IDockContent content, Rectangle floatWindowBounds, bool show) => new Pane(content, floatWindowBounds, show);
            public Lib.DockPane.SplitterControlBase CreateSplitterControl(Lib.DockPane pane) => new Lib.DockPane.SplitterControlBase(pane);
            public Lib.DockWindow CreateDockWindow(Lib.DockPanel dockPanel, DockState dockState) => new Window(dockPanel, dockState);
            public Lib.FloatWindow CreateFloatWindow(Lib.DockPanel dockPanel, Lib.DockPane pane) => new Float(dockPanel, pane);
            public Lib.FloatWindow CreateFloatWindow(Lib.DockPanel dockPanel, Lib.DockPane pane, Rectangle bounds) => new Float(dockPanel, pane, bounds);
            public Lib.DockPanel.IPaneIndicator CreatePaneIndicator(Lib.ThemeBase theme) => new Indicator(DockStyle.Fill);
            public Lib.DockPanel.IPanelIndicator CreatePanelIndicator(DockStyle style, Lib.ThemeBase theme) => new Indicator(style);
            public Lib.SplitterBase CreateSplitterControl(Lib.ISplitterHost host) => new Splitter();

            public Lib.DockPaneStripBase CreateDockPaneStrip(Lib.DockPane pane) => new PaneStrip(pane);
            public Lib.DockPaneCaptionBase CreateDockPaneCaption(Lib.DockPane pane) => new PaneCaption(pane);
            public Lib.AutoHideStripBase CreateAutoHideStrip(Lib.DockPanel panel) => new AutoHideStrip(panel);
        }

        private static int TextHeight => SystemFonts.MenuFont.Height + 6;

        /// <summary>The pane's tabs side by side, each as wide as its text; the active one highlighted.</summary>
        private sealed class PaneStrip : Lib.DockPaneStripBase
        {
            public PaneStrip(Lib.DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => TextHeight;

            protected override void EnsureTabVisible(IDockContent content)
            {
            }

            protected override Rectangle GetTabBounds(Tab tab)
            {
                int x = 0;
                using (var g = CreateGraphics())
                {
                    foreach (Tab t in Tabs)
                    {
                        int width = TextRenderer.MeasureText(g, t.Content.DockHandler.TabText ?? "", Font).Width + 12;
                        if (t == tab)
                            return new Rectangle(x, 0, width, Height);
                        x += width;
                    }
                }
                return Rectangle.Empty;
            }

            protected override int HitTest(Point point)
            {
                for (int i = 0; i < Tabs.Count; i++)
                {
                    if (GetTabBounds(Tabs[i]).Contains(point))
                        return i;
                }
                return -1;
            }

            public override GraphicsPath GetOutline(int index)
            {
                var path = new GraphicsPath();
                var bounds = index >= 0 && index < Tabs.Count ? GetTabBounds(Tabs[index]) : ClientRectangle;
                path.AddRectangle(RectangleToScreen(bounds));
                return path;
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                base.OnMouseUp(e);
                int index = HitTest(e.Location);
                if (index >= 0)
                    DockPane.ActiveContent = Tabs[index].Content;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(SystemColors.Control);
                foreach (Tab tab in Tabs)
                {
                    var bounds = GetTabBounds(tab);
                    bool active = tab.Content == DockPane.ActiveContent;
                    if (active)
                        e.Graphics.FillRectangle(SystemBrushes.Window, bounds);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                    TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText);
                }
            }
        }

        /// <summary>The pane's title bar.</summary>
        private sealed class PaneCaption : Lib.DockPaneCaptionBase
        {
            public PaneCaption(Lib.DockPane pane) : base(pane)
            {
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            }

            protected override int MeasureHeight() => TextHeight;

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(DockPane.IsActivated ? SystemColors.ActiveCaption : SystemColors.InactiveCaption);
                TextRenderer.DrawText(e.Graphics, DockPane.CaptionText, Font, ClientRectangle, SystemColors.ActiveCaptionText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
        }

        /// <summary>The strips of auto-hidden windows along the panel's edges: one text tab per window.</summary>
        private sealed class AutoHideStrip : Lib.AutoHideStripBase
        {
            public AutoHideStrip(Lib.DockPanel panel) : base(panel)
            {
            }

            private static readonly DockState[] AutoHideStates = { DockState.DockTopAutoHide, DockState.DockBottomAutoHide, DockState.DockLeftAutoHide, DockState.DockRightAutoHide };

            /// <summary>
            /// The strip spans the whole panel and is cut to its edges by a region, which Mono does not
            /// honour: without auto-hidden windows it is hidden, so it does not cover the panes.
            /// </summary>
            protected override void OnLayout(LayoutEventArgs levent)
            {
                base.OnLayout(levent);
                bool any = false;
                foreach (var state in AutoHideStates)
                    any |= GetPanes(state).Count > 0;
                if (Visible != any)
                    Visible = any;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                foreach (var state in AutoHideStates)
                {
                    foreach (Pane pane in GetPanes(state))
                    {
                        foreach (Tab tab in pane.AutoHideTabs)
                        {
                            var bounds = GetTabBounds(tab);
                            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
                            e.Graphics.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
                            TextRenderer.DrawText(e.Graphics, tab.Content.DockHandler.TabText, Font, bounds, SystemColors.ControlText);
                        }
                    }
                }
            }

            protected override int MeasureHeight() => TextHeight;

            protected override Rectangle GetTabBounds(Tab tab)
            {
                foreach (var state in AutoHideStates)
                {
                    var strip = GetTabStripRectangle(state);
                    int offset = 0;
                    foreach (Pane pane in GetPanes(state))
                    {
                        foreach (Tab t in pane.AutoHideTabs)
                        {
                            if (t == tab)
                                return state == DockState.DockTopAutoHide || state == DockState.DockBottomAutoHide
                                    ? new Rectangle(strip.X + offset, strip.Y, 100, strip.Height)
                                    : new Rectangle(strip.X, strip.Y + offset, strip.Width, 100);
                            offset += 100;
                        }
                    }
                }
                return Rectangle.Empty;
            }

            protected override IDockContent HitTest(Point point)
            {
                foreach (var state in AutoHideStates)
                {
                    foreach (Pane pane in GetPanes(state))
                    {
                        foreach (Tab t in pane.AutoHideTabs)
                        {
                            if (GetTabBounds(t).Contains(point))
                                return t.Content;
                        }
                    }
                }
                return null;
            }
        }
    }

    /// <summary>The window splitter: the library's, which sizes the dock windows as it is dragged.</summary>
    internal sealed class Splitter : Lib.SplitterBase
    {
    }

    /// <summary>A drop target shown while a window is dragged: the part of the panel it docks to.</summary>
    internal sealed class Indicator : Control, Lib.DockPanel.IPaneIndicator, Lib.DockPanel.IPanelIndicator
    {
        private readonly DockStyle m_style;

        public Indicator(DockStyle style)
        {
            m_style = style;
            Size = new Size(24, 24);
            BackColor = SystemColors.Highlight;
        }

        public DockStyle Status { get; set; }

        public GraphicsPath DisplayingGraphicsPath
        {
            get
            {
                var path = new GraphicsPath();
                path.AddRectangle(ClientRectangle);
                return path;
            }
        }

        public DockStyle HitTest(Point pt) => Visible && ClientRectangle.Contains(PointToClient(pt)) ? m_style : DockStyle.None;
    }

    /// <summary>Where a dragged window would dock, as a translucent rectangle.</summary>
    internal sealed class Outline : Lib.DockOutlineBase
    {
        private Lib.DragForm m_form;

        protected override void OnShow()
        {
            if (m_form == null)
                m_form = new Lib.DragForm { BackColor = SystemColors.ActiveCaption, Opacity = 0.5 };
            m_form.Bounds = DockTo == null ? FloatWindowBounds : DockTo.RectangleToScreen(DockTo.ClientRectangle);
            m_form.Show(false);
        }

        protected override void OnClose()
        {
            m_form?.Close();
            m_form = null;
        }
    }

    internal sealed class Pane : Lib.DockPane
    {
        public Pane(IDockContent content, DockState visibleState, bool show) : base(content, visibleState, show) { }
        public Pane(IDockContent content, Lib.FloatWindow floatWindow, bool show) : base(content, floatWindow, show) { }
        public Pane(IDockContent content, Lib.DockPane previousPane, Lib.DockAlignment alignment, double proportion, bool show) : base(content, previousPane, alignment, proportion, show) { }
        public Pane(IDockContent content, Rectangle floatWindowBounds, bool show) : base(content, floatWindowBounds, show) { }
    }

    internal sealed class Window : Lib.DockWindow
    {
        public Window(Lib.DockPanel dockPanel, DockState dockState) : base(dockPanel, dockState) { }
    }

    internal sealed class Float : Lib.FloatWindow
    {
        public Float(Lib.DockPanel dockPanel, Lib.DockPane pane) : base(dockPanel, pane) { }
        public Float(Lib.DockPanel dockPanel, Lib.DockPane pane, Rectangle bounds) : base(dockPanel, pane, bounds) { }
    }
}
