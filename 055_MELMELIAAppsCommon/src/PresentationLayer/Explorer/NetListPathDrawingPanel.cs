/*
 * Draws a JTAG or net-list path as a horizontal strip of shapes inside a WinForms control, and
 * turns mouse actions on those shapes into selection, view and truncation events. SetData or
 * ShowJtagChain fill the injected NetListChain. CreateChain turns its header and links into
 * ExplorerShape objects with running x positions, and CreateBitMap renders the same shapes into an
 * off-screen bitmap that only CopyToClipboard uses. Painting redraws the shape list directly,
 * shifted left by the scroll bar value, while hit tests shift the mouse point right by the same
 * value, so both work in chain coordinates. The shape list, SelectedIndex and the context-menu
 * tags are shared state: a chain must be built before hit tests, scrolling or Truncate have
 * anything to act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.AppsCommon.BusinessLayer.Explorer;
using MELMELIA.AppsCommon.BusinessLayer.Explorer.Components;
using MELMELIA.AppsCommon.QueryProject;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.DI;
using IViewToolStripItems = MELMELIA.Controls.IViewToolStripItems;

namespace MELMELIA.AppsCommon.PresentationLayer.Explorer {
    /// <summary>
    /// Layout is horizontal: each shape gets an x position in chain coordinates, and GetShapeCentre
    /// and CreateBitMap take their y values and heights from the fixed constants below.
    /// </summary>
    public class NetListPathDrawingPanel : UserControl {
        internal const int LineWidth = 1;
        internal const int PanelVerticalMargin = 5;
        internal const int PanelHorizontalMargin = 30;
        internal const int LabelGap = 15;

        internal const int BoxHeight = 50;
        internal const int BoxLabelTopMargin = 25;
        internal const int BoxTopMargin = 40;
        internal const int BoxWidth = 60;

        internal const int MultiCoreBoxTopMargin = 20;
        internal const int MultiCoreBoxHeight = 90;

        internal const int PDDBoxLabelTopMargin = 35;
        internal const int PDDBoxTopMargin = 50;
        internal const int PDDBoxHeight = 30;

        internal const int NetLineLabelTopMargin = 49;
        internal const int NetLineTopMargin = 65;
        internal const int NetLineWidth = 61;

        internal const int PinBoxSide = 4;
        internal const int PinBoxLabelTopMargin = 68;
        internal const int PinBoxTopMargin = 63;

        /// <summary>
        /// One chain row is 40 + 50 + 15 = 105 pixels: box top margin, box height and the label
        /// gap.
        /// </summary>
        internal const int ChainHeight = BoxTopMargin + BoxHeight + LabelGap;
        internal const int ChainMemberWidth = NetLineWidth + 5; // one jtag pin box is half of a net line
        /// <summary>
        /// Caps the clipboard bitmap at 64 MiB. With 3 bytes per pixel and a BitmapHeight of 115,
        /// MaxBitmapWidth = 67108864 / 3 / 115 = 194518 pixels in integer division, which is the x
        /// position at which CreateChain stops adding shapes.
        /// </summary>
        internal const int MaxBitmapMemoryUsage = 64 * 1024 * 1024;
        internal const int BitmapBytesPerPixel = 3; // 24 bits per pixel
        /// <summary>
        /// Ten pixels taller than a chain row, giving 115.
        /// </summary>
        internal const int BitmapHeight = ChainHeight + 10;
        internal const int MaxBitmapWidth = MaxBitmapMemoryUsage / BitmapBytesPerPixel / BitmapHeight;

        /// <summary>
        /// Static, so these fonts are shared by every instance of the panel.
        /// </summary>
        internal static Font NormalFont = FontFactory.Create(FontFamily.GenericSansSerif.Name, 8f, FontStyle.Regular);
        internal static Font BoldFont = FontFactory.Create(FontFamily.GenericSansSerif.Name, 8f, FontStyle.Bold);

        /// <summary>
        /// Signature of the selection events: index is the Index of the hit shape, and pinSelected
        /// is true when a pin shape was clicked rather than the device or net itself.
        /// </summary>
        public delegate void IndexPinHandler(int index, bool pinSelected);

        /// <summary>
        /// Maps the multicore pin that opens a multicore section of a route to the pins inside that
        /// section; ShowJtagChain builds it and CreateChain reads it.
        /// </summary>
        private class McdInternalPinData : MultiValueDictionary<PinDescriptor, PinDescriptor> { }

        [Autowire]
        private readonly IQueryDeviceController m_queryDevice;

        [Autowire]
        private readonly IDeviceSettingsController m_devSettingsCtrl;

        [Autowire]
        private readonly IExplorerController m_explorerController;

        [Autowire]
        private readonly IQueryPinController m_queryPin;

        [Autowire]
        private readonly ExplorerShapeFactory m_shapeFactory;

        [Autowire]
        private readonly NetListChain m_chain;

        [Autowire]
        private readonly IViewToolStripItems m_viewItems;

        [Autowire]
        private readonly IExplorerNetFactory m_netFactory;

        [Autowire]
        private readonly IExplorerComponentFactory m_componentFactory;

        /// <summary>
        /// Top-level shapes in left-to-right order, rebuilt by CreateChain. Inner shapes of a
        /// multicore shape are not in this list and are reached only through EnumerateAllShapes.
        /// </summary>
        private List<ExplorerShape> m_shapeChain = new List<ExplorerShape>();
        /// <summary>
        /// Off-screen rendering of the whole chain, read only by CopyToClipboard; CreateBitMap
        /// disposes the previous one before replacing it.
        /// </summary>
        private Bitmap m_image;

        public event Action<int> DeviceDoubleClicked;
        public event IndexPinHandler DeviceSelected;
        /// <summary>
        /// Truncate raises these: IndexTruncated always comes first, followed by at most one of
        /// DeviceTruncated or NetTruncated.
        /// </summary>
        public event Action<int> DeviceTruncated;
        public event IndexPinHandler NetSelected;
        public event Action<int> NetTruncated;
        public event Action<int> IndexTruncated;

        /// <summary>
        /// The defaults set here match the DefaultValue attributes of the designer properties.
        /// SelectedIndex -1 means nothing is selected, which is the same value GetShapeFromPoint
        /// reports for a miss.
        /// </summary>
        public NetListPathDrawingPanel() {
            InitializeComponent();

            // Double buffering avoids flicker, because MouseMove repaints the whole control on
            // every move.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.OptimizedDoubleBuffer, true);

            TruncateToMinIndex = 0;
            SelectedIndex = -1;
            PinIsSelected = true;
            HighlightUponSelection = true;
            RightClickToView = true;
            RightClickToSelect = true;
            RightClickToTruncate = true;
            ExplorerVisible = true;
        }

        /// <summary>
        /// Also releases the clipboard bitmap, which this control owns.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                components?.Dispose();
                m_image?.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Uses the injected m_viewItems, so it cannot run from the constructor. It adds the net,
        /// device and pin view entries to the context menu.
        /// </summary>
        [PostAutowire]
        private void OnAutowire() {
            m_viewItems.Install(m_contextMenuStrip, ViewItemsOptions.Net | ViewItemsOptions.Device | ViewItemsOptions.Pin);
        }

        /// <summary>
        /// Index of the element last hit by a click, double click or context-menu opening, or -1
        /// when the point missed every shape.
        /// </summary>
        public int SelectedIndex { get; set; }
        /// <summary>
        /// Cleared each time the context menu opens. It is set again only when the menu opens over
        /// a device or multicore shape while RightClickToView is on.
        /// </summary>
        public JTAGDeviceDescriptor SelectedJtagDevice { get; private set; }
        /// <summary>
        /// Set by each successful hit test, including hover in MouseMove; a miss leaves it
        /// unchanged, and SetData resets it to true.
        /// </summary>
        public bool PinIsSelected { get; private set; }

        /// <summary>
        /// When true, a trailing link of type None is drawn as its pin's device instead of being
        /// left out. ShowJtagChain sets it only for the duration of one build.
        /// </summary>
        public bool FinaliseChain { get; set; }

        /// <summary>
        /// Checked in ContextMenu_Opening: when it equals the link count, truncating at index 0 is
        /// disabled.
        /// </summary>
        public int TruncateToMinIndex { get; set; }

        public IExplorerItem ChainFirstElement { get { return m_chain.HeaderElement; } }

        public bool ExplorerVisible { get; set; }
        /// <summary>
        /// Also includes nets drawn inside multicore shapes, because it goes through
        /// EnumerateAllShapes.
        /// </summary>
        public IEnumerable<NetDescriptor> Nets => EnumerateAllShapes().OfType<NetShape>().Select(netShape => netShape.Net);

        /// <summary>
        /// Sum of the top-level shape lengths. It excludes the left margin and inner multicore
        /// shapes, and it is recomputed on every access.
        /// </summary>
        private int ChainLength {
            get {
                int result = 0;
                for( int i = 0; i < m_shapeChain.Count; i++ ) {
                    ExplorerShape shape = m_shapeChain[i];
                    result += shape.Length;
                }
                return result;
            }
        }

        [Browsable( true )]
        [DefaultValue( true )]
        [Category( "Behavior" )]
        [Description( "Specifies whether selected elements will be highlighted." )]
        public bool HighlightUponSelection { get; set; }

        [Browsable( true )]
        [DefaultValue( true )]
        [Category( "Right Click Menu" )]
        [Description( "Specifies whether the toolstrip menu item 'View' will be visible." )]
        public bool RightClickToView { get; set; }

        [Browsable( true )]
        [DefaultValue( true )]
        [Category( "Right Click Menu" )]
        [Description( "Specifies whether the toolstrip menu item 'Select' will be visible." )]
        public bool RightClickToSelect { get; set; }

        [Browsable( true )]
        [DefaultValue( true )]
        [Category( "Right Click Menu" )]
        [Description( "Specifies whether the toolstrip menu item 'Truncate Chain' will be visible." )]
        public bool RightClickToTruncate { get; set; }

        /// <summary>
        /// Rebuilds m_shapeChain from the current NetListChain, then the bitmap. The running x,
        /// named index, starts at the 30-pixel margin and grows by each placed shape's Length, so
        /// shapes sit end to end. If the header is neither a component nor a net, the method
        /// returns with an empty shape list. With mcdPins null, multicore links are drawn through
        /// GetComponentShape and show no inner cores.
        /// </summary>
        private void CreateChain( McdInternalPinData mcdPins ) {
            m_shapeChain.Clear();

            int index = PanelHorizontalMargin;
            // The header shape gets chain index 0; each link then uses its key from m_chain as its
            // index.
            if( m_chain.HeaderElement is ExplorerComponent explorerComponent ) {
                ChainLinkType componentLinkType = GetComponentShapeType(explorerComponent.Descriptor);
                var cs = m_shapeFactory.GetComponentShape(componentLinkType, 0, index, explorerComponent.Descriptor);
                m_shapeChain.Add(cs);
                index += cs.Length;
            } else if( m_chain.HeaderElement is ExplorerNetBase exLink ) {
                var ns = m_shapeFactory.GetNetShape(ChainLinkType.Net, 0, index, exLink.Descriptor);
                m_shapeChain.Add(ns);
                index += ns.Length;
            } else {
                return;
            }

            // Each link adds up to three shapes: an optional single-pin shape, the pin shape, and
            // the shape of the element the link leads to.
            for( int i = 0; i < m_chain.Count; i++ ) {
                ChainLink ch = m_chain.Values[i];
                // The header precedes the first link, so the header's type decides the case i = 0.
                ChainLinkType prevType = i == 0 ? m_chain.HeaderElement.LinkType : m_chain.Values[i - 1].LinkType;
                var ps = m_shapeFactory.GetSinglePinShape(m_chain.Keys[i], index, ch.Pin);

                // Between two non-component elements, a single-pin shape is drawn and the pin
                // shape starts (ps.Length - PinBoxSide) / 2 into it; x then advances by the same
                // amount again. For example, a Length of 66 gives 31 before and 31 after the pin.
                // Next to a component, or before a finalised None link, the single-pin shape is
                // created but not added, and x advances by the pin's own length.
                if( !IsComponentType(prevType) && !IsComponentType(ch.LinkType) && !(ch.LinkType == ChainLinkType.None && FinaliseChain) ) {
                    m_shapeChain.Add(ps);
                    index += (ps.Length - PinBoxSide) / 2;
                }

                var pin = m_shapeFactory.GetPinShape(m_chain.Keys[i], index, ch.Pin);
                m_shapeChain.Add(pin);
                // This must be the same test as the one above, so that both halves of the advance
                // are applied together.
                if( !IsComponentType(prevType) && !IsComponentType(ch.LinkType) && !(ch.LinkType == ChainLinkType.None && FinaliseChain) ) {
                    index += (ps.Length - PinBoxSide) / 2;
                } else {
                    index += pin.Length;
                }

                ExplorerShape shape = null;
                // The link type chooses the next shape. Component-like types and PDDConnection
                // draw the pin's device, the net types look up the pin's net, and None draws
                // nothing unless FinaliseChain is set.
                switch( ch.LinkType ) {
                    case ChainLinkType.Component:
                    case ChainLinkType.JtagComponent:
                    case ChainLinkType.LogicComponent:
                    case ChainLinkType.PDDConnection: {
                        shape = m_shapeFactory.GetComponentShape(ch.LinkType, m_chain.Keys[i], index, ch.Pin.Device);
                        break;
                    }
                    case ChainLinkType.MulticoreComponent: {
                        // With multicore data, the inner cores come from the pins stored under
                        // this link's pin, which is looked up as a key recorded by ShowJtagChain.
                        shape = mcdPins == null
                            ? m_shapeFactory.GetComponentShape( ch.LinkType, m_chain.Keys[i], index, ch.Pin.Device)
                            : m_shapeFactory.GetMultiCoreShape(m_chain.Keys[i], index, ch.Pin, GetInnerCores(mcdPins[ch.Pin].ToList()));
                    } break;
                    case ChainLinkType.Net:
                    case ChainLinkType.SuperNet:
                    case ChainLinkType.Connection: {
                        var net = m_queryPin.GetNet( ch.Pin );
                        shape = m_shapeFactory.GetNetShape(ch.LinkType, m_chain.Keys[i], index, net);
                        break;
                    }
                    case ChainLinkType.None: {
                        if( FinaliseChain ) {
                            ChainLinkType chainLinkType = GetComponentShapeType(ch.Pin.Device);
                            shape = m_shapeFactory.GetComponentShape(chainLinkType, m_chain.Keys[i], index, ch.Pin.Device);
                        }
                        break;
                    }
                }

                if( shape != null ) {
                    m_shapeChain.Add(shape);
                    index += shape.Length;
                    // Stops once x reaches MaxBitmapWidth (194518). The check runs only after a
                    // shape has been added, so the last shape can end past that point, and later
                    // links are not drawn.
                    if( index >= MaxBitmapWidth ) {
                        break;
                    }
                }
            }

            // Runs after the shape list is complete, because the bitmap width comes from
            // ChainLength.
            CreateBitMap();
        }

        /// <summary>
        /// A single-pin shape is omitted in CreateChain when the previous or the current link has
        /// one of these types.
        /// </summary>
        private static bool IsComponentType( ChainLinkType type ) {
            return type == ChainLinkType.Component ||
                   type == ChainLinkType.JtagComponent ||
                   type == ChainLinkType.LogicComponent ||
                   type == ChainLinkType.PDDConnection ||
                   type == ChainLinkType.MulticoreComponent;
        }

        /// <summary>
        /// Pairs up consecutive inner pins. Whenever the link from pin i to pin i + 1 is a JTAG
        /// component, the device of pin i is yielded and both pins are consumed. For example, inner
        /// pins [c1, c2, d1, d2], where c1 to c2 and d1 to d2 are JTAG components, yield the
        /// devices of c1 and d1. Fewer than two pins yield nothing, and the as-cast yields null for
        /// a device that is not a JtagDeviceDescriptor.
        /// </summary>
        private IEnumerable<JtagDeviceDescriptor> GetInnerCores( List<PinDescriptor> innerPins ) {
            for( var i = 0; i < innerPins.Count - 1; ++i ) {
                if( m_explorerController.GetLinkType(null, innerPins[i], innerPins[i + 1], out _) == ChainLinkType.JtagComponent ) {
                    yield return innerPins[i].Device as JtagDeviceDescriptor;
                    // Skips the partner pin so that it cannot start a pair of its own.
                    ++i;
                }
            }
        }

        /// <summary>
        /// The checks run in this order, so a device that is both multicore and JTAG is drawn as
        /// multicore.
        /// </summary>
        private ChainLinkType GetComponentShapeType( DeviceDescriptor device ) {
            if( m_queryDevice.IsMultiCoreDevice(device) ) {
                return ChainLinkType.MulticoreComponent;
            } else if( m_queryDevice.IsJTAGDevice(device) ) {
                return ChainLinkType.JtagComponent;
            } else if( m_queryDevice.IsLogicDevice(device) ) {
                return ChainLinkType.LogicComponent;
            } else {
                return ChainLinkType.Component;
            }
        }

        /// <summary>
        /// The width is the summed shape lengths plus one BoxWidth of 60; the height is the fixed
        /// BitmapHeight of 115.
        /// </summary>
        private void CreateBitMap() {
            if( m_image != null ) {
                m_image.Dispose();
            }

            m_image = new Bitmap(ChainLength + BoxWidth, BitmapHeight, PixelFormat.Format24bppRgb);
            using( Graphics gBmp = Graphics.FromImage(m_image) ) {
                // Cleared to white to match the control's BackColor before any shape is drawn.
                gBmp.Clear(Color.White);
                DrawToGraphics(gBmp, 0);
            }
        }

        /// <summary>
        /// Draws in ascending ZOrder, so higher shapes are painted over lower ones; OrderBy is
        /// stable, so shapes with equal ZOrder keep chain order. xOffset shifts every shape
        /// horizontally: 0 for the bitmap, minus the scroll value on screen.
        /// </summary>
        private void DrawToGraphics( Graphics gBmp, int xOffset ) {
            IEnumerable<ExplorerShape> shapes = m_shapeChain.Cast<ExplorerShape>()
                                                            .OrderBy(s => s.ZOrder);
            foreach( ExplorerShape exs in shapes ) {
                exs.DrawShape(gBmp, xOffset);
                exs.DrawName(gBmp, xOffset);
            }
        }

        /// <summary>
        /// Converts the mouse position to chain coordinates by adding the scroll value, the inverse
        /// of the shift used when painting. For example, with the bar at 200, a click at client x
        /// 50 is tested at x 250.
        /// </summary>
        private Point GetPoint() {
            Point p = PointToClient(MousePosition);
            if( !m_scrollBar.Visible ) {
                return p;
            }
            return new Point(p.X + m_scrollBar.Value, p.Y);
        }

        /// <summary>
        /// Returns the containing shape with the highest ZOrder among top-level and inner multicore
        /// shapes. On a tie, the first shape in EnumerateAllShapes wins, because only a strictly
        /// higher ZOrder replaces the current one. index is the shape's Index, or -1 on a miss.
        /// </summary>
        private ExplorerShape GetShapeFromPoint( Point p, out int index ) {
            ExplorerShape currentShape = null;

            foreach( ExplorerShape shape in EnumerateAllShapes() ) {
                if( currentShape == null ) {
                    if( shape.ContainsPoint(p) ) {
                        currentShape = shape;
                    }
                } else {
                    if( shape.ContainsPoint(p) ) {
                        if( (int)shape.ZOrder > (int)currentShape.ZOrder ) {
                            currentShape = shape;
                        }
                    }
                }
            }

            index = -1;
            if( currentShape != null ) {
                PinIsSelected = currentShape is PinShape;
                index = currentShape.Index;
            }

            return currentShape;
        }

        /// <summary>
        /// Yields each top-level shape followed by the inner shapes of a multicore shape, so in the
        /// flat order used by GetShape the inner shapes come right after their parent.
        /// </summary>
        private IEnumerable<ExplorerShape> EnumerateAllShapes() {
            foreach( var shape in m_shapeChain ) {
                yield return shape;
                if( shape is MulticoreShape ms ) {
                    foreach( var mcdShape in ms.InnerShapes ) {
                        yield return mcdShape;
                    }
                }
            }
        }

        /// <summary>
        /// Raises the event that matches the shape, then makes it the only selected shape. With
        /// HighlightUponSelection off or a null shape, the method only repaints.
        /// </summary>
        private void SelectShape( ExplorerShape exs ) {
            if( HighlightUponSelection && exs != null ) {
                if( IsComponentShape(exs) && DeviceSelected != null ) {
                    DeviceSelected( SelectedIndex, false );
                } else if( exs is NetShape && NetSelected != null ) {
                    NetSelected( SelectedIndex, false );
                } else if( exs is PinShape ) {
                    // For a pin, the shape before it in the chain decides which event fires. The
                    // header shape is always added before any pin, so a top-level pin is never at
                    // position 0. A pin after a net raises DeviceSelected with pinSelected true.
                    int i = m_shapeChain.IndexOf( exs );
                    if( IsComponentShape(m_shapeChain[i - 1]) ) {
                        // After a component, the pin reports DeviceSelected only when it is the
                        // last shape and the preceding shape is a SinglePinShape; otherwise it
                        // reports NetSelected.
                        if( i == (m_shapeChain.Count - 1) && m_shapeChain[i - 1] is SinglePinShape ) {
                            DeviceSelected?.Invoke( SelectedIndex, true );
                        } else {
                            NetSelected?.Invoke( SelectedIndex, true );
                        }
                    }
                    if( m_shapeChain[ i - 1 ] is NetShape && DeviceSelected != null ) {
                        DeviceSelected( SelectedIndex, true );
                    }
                }

                // Selection is exclusive: every shape, inner ones included, is cleared before this
                // one is marked.
                ClearSelected();
                exs.Selected = true;
            }
            Refresh();
        }

        private static bool IsComponentShape(ExplorerShape shape) {
            return shape is ComponentShape || shape is MulticoreShape;
        }

        private void ClearSelected() {
            EnumerateAllShapes().ForEach(exs => exs.Selected = false);
        }

        private void ClearHover() {
            EnumerateAllShapes().ForEach(exs => exs.Hover = false);
        }

        /// <summary>
        /// Shows the bar once the chain plus 30 pixels is wider than the control. Maximum is
        /// ChainLength + BoxWidth, and LargeChange is the control width, falling back to Maximum
        /// when the width is 0. For example, ChainLength 1000 and Width 600 give Maximum 1060 and
        /// LargeChange 600.
        /// </summary>
        private void ScrollBarSettings() {
            if( ChainLength + 30 > Width ) {
                m_scrollBar.Visible = true;
                int Maximum = ChainLength + BoxWidth;
                m_scrollBar.Minimum = 0;
                m_scrollBar.Maximum = Maximum;
                m_scrollBar.SmallChange = 10;
                m_scrollBar.LargeChange = Width > 0 ? Width : Maximum;
            } else {
                m_scrollBar.Visible = false;
            }
        }

        /// <summary>
        /// Moves the view to the right end of the chain; in the example above, Value becomes 1060 -
        /// 600 = 460. The result is not negative, because the bar is visible only when Maximum
        /// exceeds Width.
        /// </summary>
        private void ScrollToEnd() {
            if( m_scrollBar.Visible && Width > 0 ) {
                m_scrollBar.Value = m_scrollBar.Maximum - Width;
            }
        }

        /// <summary>
        /// Every resize recalculates the bar and jumps back to the end of the chain, discarding the
        /// user's scroll position.
        /// </summary>
        private void DrawingPanel_Resize( object sender, EventArgs e ) {
            ScrollBarSettings();
            ScrollToEnd();
            Refresh();
        }

        /// <summary>
        /// Paints straight from the shape list, not from the bitmap, shifted left by the scroll
        /// value.
        /// </summary>
        private void DrawingPanel_Paint( object sender, PaintEventArgs e ) {
            int positionX = 0;
            if( m_scrollBar.Visible ) {
                positionX -= m_scrollBar.Value;
            }
            DrawToGraphics( e.Graphics, positionX );
        }

        /// <summary>
        /// Re-applies the bar settings, then repaints at the new Value.
        /// </summary>
        private void m_scrollBarDraw_Scroll( object sender, ScrollEventArgs e ) {
            ScrollBarSettings();
            Refresh();
        }

        /// <summary>
        /// Repaints on every move; the shape under the cursor gets the hover state unless it is
        /// already selected.
        /// </summary>
        private void DrawingPanel_MouseMove( object sender, MouseEventArgs e ) {
            ClearHover();

            ExplorerShape newShape = GetShapeFromPoint( GetPoint(), out _ );
            if( newShape != null && !newShape.Selected ) {
                newShape.Hover = true;
            }
            Refresh();
        }

        /// <summary>
        /// A miss sets SelectedIndex to -1 and passes null, which only repaints.
        /// </summary>
        private void DrawingPanel_Click( object sender, EventArgs e ) {
            Point p = GetPoint();

            ExplorerShape exs = GetShapeFromPoint( p, out int index );
            SelectedIndex = index;
            SelectShape( exs );
        }

        /// <summary>
        /// Raises DeviceDoubleClicked only for component and multicore shapes, then selects the
        /// shape as a click does.
        /// </summary>
        private void DrawingPanel_DoubleClick( object sender, EventArgs e ) {
            ExplorerShape exs = GetShapeFromPoint( GetPoint(), out int index );

            SelectedIndex = index;

            if( exs != null ) {
                if( IsComponentShape(exs) && DeviceDoubleClicked != null ) {
                    DeviceDoubleClicked( SelectedIndex );
                }
            }

            SelectShape( exs );
        }

        /// <summary>
        /// Hit-tests where the menu opens and stores the shape in the Tag of the menu items for
        /// their later click handlers. Opening over empty space cancels the menu.
        /// </summary>
        protected virtual void ContextMenu_Opening( object sender, CancelEventArgs e ) {
            ExplorerShape exs = GetShapeFromPoint( GetPoint(), out int index );
            SelectedIndex = index;
            SelectedJtagDevice = null;

            if( exs != null ) {
                m_toolStripMenuItemSelect.Visible = RightClickToSelect;
                m_toolStripMenuItemTruncate.Visible = RightClickToTruncate;

                if( RightClickToTruncate ) {
                    // Truncation is disabled at the last link's index, which equals m_chain.Count.
                    // It is also disabled at the header when TruncateToMinIndex equals the link
                    // count.
                    m_toolStripMenuItemTruncate.Enabled = !( SelectedIndex == m_chain.Count );

                    if( SelectedIndex == 0 && TruncateToMinIndex == m_chain.Count ) {
                        m_toolStripMenuItemTruncate.Enabled = false;
                    }

                    m_toolStripMenuItemTruncate.Tag = exs;
                }

                if( RightClickToView ) {
                    SetViewItem( exs );
                }

                if( RightClickToSelect ) {
                    m_toolStripMenuItemSelect.Tag = exs;
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Dispatches on the shape type through Visit. Device and multicore shapes set the device
        /// and SelectedJtagDevice, nets and pins set their own view item, and the last delegate
        /// clears all view items.
        /// </summary>
        private void SetViewItem( ExplorerShape exs ) {
            exs.Visit(
                c => ViewDevice(c.Component),
                c => ViewMulticoreDevice(c.TdiPin),
                null,
                n => m_viewItems.SetNet(n.Net),
                null,
                null,
                null,
                p => m_viewItems.SetPin(p.Pin),
                _ => m_viewItems.ClearAll());
        }

        private void ViewDevice( DeviceDescriptor device ) {
            m_viewItems.SetDevice( device );
            SelectedJtagDevice = m_devSettingsCtrl.GetSettingsFromDescriptor(device).AsJtagDevice();
        }

        /// <summary>
        /// The multicore device's settings are looked up from its TdiPin rather than from the
        /// device alone.
        /// </summary>
        private void ViewMulticoreDevice( PinDescriptor tdiPin ) {
            m_viewItems.SetDevice( tdiPin.Device );
            SelectedJtagDevice = m_devSettingsCtrl.GetSettingsFromTdiDescriptor(tdiPin).AsJtagDevice();
        }

        private void m_toolStripMenuItemTruncate_Click( object sender, EventArgs e ) {
            Truncate();
        }

        /// <summary>
        /// Acts on the shape that ContextMenu_Opening stored in the Truncate item's Tag and on
        /// SelectedIndex, so it applies to the element last right-clicked. IndexTruncated is raised
        /// first in every case.
        /// </summary>
        public void Truncate()
        {
            IndexTruncated?.Invoke(SelectedIndex);

            object tag = m_toolStripMenuItemTruncate.Tag;

            if (tag is ExplorerShape exs)
            {
                exs.Visit(
                    c => { DeviceTruncated?.Invoke(SelectedIndex); },
                    c => { DeviceTruncated?.Invoke(SelectedIndex); },
                    null,
                    n => { NetTruncated?.Invoke(SelectedIndex); },
                    null,
                    null,
                    null,
                    p =>
                    {
                        // For a pin, the next shape decides: a ComponentShape raises
                        // DeviceTruncated and a NetShape raises NetTruncated. A pin that is the
                        // last shape raises nothing further.
                        int i = m_shapeChain.IndexOf(exs);
                        // last NetShape in chain can't be truncated
                        if (i < m_shapeChain.Count - 1)
                        {
                            if (m_shapeChain[i + 1] is ComponentShape)
                            {
                                DeviceTruncated?.Invoke(SelectedIndex);
                            }
                            else if (m_shapeChain[i + 1] is NetShape)
                            {
                                NetTruncated?.Invoke(SelectedIndex);
                            }
                        }
                    });
            }
        }

        private void m_toolStripMenuItemSelect_Click( object sender, EventArgs e ) {
            SelectShape( m_toolStripMenuItemSelect.Tag as ExplorerShape );
        }

        public void SetChainLinkController( IChainLinkTypeController chainLinkController ) {
            m_chain.ChainLinkController = chainLinkController;
        }

        /// <summary>
        /// Copies the bitmap from the last CreateBitMap; if no chain has been drawn yet, there is
        /// no bitmap and an error dialog is shown instead.
        /// </summary>
        public void CopyToClipboard() {
            if( m_image == null ) {
                DialogBoxHelper.Show( () => MessageBox.Show( "Cannot copy image to the Clipboard", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error ),
                                      PopupWindowType.ErrorDialog );
            } else {
                WinForms.ClipboardUtils.TrySetImage( this, m_image );
            }
        }

        /// <summary>
        /// Index i maps to link i - 1, because index 0 is the header. For example, index 1 returns
        /// the first link's type, while index 0, negative indexes and indexes from
        /// m_chain.Values.Count upward return None.
        /// </summary>
        public ChainLinkType ElementType(int index) {
            return index >= 1 && index < m_chain.Values.Count
                ? m_chain.Values[index-1].LinkType
                : ChainLinkType.None;
        }

        public void SetData(IEnumerable<PinDescriptor> pinchain, IExplorerItem item)
        {
            SetData(pinchain, null, item);
        }

        /// <summary>
        /// The order matters: the chain is restarted and filled first, shapes are built from it,
        /// and only then can the scroll bar use the new ChainLength.
        /// </summary>
        private void SetData(IEnumerable<PinDescriptor> pinchain, McdInternalPinData mcdPins, IExplorerItem item) {
            PinIsSelected = true;
            m_chain.Start( item );
            m_chain.AddChainLinks( pinchain );

            CreateChain( mcdPins );
            ScrollBarSettings();
            ScrollToEnd();
            Refresh();
        }

        /// <summary>
        /// Stops the chain, rebuilds the shapes from it, and resets the scroll bar the same way
        /// SetData does.
        /// </summary>
        public void ClearData() {
            m_chain.Stop();
            CreateChain( null );
            ScrollBarSettings();
            ScrollToEnd();
            Refresh();
        }

        /// <summary>
        /// Splits a JTAG route into main-chain pins and the pins hidden inside multicore devices,
        /// then shows it. Pins on multicore devices toggle between outside and inside: the first
        /// opens a section and becomes its key, the next closes it, and both stay in the main
        /// chain. For example, [a1, m1, c1, c2, m2, b1], with m1 and m2 on a multicore device,
        /// gives the main chain [a1, m1, m2, b1] and maps m1 to [c1, c2]. An empty route clears the
        /// panel.
        /// </summary>
        public void ShowJtagChain(List<PinDescriptor> route, bool completeChain) {
            if (route.Count > 0) {
                var mcdPins = new McdInternalPinData();
                var jtagPins = new List<PinDescriptor>();

                bool isMulticore = false;
                PinDescriptor multicoreDescriptor = null;
                foreach (var pin in route) {
                    if (m_queryDevice.IsMultiCoreDevice(pin.Device)) {
                        jtagPins.Add(pin);
                        if (!isMulticore) {
                            multicoreDescriptor = pin;
                        }
                        isMulticore = !isMulticore;
                    } else if (!isMulticore) {
                        jtagPins.Add(pin);
                    } else {        // isMultiCore
                        mcdPins.Add(multicoreDescriptor, pin);
                    }
                }

                // True when the last two main-chain pins are on the same device; in that case
                // FinaliseChain stays false even when completeChain is requested.
                bool secondLast = jtagPins.Count > 1 && jtagPins[jtagPins.Count - 2].Device.Equals(jtagPins[jtagPins.Count - 1].Device);

                FinaliseChain = completeChain && !secondLast;
                // A non-empty route always gives at least one main-chain pin, because the first
                // pin is added in either branch. When the first two pins share a device, the chain
                // starts with the first pin's net; otherwise it starts with the first pin's
                // device.
                if (jtagPins.Count > 1 && jtagPins[0].Device.Equals(jtagPins[1].Device)) {
                    var net = m_queryPin.GetNet(jtagPins[0]);
                    SetData(jtagPins, mcdPins, m_netFactory.CreateNet(net, true, true));
                } else {
                    SetData(jtagPins, mcdPins, m_componentFactory.CreateComponent(jtagPins[0].Device));
                }
            } else {
                ClearData();
            }

            // Reset so that the setting affects only this build; later SetData calls see false
            // unless the caller sets it again.
            FinaliseChain = false;
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Docked at the bottom and hidden until ScrollBarSettings finds the chain wider than the
        /// control.
        /// </summary>
        private HScrollBar m_scrollBar;
        private ContextMenuStrip m_contextMenuStrip;
        private ToolStripMenuItem m_toolStripMenuItemTruncate;
        private ToolStripMenuItem m_toolStripMenuItemSelect;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            this.m_scrollBar = new System.Windows.Forms.HScrollBar();
            this.m_contextMenuStrip = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.m_toolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.m_toolStripMenuItemTruncate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.m_contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_scrollBar
            // 
            this.m_scrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_scrollBar.LargeChange = 20;
            this.m_scrollBar.Location = new System.Drawing.Point( 0, 176 );
            this.m_scrollBar.Name = "m_scrollBar";
            this.m_scrollBar.Size = new System.Drawing.Size( 649, 17 );
            this.m_scrollBar.SmallChange = 10;
            this.m_scrollBar.TabIndex = 0;
            this.m_scrollBar.Visible = false;
            this.m_scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler( this.m_scrollBarDraw_Scroll );
            // 
            // m_contextMenuStrip
            // 
            this.m_contextMenuStrip.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.m_toolStripMenuItemSelect,
            this.m_toolStripMenuItemTruncate,
            this.toolStripSeparator1} );
            this.m_contextMenuStrip.Name = "m_contextMenuStrip";
            this.m_contextMenuStrip.Size = new System.Drawing.Size( 153, 76 );
            this.m_contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler( this.ContextMenu_Opening );
            // 
            // m_toolStripMenuItemSelect
            // 
            this.m_toolStripMenuItemSelect.Name = "m_toolStripMenuItemSelect";
            this.m_toolStripMenuItemSelect.Size = new System.Drawing.Size( 152, 22 );
            this.m_toolStripMenuItemSelect.Text = "Select";
            this.m_toolStripMenuItemSelect.Click += new System.EventHandler( this.m_toolStripMenuItemSelect_Click );
            // 
            // m_toolStripMenuItemTruncate
            // 
            this.m_toolStripMenuItemTruncate.Image = global::MELMELIA.AppsCommon.Properties.Resources.truncate;
            this.m_toolStripMenuItemTruncate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.m_toolStripMenuItemTruncate.Name = "m_toolStripMenuItemTruncate";
            this.m_toolStripMenuItemTruncate.Size = new System.Drawing.Size( 152, 22 );
            this.m_toolStripMenuItemTruncate.Text = "Truncate";
            this.m_toolStripMenuItemTruncate.Click += new System.EventHandler( this.m_toolStripMenuItemTruncate_Click );
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size( 149, 6 );
            // 
            // NetListPathDrawingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ContextMenuStrip = this.m_contextMenuStrip;
            this.Controls.Add( this.m_scrollBar );
            this.Name = "NetListPathDrawingPanel";
            this.Size = new System.Drawing.Size( 649, 193 );
            this.Click += new System.EventHandler( this.DrawingPanel_Click );
            this.Paint += new System.Windows.Forms.PaintEventHandler( this.DrawingPanel_Paint );
            this.DoubleClick += new System.EventHandler( this.DrawingPanel_DoubleClick );
            this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.DrawingPanel_MouseMove );
            this.Resize += new System.EventHandler( this.DrawingPanel_Resize );
            this.m_contextMenuStrip.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        /// <summary>
        /// The index counts the flattened order of EnumerateAllShapes, so inner multicore shapes
        /// take positions of their own; an index at or past the end returns null.
        /// </summary>
        internal ExplorerShape GetShape(int index)
        {
            var shapes = EnumerateAllShapes().ToList();
            return index < shapes.Count ? shapes[index] : null;
        }

        /// <summary>
        /// Returns a point inside the shape in client coordinates, or throws
        /// ArgumentOutOfRangeException for an index past the end.
        /// </summary>
        internal Point GetShapeLocation(int index)
        {
            var shape = GetShape(index) ?? throw new ArgumentOutOfRangeException(nameof(index), $"Item {index} does not exist in the chain.");

            return GetShapeCentre(shape);
        }

        /// <summary>
        /// Picks a y value per shape kind from the layout constants and converts chain x to client
        /// x by subtracting the scroll position. For example, a component with XPos 500 and Length
        /// 60 at scroll 300 gives (230, 35).
        /// </summary>
        private Point GetShapeCentre(ExplorerShape shape)
        {
            Point ret;
            if (shape is MulticoreShape)
            {
                var topTextOffset = 1; //this makes it appear more accurate when testing for instances in int tests
                ret = new Point(shape.XPos + topTextOffset, MultiCoreBoxTopMargin + topTextOffset );
            }
            else if (shape is ComponentShape)
            {
                ret = new Point(shape.XPos + shape.Length / 2, PDDBoxLabelTopMargin);
            }
            else
            {
                ret = new Point(shape.XPos + shape.Length / 2, NetLineTopMargin);
            }

            ret.Offset( -GetScrollPosition(), 0 );

            return ret;
        }

        /// <summary>
        /// Scrolls by the smallest amount that brings the whole shape into view: a shape to the
        /// left of the view is aligned to the left edge, and one past the right edge is aligned to
        /// the right. For example, with the view at 0 and Width 600, a shape at XPos 700 with
        /// Length 66 sets Value to 166. Nothing happens while the bar is hidden.
        /// </summary>
        internal void EnsureShapeVisible(int index)
        {
            var shape = GetShape(index) ?? throw new ArgumentOutOfRangeException(nameof(index), $"Item {index} does not exist in the chain.");

            if (m_scrollBar.Visible)
            {
                var pos = GetScrollPosition();
                var x = shape.XPos;

                if (x < pos)
                {
                    m_scrollBar.Value = x;
                }
                else if (x + shape.Length > pos + Width)
                {
                    m_scrollBar.Value = x + shape.Length - Width;
                }
            }
        }

        /// <summary>
        /// Zero while the bar is hidden, so positions are then used without any shift.
        /// </summary>
        private int GetScrollPosition()
        {
            return m_scrollBar.Visible ? m_scrollBar.Value : 0;
        }

        #endregion
    }
}
