using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Editing;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Infrastructure.Commands.Interfaces;
using Melnotro.Infrastructure.Implementation;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page
{
    /// <summary>Page margins in points.</summary>
    public class Margin
    {
        public Margin(double top, double left, double bottom, double right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        public double Top { get; }
        public double Left { get; }
        public double Bottom { get; }
        public double Right { get; }

        public override bool Equals(object obj) => obj is Margin m && m.Top == Top && m.Left == Left && m.Bottom == Bottom && m.Right == Right;

        public override int GetHashCode() => Top.GetHashCode() ^ Left.GetHashCode() * 3 ^ Bottom.GetHashCode() * 7 ^ Right.GetHashCode() * 11;
    }

    /// <summary>A named standard sheet size (landscape, points).</summary>
    public class SheetSizeDescriptor
    {
        public SheetSizeDescriptor(string name, Size size)
        {
            Name = name;
            Size = size;
        }

        public string Name { get; }
        public Size Size { get; }
    }

    public interface IStandardSheetSizeService
    {
        IEnumerable<SheetSizeDescriptor> Sizes { get; }
        SheetSizeDescriptor GetDescriptorByName(string name);
        SheetSizeDescriptor GetDescriptorBySize(Size size);
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page
{
    /// <summary>A sheet property about to change (raised before the new value is stored).</summary>
    public class PagePropertiesChangeEventArgs : EventArgs
    {
        public PagePropertiesChangeEventArgs(string propertyName, object currentValue, object newValue)
        {
            PropertyName = propertyName;
            CurrentValue = currentValue;
            NewValue = newValue;
        }

        public string PropertyName { get; }
        public object CurrentValue { get; }
        public object NewValue { get; }
    }

    /// <summary>The sheet of a page: size, margins, zones and where the size comes from.</summary>
    public class PageProperties : INotifyPropertyChanged
    {
        /// <summary>A4 landscape (297 x 210 mm) in points.</summary>
        public static readonly Size DefaultSize = new Size(297 * 72 / 25.4, 210 * 72 / 25.4);

        private Size size = DefaultSize;
        private Margin margin = new Margin(0, 0, 0, 0);
        private int horizontalZoneCount = 4;
        private int verticalZoneCount = 4;
        private bool showZones;
        private string templateFileName;
        private string standardSizeName = "A4";
        private PageSizingMode pageSizingMode = PageSizingMode.StandardSize;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised before a property takes its new value.</summary>
        public event EventHandler<PagePropertiesChangeEventArgs> BeforePropertyChanged;

        public Size Size { get { return size; } set { Set(ref size, value); } }
        public Margin Margin { get { return margin; } set { Set(ref margin, value); } }
        public int HorizontalZoneCount { get { return horizontalZoneCount; } set { Set(ref horizontalZoneCount, value); } }
        public int VerticalZoneCount { get { return verticalZoneCount; } set { Set(ref verticalZoneCount, value); } }
        public bool ShowZones { get { return showZones; } set { Set(ref showZones, value); } }
        public string TemplateFileName { get { return templateFileName; } set { Set(ref templateFileName, value); } }
        public string StandardSizeName { get { return standardSizeName; } set { Set(ref standardSizeName, value); } }
        public PageSizingMode PageSizingMode { get { return pageSizingMode; } set { Set(ref pageSizingMode, value); } }

        /// <summary>The sheet without its margins.</summary>
        public Rect WorkingArea => new Rect(margin.Left, margin.Top,
            System.Math.Max(0, size.Width - margin.Left - margin.Right), System.Math.Max(0, size.Height - margin.Top - margin.Bottom));

        public PageProperties Clone() => (PageProperties)MemberwiseClone();

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            BeforePropertyChanged?.Invoke(this, new PagePropertiesChangeEventArgs(propertyName, field, value));
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A page of a drawing document: its sheet and its top-level items. Adding sets the item's Page and Document and
    /// raises the document's ItemAdded; removing raises ItemRemoving and ItemRemoved.
    /// </summary>
    public class DrawingDocumentPage : DrawingObject
    {
        private readonly ObservableCollection<DrawingDocumentItem> items = new ObservableCollection<DrawingDocumentItem>();

        public DrawingDocumentPage(int id)
            : base(id)
        {
            SheetProperties = new PageProperties();
            SheetProperties.PropertyChanged += (s, e) => OnPropertyChanged(e.PropertyName);
            SheetProperties.BeforePropertyChanged += (s, e) => BeforePropertyChanged?.Invoke(this, e);
        }

        public event EventHandler<PagePropertiesChangeEventArgs> BeforePropertyChanged;

        public PageProperties SheetProperties { get; }

        public IEnumerable<DrawingDocumentItem> Items => items;

        // The sheet properties as the serialization maps read and write them.
        public double Width => SheetProperties.Size.Width;
        public double Height => SheetProperties.Size.Height;
        public double MarginLeft => SheetProperties.Margin.Left;
        public double MarginTop => SheetProperties.Margin.Top;
        public double MarginRight => SheetProperties.Margin.Right;
        public double MarginBottom => SheetProperties.Margin.Bottom;
        public int ZoneCountHorizontal { get { return SheetProperties.HorizontalZoneCount; } set { SheetProperties.HorizontalZoneCount = value; } }
        public int ZoneCountVertical { get { return SheetProperties.VerticalZoneCount; } set { SheetProperties.VerticalZoneCount = value; } }
        public bool ShowZones { get { return SheetProperties.ShowZones; } set { SheetProperties.ShowZones = value; } }
        public string TemplateFileName { get { return SheetProperties.TemplateFileName; } set { SheetProperties.TemplateFileName = value; } }
        public string StandardSizeName { get { return SheetProperties.StandardSizeName; } set { SheetProperties.StandardSizeName = value; } }
        public PageSizingMode SheetSizingMode { get { return SheetProperties.PageSizingMode; } set { SheetProperties.PageSizingMode = value; } }

        /// <summary>A page whose sheet has the named standard size (A4 when unknown) and the given sizing mode.</summary>
        public static DrawingDocumentPage FromStandardSize(string standardSizeName, PageSizingMode sizingMode)
        {
            var page = new DrawingDocumentPage(0);
            var name = string.IsNullOrEmpty(standardSizeName) ? "A4" : standardSizeName;
            Size size;
            if (StandardSizesMm.TryGetValue(name, out var mm))
                size = new Size(mm.Width * 72 / 25.4, mm.Height * 72 / 25.4);
            else
                size = PageProperties.DefaultSize;
            page.SheetProperties.StandardSizeName = name;
            page.SheetProperties.Size = size;
            page.SheetProperties.PageSizingMode = sizingMode;
            return page;
        }

        public void Add(IEnumerable<DrawingDocumentItem> items)
        {
            foreach (var item in items.ToList())
                Add(item);
        }

        public void Remove(IEnumerable<DrawingDocumentItem> items)
        {
            foreach (var item in items.ToList())
                Remove(item);
        }

        public void Add(DrawingDocumentItem item)
        {
            if (items.Contains(item))
                return;
            item.Document = Document;
            items.Add(item);
            item.Page = this;
            item.PropertyChanged += Item_PropertyChanged;
            Document?.OnItemAdded(item);
        }

        public void Remove(DrawingDocumentItem item)
        {
            if (!items.Contains(item))
                return;
            Document?.OnItemRemoving(item);
            item.PropertyChanged -= Item_PropertyChanged;
            items.Remove(item);
            item.Page = null;
            Document?.OnItemRemoved(item);
        }

        /// <summary>The item with the id among the page's items and their children.</summary>
        public DrawingDocumentItem GetItemById(int id) => AllItems(items).FirstOrDefault(i => i.Id == id);

        public override void InvalidateVisual()
        {
            foreach (var item in items)
                item.InvalidateVisual();
        }

        /// <summary>Asks listeners to check the items for overlaps again.</summary>
        public void InvalidateCollision() => OnPropertyChanged("InvalidateCollision");

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e) => Document?.OnItemPropertyChanged(sender, e);

        /// <summary>The items and, under each items host, its children.</summary>
        internal static IEnumerable<DrawingDocumentItem> AllItems(IEnumerable<DrawingDocumentItem> roots)
        {
            foreach (var item in roots)
            {
                yield return item;
                if (item is ItemsHostDrawingDocumentItem host)
                    foreach (var child in AllItems(host.Children))
                        yield return child;
            }
        }

        /// <summary>The standard sheet sizes (landscape, millimetres) as the sheet size service lists them.</summary>
        private static readonly Dictionary<string, Size> StandardSizesMm = new Dictionary<string, Size>
        {
            ["A0"] = new Size(1189, 841), ["A1"] = new Size(841, 594), ["A2"] = new Size(594, 420), ["A3"] = new Size(420, 297),
            ["A4"] = new Size(297, 210), ["ANSI A"] = new Size(279, 216), ["ANSI B"] = new Size(432, 279), ["ANSI C"] = new Size(559, 432),
            ["ANSI D"] = new Size(864, 559), ["ANSI E"] = new Size(1118, 864), ["Letter"] = new Size(279, 216), ["Legal"] = new Size(356, 216),
            ["Tabloid"] = new Size(432, 279),
        };
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public class DrawingDocumentItemEventArgs : EventArgs
    {
        public DrawingDocumentItemEventArgs(DrawingDocumentItem item)
        {
            Item = item;
        }

        public DrawingDocumentItem Item { get; }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    /// <summary>Grid, snapping, zones, colours, dimension precision, line style presets and the default font of a document.</summary>
    public class DrawingDocumentOptions : INotifyPropertyChanged
    {
        private bool gridVisible = true;
        private double gridSize = 10;
        private int gridMultiplier = 5;
        private Color gridColor = Colors.LightGray;
        private bool snapEnabled = true;
        private bool snapToVertices = true;
        private bool snapToLineCenters = true;
        private bool snapToCircleCenters = true;
        private bool snapToGrid = true;
        private bool snapToPrimitiveBoundaries = true;
        private double snappingDistance = 8;
        private ZoneLetterPosition zoneLetterPosition;
        private ZoneOrigin zoneOrigin;
        private bool iterateZonesAcrossSheets;
        private Color sheetColor = Colors.White;
        private Color borderColor = Colors.Black;
        private FontStyle fontStyle;
        private int primaryNominalPrecision = 2;
        private int primaryTolerancePrecision = 2;
        private int dualNominalPrecision = 2;
        private int dualTolerancePrecision = 2;
        private LineStyleSettings lineStyleSettings = new LineStyleSettings();
        private string decimalSeparator = ".";
        private Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.Scale scale = new Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.Scale();

        public event PropertyChangedEventHandler PropertyChanged;

        public bool GridVisible { get { return gridVisible; } set { Set(ref gridVisible, value); } }
        public double GridSize { get { return gridSize; } set { Set(ref gridSize, value); } }
        public int GridMultiplier { get { return gridMultiplier; } set { Set(ref gridMultiplier, value); } }
        public Color GridColor { get { return gridColor; } set { Set(ref gridColor, value); } }
        public bool SnapEnabled { get { return snapEnabled; } set { Set(ref snapEnabled, value); } }
        public bool SnapToVertices { get { return snapToVertices; } set { Set(ref snapToVertices, value); } }
        public bool SnapToLineCenters { get { return snapToLineCenters; } set { Set(ref snapToLineCenters, value); } }
        public bool SnapToCircleCenters { get { return snapToCircleCenters; } set { Set(ref snapToCircleCenters, value); } }
        public bool SnapToGrid { get { return snapToGrid; } set { Set(ref snapToGrid, value); } }
        public bool SnapToPrimitiveBoundaries { get { return snapToPrimitiveBoundaries; } set { Set(ref snapToPrimitiveBoundaries, value); } }
        public double SnappingDistance { get { return snappingDistance; } set { Set(ref snappingDistance, value); } }
        public ZoneLetterPosition ZoneLetterPosition { get { return zoneLetterPosition; } set { Set(ref zoneLetterPosition, value); } }
        public ZoneOrigin ZoneOrigin { get { return zoneOrigin; } set { Set(ref zoneOrigin, value); } }
        public bool IterateZonesAcrossSheets { get { return iterateZonesAcrossSheets; } set { Set(ref iterateZonesAcrossSheets, value); } }
        public Color SheetColor { get { return sheetColor; } set { Set(ref sheetColor, value); } }
        public Color BorderColor { get { return borderColor; } set { Set(ref borderColor, value); } }
        public FontStyle FontStyle { get { return fontStyle; } set { Set(ref fontStyle, value); } }
        public int PrimaryNominalPrecision { get { return primaryNominalPrecision; } set { Set(ref primaryNominalPrecision, value); } }
        public int PrimaryTolerancePrecision { get { return primaryTolerancePrecision; } set { Set(ref primaryTolerancePrecision, value); } }
        public int DualNominalPrecision { get { return dualNominalPrecision; } set { Set(ref dualNominalPrecision, value); } }
        public int DualTolerancePrecision { get { return dualTolerancePrecision; } set { Set(ref dualTolerancePrecision, value); } }
        public LineStyleSettings LineStyleSettings { get { return lineStyleSettings; } set { Set(ref lineStyleSettings, value); } }
        public string DecimalSeparator { get { return decimalSeparator; } set { Set(ref decimalSeparator, value); } }
        public Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.Scale Scale { get { return scale; } set { Set(ref scale, value); } }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A system-design drawing: pages of items over a logical document, with options, defaults, parameters, the
    /// command context (undo/redo) and item events. Item ids are unique in the document (<see cref="GenItemId"/>).
    /// </summary>
    public class DrawingDocument : INotifyPropertyChanged
    {
        private DrawingDocumentOptions documentOptions;
        private DrawingDocumentPage currentPage;
        private MeasurementSystem measurementSystem;
        private bool isModified;
        private int updateLevel;

        public DrawingDocument(int id, LogicalDocument logicalDocument)
        {
            Id = id;
            LogicalDocument = logicalDocument;
            DocumentOptions = new DrawingDocumentOptions();
            Pages.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null)
                    foreach (DrawingDocumentPage page in e.NewItems)
                        page.Document = this;
                DocumentPageCollectionChanged?.Invoke(this, EventArgs.Empty);
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>A property of <see cref="DocumentOptions"/> changed (or the options were replaced: null name).</summary>
        public event PropertyChangedEventHandler DocumentOptionsChanged;

        public event EventHandler DocumentPageCollectionChanged;
        public event EventHandler<DrawingDocumentItemEventArgs> ItemAdded;
        public event EventHandler<DrawingDocumentItemEventArgs> ItemRemoving;
        public event EventHandler<DrawingDocumentItemEventArgs> ItemRemoved;

        /// <summary>A property of an item on one of the pages changed; the sender is the item.</summary>
        public event PropertyChangedEventHandler ItemPropertyChanged;

        public int Id { get; }

        public LogicalDocument LogicalDocument { get; }

        public string FileName { get; set; }

        public DrawingDocumentKind DocumentKind { get; set; }

        public int MaxItemId { get; set; }

        public ObservableCollection<DrawingDocumentPage> Pages { get; } = new ObservableCollection<DrawingDocumentPage>();

        public ObservableCollection<DrawingDocumentParameter> Parameters { get; } = new ObservableCollection<DrawingDocumentParameter>();

        /// <summary>The item types that can be selected with the mouse.</summary>
        public List<DrawingDocumentItemType> SelectableObjects { get; } =
            Enum.GetValues(typeof(DrawingDocumentItemType)).Cast<DrawingDocumentItemType>().ToList();

        public DocumentDefault DocumentDefaults { get; set; } = new DocumentDefault();

        public DocumentContext Context { get; set; }

        public ICommandContext CommandContext => Context?.CommandContext;

        /// <summary>The ECO (design change) handler of the open document, created on first use by the server document.</summary>
        public RT_Workspace.IECO EcoImplementer { get; set; }

        public DrawingDocumentOptions DocumentOptions
        {
            get { return documentOptions; }
            set
            {
                if (documentOptions == value)
                    return;
                if (documentOptions != null)
                    documentOptions.PropertyChanged -= Options_PropertyChanged;
                documentOptions = value;
                if (documentOptions != null)
                    documentOptions.PropertyChanged += Options_PropertyChanged;
                OnPropertyChanged();
                DocumentOptionsChanged?.Invoke(this, new PropertyChangedEventArgs(null));
            }
        }

        public LineStyleSettings LineStyleSettings => DocumentOptions.LineStyleSettings;

        public FontStyle FontStyle => DocumentOptions.FontStyle;

        public DrawingDocumentPage CurrentPage
        {
            get { return currentPage ?? Pages.FirstOrDefault(); }
            set
            {
                if (currentPage == value)
                    return;
                currentPage = value;
                OnPropertyChanged();
            }
        }

        public MeasurementSystem MeasurementSystem
        {
            get { return measurementSystem; }
            set
            {
                if (measurementSystem == value)
                    return;
                measurementSystem = value;
                OnPropertyChanged();
            }
        }

        public bool IsModified
        {
            get { return isModified; }
            set
            {
                if (isModified == value)
                    return;
                isModified = value;
                OnPropertyChanged();
            }
        }

        public bool IsUpdating => updateLevel > 0;

        /// <summary>A new item id, larger than any id given before.</summary>
        public int GenItemId() => ++MaxItemId;

        public void ResetCurrentPage() => CurrentPage = Pages.FirstOrDefault();

        public void BeginUpdate() => updateLevel++;

        public void EndUpdate()
        {
            if (updateLevel > 0)
                updateLevel--;
        }

        internal void OnItemAdded(DrawingDocumentItem item)
        {
            IsModified = true;
            ItemAdded?.Invoke(this, new DrawingDocumentItemEventArgs(item));
        }

        internal void OnItemRemoving(DrawingDocumentItem item) => ItemRemoving?.Invoke(this, new DrawingDocumentItemEventArgs(item));

        internal void OnItemRemoved(DrawingDocumentItem item)
        {
            IsModified = true;
            ItemRemoved?.Invoke(this, new DrawingDocumentItemEventArgs(item));
        }

        internal void OnItemPropertyChanged(object item, PropertyChangedEventArgs e) => ItemPropertyChanged?.Invoke(item, e);

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        private void Options_PropertyChanged(object sender, PropertyChangedEventArgs e) => DocumentOptionsChanged?.Invoke(this, e);
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry
{
    /// <summary>
    /// One segment of a region outline: a line to <see cref="Point"/>, or an arc around <see cref="Center"/> with
    /// <see cref="Radius"/> from <see cref="Angle1"/> to <see cref="Angle2"/> (degrees, counter-clockwise).
    /// </summary>
    public class DrawingPolySegment
    {
        public PolySegmentKind Kind { get; set; }
        public Point Point { get; set; }
        public Point Center { get; set; }
        public double Radius { get; set; }
        public double Angle1 { get; set; }
        public double Angle2 { get; set; }

        public DrawingPolySegment Clone() => (DrawingPolySegment)MemberwiseClone();

        public void CopyTo(DrawingPolySegment target)
        {
            target.Kind = Kind;
            target.Point = Point;
            target.Center = Center;
            target.Radius = Radius;
            target.Angle1 = Angle1;
            target.Angle2 = Angle2;
        }

        /// <summary>The segment's end point for a line, the box of its circle for an arc.</summary>
        public Rect GetBounds()
        {
            if (Kind == PolySegmentKind.Arc)
                return new Rect(Center.X - Radius, Center.Y - Radius, 2 * Radius, 2 * Radius);
            return new Rect(Point, Point);
        }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.UI
{
    /// <summary>What lies under a window point: document, page, point on the page and the item hit (if any).</summary>
    public class DrawingHitTestResult
    {
        public DrawingDocument Document { get; set; }
        public DrawingDocumentPage Page { get; set; }
        public IDrawingPageRenderer PageRenderer { get; set; }
        public Point PointOnPage { get; set; }
        public DrawingDocumentItem DrawingItem { get; set; }
        public IDrawingItemRenderer DrawingItemRenderer { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    /// <summary>One item an edit works on.</summary>
    public class DrawingItemEditingData
    {
        public DrawingDocumentItem Item { get; set; }
        public DrawingDocumentItemType ItemType { get; set; }
        public IDrawingItemRenderer Renderer { get; set; }
        public Point MouseDraggingStartPointOnPage { get; set; }
        public int? MouseDraggingControlPointIndex { get; set; }
    }

    /// <summary>An edit the UI starts: mode, items, and a mode-specific state (e.g. the connection type to create).</summary>
    public class DrawingDocumentEditingData
    {
        public IDrawingDocumentUI UI { get; set; }
        public DrawingItemEditingMode EditingMode { get; set; }
        public DrawingItemEditingData[] EditingItems { get; set; } = new DrawingItemEditingData[0];
        public object State { get; set; }

        public DrawingDocument Document => UI?.DrawingDocument;

        public DrawingDocumentOptions DocumentOptions => Document?.DocumentOptions;

        /// <summary>True when one of the edited items has one of the types.</summary>
        public bool HasItemType(params DrawingDocumentItemType[] itemTypes)
            => EditingItems != null && EditingItems.Any(i => itemTypes.Contains(i.ItemType));

        public bool IsEditingMode(params DrawingItemEditingMode[] modes) => modes.Contains(EditingMode);
    }
}
