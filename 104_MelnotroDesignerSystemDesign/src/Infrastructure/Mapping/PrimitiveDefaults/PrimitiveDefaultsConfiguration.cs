/*
 * Registers AutoMapper maps from each defaults or drawing-item type to itself, so a configured
 * object can be copied into a new or existing instance of the same type. The constructor runs the
 * primitive-defaults registration. In that registration, most types are copied member by member by
 * name-matching convention, and one type is built through its Clone method first. The drawing-item
 * method declares style maps that build copies through Clone, and item maps that copy only the
 * members named in ForMember, plus the selection members a note map ignores.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using AutoMapper;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.PrimitiveDefaults
{
    /// <summary>
    /// As an AutoMapper Profile, its maps take effect only once the profile is added to a
    /// MapperConfiguration; all maps must therefore be declared by the time construction finishes.
    /// </summary>
    public class PrimitiveDefaultsConfiguration : Profile
    {
        /// <summary>
        /// Declaring maps here, rather than in a later call, ensures they exist when AutoMapper
        /// reads the profile.
        /// </summary>
        public PrimitiveDefaultsConfiguration()
            : base()
        {
            ConfigurationPrimitiveDefaults();
        }

        /// <summary>
        /// Each map here has the same source and destination type, so mapping one item onto another
        /// copies style and layout settings between items of one kind.
        /// </summary>
        private void ConfigurationPrimitiveDefaultsDrawingItem()
        {
            // With ConstructUsing, the destination is created by the Clone delegate and then has
            // its members filled by convention. A LineStyle reached through an item's LineStyle
            // member is therefore copied rather than shared by reference.
            base.CreateMap<LineStyle, LineStyle>()
                .ConstructUsing(lstyle => lstyle.Clone());

            base.CreateMap<FillStyle, FillStyle>()
                .ConstructUsing(fstyle => fstyle.Clone());

            base.CreateMap<ArrowStyle, ArrowStyle>()
                .ConstructUsing(style => style.Clone()); 

            base.CreateMap<FillStyle, FillStyle>()
                .ConstructUsing(fstyle => fstyle.Clone());

            CreateMap<DrawingDocumentItem, DrawingDocumentItem>()
                  .IgnoreAll();

            // ForMember entries with MapFrom name the members these maps copy; here a line item's
            // LineStyle is taken from the source item and routed through the LineStyle map above.
            CreateMap<LineDocumentItem, LineDocumentItem>()
                  .IgnoreAllBase()
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle));
            
            CreateMap<CircleDocumentItem, CircleDocumentItem>()
                  .IgnoreAllBase()
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle))
                  .ForMember(item => item.FillStyle, opts => opts.MapFrom(i => i.FillStyle));
            
            CreateMap<TextDocumentItem, TextDocumentItem>()
                  .IgnoreAllBase()
                  .ForMember(item => item.Rect, opts => opts.MapFrom(i => i.Rect));

            CreateMap<RectangleDocumentItem, RectangleDocumentItem>()
                  .IgnoreAllBase()
                  .ForMember(item => item.Rect, opts => opts.MapFrom(i => i.Rect));

            // Rotation and MaintainAspectRatio come straight from the source picture, so a picture
            // copy keeps its orientation and aspect setting.
            CreateMap<PictureDocumentItem, PictureDocumentItem>()
                  .IgnoreAll()
                  .ForMember(item => item.MaintainAspectRatio,
                  opts => opts.MapFrom(i => i.MaintainAspectRatio))
                  .ForMember(item => item.Rotation, opts => opts.MapFrom(i => i.Rotation));

            CreateMap<ConnectionPointDocumentItem, ConnectionPointDocumentItem>()
                  .IgnoreAll()
                  .ForMember(item => item.Position, opts => opts.MapFrom(i => i.Position));

            CreateMap<CalloutDocumentItem, CalloutDocumentItem>()
                  .IgnoreAll()                  
                  .ForMember(item => item.ArrowStyle, opts => opts.MapFrom(i => i.ArrowStyle))
                  .ForMember(item => item.ElbowLength, opts => opts.MapFrom(i => i.ElbowLength))
                  .ForMember(item => item.ElbowPosition, opts => opts.MapFrom(i => i.ElbowPosition))
                  .ForMember(item => item.ElbowStyle, opts => opts.MapFrom(i => i.ElbowStyle))
                  .ForMember(item => item.FontStyle, opts => opts.MapFrom(i => i.FontStyle))
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle));

            CreateMap<ConnectionGroupDrawingDocumentItem, ConnectionGroupDrawingDocumentItem>()
                  .IgnoreAll()                  
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle))
                  .ForMember(item => item.FontStyle, opts => opts.MapFrom(i => i.FontStyle))
                  .ForMember(item => item.Designator, opts => opts.MapFrom(i => i.Designator));

            CreateMap<PowerPortDocumentItem, PowerPortDocumentItem>()
                  .IgnoreAll()
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle))
                  .ForMember(item => item.Rotation, opts => opts.MapFrom(i => i.Rotation))
                  .ForMember(item => item.Rect, opts => opts.MapFrom(i => i.Rect));

            CreateMap<ModuleDocumentItem, ModuleDocumentItem>()
                  .IgnoreAll()
                  .ForMember(item => item.Rect, opts => opts.MapFrom(i => i.Rect))
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle))
                  .ForMember(item => item.FillStyle, opts => opts.MapFrom(i => i.FillStyle));

            CreateMap<ConnectionDocumentItem, ConnectionDocumentItem>()
                  .IgnoreAll()                  
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle));

            CreateMap<ModuleEntryDocumentItem, ModuleEntryDocumentItem>()
                  .IgnoreAll()                  
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle))
                  .ForMember(item => item.FillStyle, opts => opts.MapFrom(i => i.FillStyle));

            CreateMap<LinkedPropertyDocumentItem, LinkedPropertyDocumentItem>()
                  .IgnoreAll()
                  .ForMember(item => item.Color, opts => opts.MapFrom(i => i.Color))
                  .ForMember(item => item.PropertyFont, opts => opts.MapFrom(i => i.PropertyFont))
                  .ForMember(item => item.UseDocumentFont, opts => opts.MapFrom(i => i.UseDocumentFont))
                  .ForMember(item => item.Rotation, opts => opts.MapFrom(i => i.Rotation));

            CreateMap<FunctionalBlockDocumentItem, FunctionalBlockDocumentItem>()
                  .IgnoreAll()                  
                  .ForMember(item => item.Size, opts => opts.MapFrom(i => i.Size))
                  .ForMember(item => item.LineStyle, opts => opts.MapFrom(i => i.LineStyle))
                  .ForMember(item => item.FillStyle, opts => opts.MapFrom(i => i.FillStyle));

            // The result of Clone is cast with as, so the delegate yields the clone only when it
            // is a NoteElementItem.
            base.CreateMap<NoteElementItem, NoteElementItem>()
                .ConstructUsing(element => element.Clone() as NoteElementItem);

            // Ignore leaves SelectedElement and Selected untouched on the destination, so copying
            // one note onto another does not carry over which note or element is selected.
            CreateMap<NoteDocumentItem, NoteDocumentItem>()
                  .IgnoreAllBase()                  
                  .ForMember(item => item.SelectedElement, opts => opts.Ignore())
                  .ForMember(item => item.Selected, opts => opts.Ignore());
        }

        /// <summary>
        /// Registers the convention maps for the document and per-primitive default types; this
        /// method is the one the constructor calls.
        /// </summary>
        private void ConfigurationPrimitiveDefaults()
        {
            // Without further configuration, AutoMapper matches members by name; mapping onto an
            // existing DocumentDefault overwrites those members, and mapping to a new one creates
            // an instance first. Any member whose type has a map below is mapped through that map
            // instead of being assigned by reference.
            CreateMap<DocumentDefault, DocumentDefault>();
            // Unlike its neighbours, this type is built from source.Clone() before convention
            // mapping fills its members, so whatever Clone copies is present on the new object.
            CreateMap<PrimitiveDefaultLinkedProperty, PrimitiveDefaultLinkedProperty>()
                .ConstructUsing(source => source.Clone());
            // Each of the remaining defaults types has its own identity map, so a defaults object
            // of any of these types can be copied on its own or as a member of another mapped
            // object.
            CreateMap<PrimitiveDefaultModule, PrimitiveDefaultModule>();
            CreateMap<PrimitiveDefaultModuleEntry, PrimitiveDefaultModuleEntry>();
            // Direct, cable, wire and harness connection defaults are registered separately, so
            // each kind is copied only as its own type.
            CreateMap<PrimitiveDefaultDirectConnection, PrimitiveDefaultDirectConnection>();
            CreateMap<PrimitiveDefaultCableConnection, PrimitiveDefaultCableConnection>();
            CreateMap<PrimitiveDefaultWireConnection, PrimitiveDefaultWireConnection>();
            CreateMap<PrimitiveDefaultHarnessConnection, PrimitiveDefaultHarnessConnection>();
            CreateMap<PrimitiveDefaultLine, PrimitiveDefaultLine>();
            CreateMap<PrimitiveDefaultCircle, PrimitiveDefaultCircle>();
            CreateMap<PrimitiveDefaultRectangle, PrimitiveDefaultRectangle>();
            CreateMap<PrimitiveDefaultPicture, PrimitiveDefaultPicture>();
            CreateMap<PrimitiveDefaultText, PrimitiveDefaultText>();
            CreateMap<PrimitiveDefaultNote, PrimitiveDefaultNote>();
            CreateMap<PrimitiveDefaultArc, PrimitiveDefaultArc>();
            // Region is the last type registered; a new defaults type needs its own line here to
            // be copied by this profile.
            CreateMap<PrimitiveDefaultRegion, PrimitiveDefaultRegion>();
        }
    }
}
