/*
 * Registers the AutoMapper rules that turn drawing-model values and document items into the V1
 * data objects and back. Each model type gets a pair of maps, one for each direction. The
 * model-to-data side sends measurements and angles through PointsData() or AngleDegreesData()
 * instead of copying them by name. The data-to-model side mostly adds IgnoreAllNullStructure and
 * few per-member rules. Item maps are built on one DrawingDocumentItem base pair, whose initialize
 * bracketing the derived item maps pull in through IncludeBase.
 */
using System.Windows;
using System.Windows.Media;

using Melnotro.Designer.SystemDesign.GraphicalObjects;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;

using AutoMapper;

using ArrowStyle = Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.ArrowStyle;
using ArrowStyleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.ArrowStyleData;
using Color = System.Windows.Media.Color;
using DimensionAnchor = Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Dimensions.DimensionAnchor;
using DimensionAnchorData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DimensionAnchorData;
using DrawingDocumentItem = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.DrawingDocumentItem;
using DrawingDocumentItemData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DrawingDocumentItemData;
using DrawingPolySegment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry.DrawingPolySegment;
using DrawingPolySegmentData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.DrawingPolySegmentData;
using FillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;
using FillStyleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.FillStyleData;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using FontStyleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.FontStyleData;
using GroupDrawingDocumentItem = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.GroupDrawingDocumentItem;
using LineStyle = Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle;
using Margin = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Margin;
using MarginData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.MarginData;
using Point = System.Windows.Point;
using PointData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.PointData;
using Rect = System.Windows.Rect;
using RectData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.RectData;
using Scale = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.Scale;
using ScaleData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.ScaleData;
using Size = System.Windows.Size;
using SizeData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.SizeData;
using Vector = System.Windows.Vector;
using VectorData = Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1.VectorData;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Serialization
{
    /// <summary>
    /// Текущее правило маппинга.
    /// Правило работает так, что при использовании одного и того же правила и в сериализации
    /// и в дсериализации правило должно быть двунаправленным для любых значений.
    /// </summary>
    public partial class SerializationConfiguration : AutoMapper.Profile
    {
        #region Private voids
        /// <summary>
        /// Sets up the value-type pairs used inside item maps, such as styles, geometry, margins
        /// and colors. A nested member of one of these types can only be converted if its pair is
        /// set up here.
        /// </summary>
        private void RegisterDtoPrimitives()
        {
            #region DrawingDocument DTO <-> Dto

            // Both directions rely on member-name matching alone, because neither map has
            // ForMember rules.
            CreateMap<DimensionAnchor, DimensionAnchorData>();
            CreateMap<DimensionAnchorData, DimensionAnchor>()
                .IgnoreAllNullStructure();

            // Thickness goes through PointsData() rather than being copied by name. DashPattern is
            // written only when the source pattern is non-null; a null pattern leaves the data
            // object's DashPattern as its own default.
            CreateMap<LineStyle, LineStyleData>()
                .ForMember(data => data.Thickness, opts => opts.MapFrom(i => i.Thickness.PointsData()))
                .ForMember(data => data.DashPattern, opts => opts.Condition(i => i.DashPattern != null));
            // Both conditions look at the data object. A file with no Color or no DashPattern
            // leaves those members of the LineStyle at whatever the destination already holds,
            // instead of overwriting them with null.
            CreateMap<LineStyleData, LineStyle>()
                .IgnoreAllNullStructure()
                .ForMember(data => data.DashPattern, opts => opts.Condition(i => i.DashPattern != null))
                .ForMember(data => data.Color, opts => opts.Condition(i => i.Color != null));
     
            // All three arrow measurements are converted through PointsData(). The reverse map has
            // no matching per-member rules, so data members are matched by name.
            CreateMap<ArrowStyle, ArrowStyleData>()
                .ForMember(data => data.Width, opts => opts.MapFrom(i => i.Width.PointsData()))
                .ForMember(data => data.Length, opts => opts.MapFrom(i => i.Length.PointsData()))
                .ForMember(data => data.FullLength, opts => opts.MapFrom(i => i.FullLength.PointsData()));
            CreateMap<ArrowStyleData, ArrowStyle>()
                .IgnoreAllNullStructure();

            // Rotation is an angle and uses AngleDegreesData(). HatchLineThickness is a length and
            // uses PointsData().
            CreateMap<FillStyle, FillStyleData>()
                .ForMember(data => data.Rotation, opts => opts.MapFrom(i => i.Rotation.AngleDegreesData()))
                .ForMember(data => data.HatchLineThickness, opts => opts.MapFrom(i => i.HatchLineThickness.PointsData()));
            CreateMap<FillStyleData, FillStyle>()
                .IgnoreAllNullStructure();

            CreateMap<FontStyle, FontStyleData>()
                .ForMember(data => data.Size, opts => opts.MapFrom(i => i.Size.PointsData()));
            CreateMap<FontStyleData, FontStyle>()
                .IgnoreAllNullStructure();

            // Numenator and Denominator both pass through PointsData(), exactly as the length
            // members of the other style maps do.
            CreateMap<Scale, ScaleData>()
                .ForMember(data => data.Numenator, opts => opts.MapFrom(i => i.Numenator.PointsData()))
                .ForMember(data => data.Denominator, opts => opts.MapFrom(i => i.Denominator.PointsData()));
            CreateMap<ScaleData, Scale>()
                .IgnoreAllNullStructure();

            // This and the Margin and Vector pairs below follow one pattern. Every numeric member
            // on the model side is converted with PointsData(), while the reverse map gives no
            // per-member rules.
            CreateMap<Size, SizeData>()
                .ForMember(data => data.Width, opts => opts.MapFrom(i => i.Width.PointsData()))
                .ForMember(data => data.Height, opts => opts.MapFrom(i => i.Height.PointsData()));
            CreateMap<SizeData, Size>()
                .IgnoreAllNullStructure();

            CreateMap<Margin, MarginData>()
                .ForMember(data => data.Top, opts => opts.MapFrom(i => i.Top.PointsData()))
                .ForMember(data => data.Left, opts => opts.MapFrom(i => i.Left.PointsData()))
                .ForMember(data => data.Right, opts => opts.MapFrom(i => i.Right.PointsData()))
                .ForMember(data => data.Bottom, opts => opts.MapFrom(i => i.Bottom.PointsData()));
            CreateMap<MarginData, Margin>()
                .IgnoreAllNullStructure();

            // Color, Point and Rect are mapped by member name in both directions, with no
            // conversion calls.
            CreateMap<Color, ColorData>();
            CreateMap<ColorData, Color>()
                .IgnoreAllNullStructure();

            CreateMap<Vector, VectorData>()
                .ForMember(data => data.X, opts => opts.MapFrom(i => i.X.PointsData()))
                .ForMember(data => data.Y, opts => opts.MapFrom(i => i.Y.PointsData()));
            CreateMap<VectorData, Vector>()
                .IgnoreAllNullStructure();

            CreateMap<Point, PointData>();
            CreateMap<PointData, Point>()
                .IgnoreAllNullStructure();

            // This is the only reverse map in this method without IgnoreAllNullStructure, so its
            // destination members follow AutoMapper's default handling.
            CreateMap<DrawingPolySegment, DrawingPolySegmentData>();
            CreateMap<DrawingPolySegmentData, DrawingPolySegment>();

            // Rect is a System.Windows struct, so the reverse map yields a new value rather than
            // filling an existing object.
            CreateMap<Rect, RectData>();
            CreateMap<RectData, Rect>()
                .IgnoreAllNullStructure();

            #endregion
        }
        #endregion

        #region Public voids

        /// <summary>
        /// Регистрация простых сопоставлений для графических элементов.
        /// </summary>
        public void RegisterDrawingItemsMapping()
        {
            // DrawingDocumentItem is registered before every specific item type, matching the
            // base-first order the item maps are written for. The derived maps point at the base
            // pair through IncludeBase.
            RegisterDrawingDocumentItem();
            RegisterGroup();
            RegisterRectangle();
            RegisterCircle();
            RegisterLine();
            RegisterText();
            RegisterArc();
            RegisterRegion();
            RegisterLinkedProperty();
            RegisterModule();
            RegisterModuleEntry();
            RegisterConnection();
            RegisterFunctionalBlock();
            RegisterPowerPort();
            RegisterNote();
            RegisterPicture();
            RegisterCallout();
        }
        #endregion

        private void RegisterDrawingDocumentItem()
        {
            // правило отображения объекта в data-объект
            CreateMap<DrawingDocumentItem, DrawingDocumentItemData>();
            // правила трансляции из data-объекта в объект при условии что правило для базового объекта уже добавлено
            CreateMap<DrawingDocumentItemData, DrawingDocumentItem>()
                .BeforeMap((data, item) => item.BeginInitialize()) // перед тем как получить из data объекта объект производим инициализацию объкта. Это скрывает все уведомления об изменениях параметров объекта что позволяет исключить бесконечную рекурсию изменений.
                .AfterMap((data, item) => item.EndInitialize(false)) // после трансляции объекта - завершить инициализацию.
                .IgnoreAllNullStructure(); // правило указывает о игнорировании всех полей, невидимых для сериализации (например com е-свойства или поле индексатора), т.е. разрешено считать в структуру только те поля, что определены в data объекте
        }

        private void RegisterGroup()
        {
            // A group carries its key in the GroupKey field. Both ForMember calls set up the same
            // member: GroupKey is read from Key, and a null Key is written as an empty string. For
            // example, a group whose Key is null is saved with GroupKey "".
            CreateMap<GroupDrawingDocumentItem, GroupObjectData>()
                .IncludeBase<DrawingDocumentItem, DrawingDocumentItemData>()
                .ForMember(data => data.GroupKey, opts => opts.NullSubstitute(string.Empty))
                .ForMember(data => data.GroupKey, opts => opts.MapFrom(i => i.Key));

            // Building the group uses its (id, key) constructor, fed from Id and GroupKey. A group
            // read back from the file therefore gets its id and key when it is created, while the
            // base map's BeforeMap/AfterMap initialize bracketing comes in through IncludeBase.
            CreateMap<GroupObjectData, GroupDrawingDocumentItem>()
                .IncludeBase<DrawingDocumentItemData, DrawingDocumentItem>()
                .IgnoreAllNullStructure()
                .ConstructUsing(data => new GroupDrawingDocumentItem(data.Id, data.GroupKey));
        }
    }
}
