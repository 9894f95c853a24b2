/*
 * Chooses and applies the starting styles for a new drawing item based on its item type. The
 * shared factory collects every exported IDefaultStyleProvider once, through the composition
 * service, and GetProvider returns the first one whose CanApply accepts the type. If none accepts
 * it, GetProvider returns a new reflection-based fallback. Each exported provider's Apply casts
 * the item to the concrete class for its types and fills style members, mostly from the
 * DocumentDefault passed in, sometimes from its own properties. The caller must pass an item whose
 * runtime class matches the provider's cast, or Apply throws InvalidCastException.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Infrastructure.Composition;
using RT_SystemDesign.ECO;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles
{
    [Export(typeof(IDefaultStyleProviderFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class DefaultStyleProviderFactory : IDefaultStyleProviderFactory
    {
        /// <summary>
        /// Filled once in the constructor and never changed afterwards, so every GetProvider call
        /// searches the same list in the same order.
        /// </summary>
        private readonly List<IDefaultStyleProvider> styleProviders = new List<IDefaultStyleProvider>();

        [ImportingConstructor]
        public DefaultStyleProviderFactory([Import] IComponentCompositionService compositionService)
        {
            // Providers are resolved once, when the shared factory is created; exports that appear
            // later are not picked up.
            var providers = compositionService.ResolveAll<IDefaultStyleProvider>();
            this.styleProviders.AddRange(providers);
        }

        public IDefaultStyleProvider GetProvider(DrawingDocumentItemType itemType)
        {
            // The first match wins, so the order ResolveAll returns only matters when two
            // providers accept the same type. The exported providers in this file accept disjoint
            // types, for example Arc and Arc3 only go to ArcDefaults.
            var stylesProvider = this.styleProviders.FirstOrDefault(p => p.CanApply(itemType));
            // The fallback has no Export attribute, so composition never supplies it; a new
            // instance is created on every call that finds no match.
            return stylesProvider ?? new DefaultsStyles.DefaultStyleProvider();
        }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
    using System.ComponentModel.Composition;
    using System.Windows.Media;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
    using Helpers;

    [Export(typeof(IDefaultStyleProvider))]
    public class ArcDefaults : IDefaultStyleProvider
    {
        public System.Windows.Point CenterPoint => new System.Windows.Point(0, 0);

        public LineStyle LineStyle
        {
            get
            {
                return new LineStyle
                {
                    Color = RenderingDefaults.DefaultGeometryColor,
                    ThicknessPresetId = (int)BuiltInLineThickness.Small,
                    DashPatternPresetId = (int)BuiltInLineStyle.Solid
                };
            }
        }

        /// <summary>
        /// 0.01 mm, converted to the point units used for item geometry.
        /// </summary>
        public double Radius => MeasurementUnitsHelper.MmsToPoints(0.01);

        public double StartAngle => 0d;

        public double EndAngle => 90d;

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.Arc || type == DrawingDocumentItemType.Arc3;
        }

        /// <summary>
        /// Arc geometry comes from this provider's own properties, which gives a sweep from 0 to 90
        /// around the origin, while the line style comes from the document defaults.
        /// </summary>
        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            var arc = (Implementation.Geometry.ArcDocumentItem)item;

            arc.CenterPoint = CenterPoint;
            arc.Radius = Radius;
            arc.StartAngle = StartAngle;
            arc.EndAngle = EndAngle;

            arc.LineStyle = defaults.Arc.LineStyle;
        }
    }

    [Export(typeof(IDefaultStyleProvider))]
    public class RegionDefaults : IDefaultStyleProvider
    {
        public LineStyle LineStyle
        {
            get
            {
                return new LineStyle
                {
                    Color = RenderingDefaults.DefaultGeometryColor,
                    ThicknessPresetId = (int)BuiltInLineThickness.Small,
                    DashPatternPresetId = (int)BuiltInLineStyle.Solid
                };
            }
        }

        public FillStyle FillStyle
        {
            get
            {
                return new FillStyle
                {
                    Color = RenderingDefaults.DefaultFillStyle.Color
                };
            }
        }

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.Region;
        }

        /// <summary>
        /// The item's FillStyle is rebuilt from a single value: defaults.Region.FillStyle is a
        /// color, not a FillStyle object.
        /// </summary>
        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            var region = (Implementation.Geometry.RegionDocumentItem)item;

            region.LineStyle = defaults.Region.LineStyle;
            region.FillStyle = new FillStyle { Color = defaults.Region.FillStyle };
        }
    }

    [Export(typeof(IDefaultStyleProvider))]
    public class CalloutDefaults : IDefaultStyleProvider
    {
        /// <summary>
        /// This is a single instance created with the provider. Apply assigns a clone of it, so each
        /// callout styled by this provider gets its own LineStyle object.
        /// </summary>
        public LineStyle LineStyle { get; } = new LineStyle
        {
            Color = Color.FromRgb(192, 0, 0),
            ThicknessPresetId = (int)BuiltInLineThickness.Small,
            DashPatternPresetId = (int)BuiltInLineStyle.Solid
        };

        /// <summary>
        /// Each read returns a fresh clone, so two callouts never receive the same font object.
        /// </summary>
        public FontStyle FontStyle => RenderingDefaults.DefaultFontStyle.Clone();

        public ArrowStyle ArrowStyle => RenderingDefaults.DefaultArrowStyle.Clone();
        public double ElbowLength => MeasurementUnitsHelper.MmsToPoints(2);
        public CalloutElbowPosition ElbowPosition => CalloutElbowPosition.Right;
        public CalloutElbowStyle ElbowStyle => CalloutElbowStyle.ElbowBeforeTag;

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.Callout;
        }

        /// <summary>
        /// Every value comes from this provider's own properties; the defaults argument is not read
        /// here.
        /// </summary>
        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            var callout = (CalloutDocumentItem)item;

            callout.LineStyle = this.LineStyle.Clone();

            callout.FontStyle = this.FontStyle;
            callout.ElbowStyle = this.ElbowStyle;
            callout.ElbowLength = this.ElbowLength;
            callout.ElbowPosition = this.ElbowPosition;
        }
    }

    [Export(typeof(IDefaultStyleProvider))]
    public class CircleDefaults : IDefaultStyleProvider
    {
        public LineStyle LineStyle => RenderingDefaults.DefaultLineStyle.Clone();
        public FillStyle FillStyle => RenderingDefaults.DefaultFillStyle.Clone();

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.Circle;
        }

        /// <summary>
        /// Same pattern as regions: the line style is taken from the circle defaults, and a new
        /// FillStyle is built around the stored fill color.
        /// </summary>
        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            var circle = (Implementation.Geometry.CircleDocumentItem)item;

            circle.LineStyle = defaults.Circle.LineStyle;
            circle.FillStyle = new FillStyle { Color = defaults.Circle.FillStyle };
        }
    }

    [Export(typeof(IDefaultStyleProvider))]
    public class ConnectionDefaults : IDefaultStyleProvider
    {
        /// <summary>
        /// This is static, so it is initialized before any instance exists; the instance property
        /// initializers below can therefore read it.
        /// </summary>
        private static double defaultLineThickness = Helpers.MeasurementUnitsHelper.MilsToPoints(20);

        /// <summary>
        /// ThicknessPresetId is null, so these styles use the explicit Thickness of 20 mils instead
        /// of a preset.
        /// </summary>
        public LineStyle DirectLineStyle { get; } = new LineStyle
        {
            Color = Color.FromRgb(47, 90, 142),
            DashPattern = RenderingDefaults.LineStyle.DashPatternPresetDashed.DashPattern,
            ThicknessPresetId = null,
            Thickness = defaultLineThickness
        };

        public LineStyle WireLineStyle { get; } = new LineStyle
        {
            Color = RenderingDefaults.DefaultGeometryColor,
            ThicknessPresetId = null,
            Thickness = defaultLineThickness
        };

        public LineStyle HarnessLineStyle { get; } = new LineStyle
        {
            Color = Color.FromRgb(0, 22, 50),
            ThicknessPresetId = null,
            Thickness = defaultLineThickness
        };

        public double JunctionSize { get; } = Helpers.MeasurementUnitsHelper.MilsToPoints(40);
        public double DirectionLineThickness { get; } = defaultLineThickness;
        
        public double DefaultLineThickness { get; } = defaultLineThickness;
        public double DefaultPointGlyphLineThickness { get; } = Helpers.MeasurementUnitsHelper.MilsToPoints(4);

        public double DefaultSelectionAreaThickness { get; } = Helpers.MeasurementUnitsHelper.MilsToPoints(90);
        public double DefaultVisualPointTolerance { get; } = Helpers.MeasurementUnitsHelper.MilsToPoints(10);
        public double DefaultCollisionBoundMargin { get; } = Helpers.MeasurementUnitsHelper.MilsToPoints(10);
        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.ConnectionPoint ||
                   type == DrawingDocumentItemType.Connection ||
                   type == DrawingDocumentItemType.ConnectionGroup;
        }

        /// <summary>
        /// The branch is chosen by item.ItemType rather than by runtime class. Any item type other
        /// than the three listed is left unchanged.
        /// </summary>
        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            switch (item.ItemType)
            {
                case DrawingDocumentItemType.Connection:
                    var connection = (ConnectionDocumentItem)item;
                    // The line style is cloned, so each connection gets its own copy and not the
                    // document's default object.
                    connection.LineStyle = this.GetConnectionByType(connection.ConnectionType, defaults)
                        .LineStyle.Clone();

                    break;
                case DrawingDocumentItemType.ConnectionPoint:
                    var connectionPoint = (Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection.
                        ConnectionPointDocumentItem)item;

                    connectionPoint.LineStyle = this.GetConnectionByType(connectionPoint.ConnectionType, defaults)
                        .LineStyle.Clone();
                    connectionPoint.LineStyle.DashPattern = null;
                    connectionPoint.LineStyle.Thickness = DefaultPointGlyphLineThickness;
                    break;
                case DrawingDocumentItemType.ConnectionGroup:

                    var connectionGroup = (Implementation.Connection.ConnectionGroupDrawingDocumentItem)item;
                    connectionGroup.LineStyle = this.GetConnectionByType(connectionGroup.ConnectionType, defaults)
                        .LineStyle.Clone();
                    // Groups always use DirectionLineThickness, which equals the 20-mil default,
                    // whatever thickness the document default sets.
                    connectionGroup.LineStyle.Thickness = DirectionLineThickness;

                    break;
            }
        }

        /// <summary>
        /// Maps a connection type to the document default block that holds its style. For example,
        /// OneWire shares the Wire block, and Direct or any unlisted type falls through to
        /// DirectConnection.
        /// </summary>
        private IPrimitiveDefaultConnection GetConnectionByType(TSdConnectionType connectionType, DocumentDefault defaults)
        {
            switch (connectionType)
            {
                case TSdConnectionType.Wire:
                case TSdConnectionType.OneWire:
                    return defaults.WireConnection;
                case TSdConnectionType.Cable:
                    return defaults.CableConnection;
                case TSdConnectionType.Harness:
                    return defaults.HarnessConnection;
                default:
                    return defaults.DirectConnection;
            }
        }
    }

    /// <summary>
    /// Used only when no exported provider accepts the type, so CanApply below accepts every type.
    /// </summary>
    public class DefaultStyleProvider : IDefaultStyleProvider
    {
        public bool CanApply(DrawingDocumentItemType type)
        {
            return true;
        }

        /// <summary>
        /// There is one pass per style class, and each pass writes a cloned rendering default into
        /// every matching property. If an item has two properties of the same style class, both
        /// receive the same clone.
        /// </summary>
        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            this.ApplyDefaultStyle(item, RenderingDefaults.DefaultFontStyle.Clone());
            this.ApplyDefaultStyle(item, RenderingDefaults.DefaultLineStyle.Clone());
            this.ApplyDefaultStyle(item, RenderingDefaults.DefaultFillStyle.Clone());
            this.ApplyDefaultStyle(item, RenderingDefaults.DefaultArrowStyle.Clone());
        }

        /// <summary>
        /// T is inferred from the static type of the cloned value, which decides which properties
        /// count as matches.
        /// </summary>
        private void ApplyDefaultStyle<T>(DrawingDocumentItem item, T defaultValue)
        {
            var stylesProperties = GetAssignableProperties<T>(item);

            foreach (var property in stylesProperties)
            {
                property.SetValue(item, defaultValue);
            }
        }

        private System.Reflection.PropertyInfo[] GetAssignableProperties<T>(DrawingDocumentItem item)
        {
            // Reads the runtime class's public properties, so subclasses of DrawingDocumentItem
            // are covered without any per-type code.
            var itemProperties = item.GetType().GetProperties();

            // A property matches when its type is T or derives from or implements T, and it has a
            // setter. Read-only properties are skipped.
            var stylesProperties = itemProperties.Where(
                property => typeof(T).IsAssignableFrom(property.PropertyType) && property.CanWrite).ToArray();
            return stylesProperties;
        }
    }
    }

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
    using System.ComponentModel.Composition;
    using System.Windows.Media;
    using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
    using Melnotro.Designer.SystemDesign.UI.Graphics.Font;

    [Export(typeof(IDefaultStyleProvider))]
    public class LineDefaults : IDefaultStyleProvider
    {
        public LineStyle LineStyle => RenderingDefaults.DefaultLineStyle.Clone();

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.Line;
        }

        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            var line = (Implementation.Geometry.LineDocumentItem)item;
            // Lines take their style from the document's Line defaults, not from this provider's
            // LineStyle property.
            line.LineStyle = defaults.Line.LineStyle;
        }
    }

    [Export(typeof(IDefaultStyleProvider))]
    public class LinkedPropertyDefaults : IDefaultStyleProvider
    {
        public FontStyle FontStyle => RenderingDefaults.DefaultFontStyle.Clone();
        public Color Color => Color.FromRgb(0, 0, 128);
        public OrthogonalRotation Rotation => OrthogonalRotation.Ccw0;
        public bool UseDocumentFont => false;

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.LinkedProperty;
        }

        /// <summary>
        /// Picks the linked-property defaults block from the class of the host item. Modules use
        /// Title for the Other group and Designator for every other group. Module entries use their
        /// Designator. Connections and groups use the designator defaults of the group's connection
        /// type. The method returns null for any other host or connection type.
        /// </summary>
        private Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults.PrimitiveDefaultLinkedProperty GetDefaults(
            Implementation.LinkedPropertyDocumentItem property, DrawingDocumentItem host,
            DocumentDefault defaults)
        {
            if (host is Implementation.ModuleDocumentItem)
            {
                if (property.Group == LinkedPropertyGroupType.Other)
                {
                    return defaults.Module.Title;
                }

                return defaults.Module.Designator;
            }

            if (host is Implementation.ModuleEntryDocumentItem)
            {
                return defaults.ModuleEntry.Designator;
            }

            if (host is Implementation.Connection.ConnectionDocumentItemBase ||
                host is Implementation.Connection.ConnectionGroupDrawingDocumentItem)
            {
                // A group host is used as it is. Any other host here is a connection, and its
                // ConnectionGroup is used; that group must not be null, or the type checks below
                // throw.
                var connectionGroup =
                    host as Implementation.Connection.ConnectionGroupDrawingDocumentItem ??
                    ((Implementation.Connection.ConnectionDocumentItemBase)host).ConnectionGroup;

                if (connectionGroup.ConnectionType == TSdConnectionType.Harness)
                {
                    return defaults.HarnessConnection.Designator;
                }

                if (connectionGroup.ConnectionType == TSdConnectionType.Cable)
                {
                    return defaults.CableConnection.Designator;
                }

                if (connectionGroup.ConnectionType == TSdConnectionType.Direct)
                {
                    return defaults.DirectConnection.Designator;
                }

                // Wire groups use the DirectConnection designator defaults, the same as Direct
                // groups.
                if (connectionGroup.ConnectionType == TSdConnectionType.Wire)
                {
                    return defaults.DirectConnection.Designator;
                }
            }

            return null;
        }


        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            var linkedProperty = (Implementation.LinkedPropertyDocumentItem)item;

            // The host is the item's Parent, so the linked property must already be attached to
            // its owner when it is styled.
            var propertyDefaults = this.GetDefaults(linkedProperty, item.Parent, defaults);

            if (propertyDefaults != null)
            {
                linkedProperty.PropertyFont = propertyDefaults.FontStyle;
                // The text color is taken from the defaults' font color, which keeps Color and
                // PropertyFont in agreement.
                linkedProperty.Color = propertyDefaults.FontStyle.Color;
                linkedProperty.IsVisible = propertyDefaults.IsVisible;
                linkedProperty.LockPropertyValue = propertyDefaults.LockPropertyValue;
            }
            else
            {
                // Without matching document defaults, this provider's own values are used: a
                // cloned default font, the fixed RGB(0, 0, 128) color, and visible text.
                // LockPropertyValue is left as it was.
                linkedProperty.PropertyFont = this.FontStyle;
                linkedProperty.Color = this.Color;
                linkedProperty.IsVisible = true;
            }

            // Both branches end up with rotation Ccw0 and UseDocumentFont set to false.
            linkedProperty.Rotation = this.Rotation;
            linkedProperty.UseDocumentFont = this.UseDocumentFont;
        }
    }
}
