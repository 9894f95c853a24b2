/*
 * Configures AutoMapper to turn sheet template primitives (lines, images, rectangles, arcs and
 * labels) into drawing document items, and template fonts into font styles. Every item map
 * includes the base SheetTemplatePrimitive map and builds its item with an id from the
 * DrawingDocument, which the caller must place in the mapping options under the "DrawingDocument"
 * key. Geometry is read through resolvers given the source, the destination member's name and the
 * context, and style enums go through the converter classes. The arc and label maps finish with
 * AfterMap steps that adjust geometry once all members are set.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.Templates;
using Melnotro.Designer.Templates.Primitives;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Arc.PointEditors;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Extensions;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Converters;
using Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates.Resolvers;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using AutoMapper;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping.Templates
{
	public class TemplateMappingConfiguration : Profile
	{
		/// <summary>
		/// Full turn in degrees; an arc EndAngle equal to this is treated as 0 when placing the
		/// second end point.
		/// </summary>
		private const int CircleInDegrees = 360;
		/// <summary>
		/// Factor applied to template font sizes, so a size of 12 becomes 9.96.
		/// </summary>
		private const double RenderCoefficient = 0.83;
		/// <summary>
		/// Both edit strategies are created once per profile and reused by every arc mapping to
		/// move the arc's end points.
		/// </summary>
		private readonly FirstExtremePointEditStrategy extremePoint1EditStrategy = new FirstExtremePointEditStrategy();
		private readonly SecondExtremePointEditStrategy extremePoint2EditStrategy = new SecondExtremePointEditStrategy();

		public TemplateMappingConfiguration()
			: base()
		{
			// Base map pulled in by each item map through IncludeBase; it sets Selectable to false
			// and OriginatedFromTemplate to true whatever the source holds.
			CreateMap<SheetTemplatePrimitive, DrawingDocumentItem>()
				.ForMember(item => item.Selectable,
					opts => { opts.MapFrom(s => false); })
				.ForMember(item => item.OriginatedFromTemplate,
					opts => { opts.MapFrom(s => true); });

			// Both end points come from PointResolver, which learns whether it is filling
			// StartPoint or EndPoint from the destination member name. Style and size pass through
			// the converters, and only the presets' dash pattern and thickness are kept.
			CreateMap<LineTemplatePrimitive, LineDocumentItem>()
				.IncludeBase<SheetTemplatePrimitive, DrawingDocumentItem>()
				.ConstructUsing((primitive, context) => new LineDocumentItem(((DrawingDocument) context.Options.Items["DrawingDocument"]).GenItemId()))
				.ForMember(item => item.StartPoint, opts => { opts.MapFrom((src, dst, mbr, ctx) => (Point)new PointResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value); })
				.ForMember(item => item.EndPoint, opts => { opts.MapFrom((src, dst, mbr, ctx) => (Point)new PointResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value); })
				.ForMember(item => item.LineStyle, opts => opts.MapFrom(primitive => new LineStyle
				{
					Color = primitive.Color,
					DashPattern = LineStyleTemplateConverter.Convert(primitive.Style).DashPattern,
					Thickness = LineThicknessTemplateConverter.Convert(primitive.Size).Thickness
				}));

			// The bitmap comes from a BitmapResolver built with "ImagePath"; the null-conditional
			// lets a null resolution leave Bitmap null instead of throwing here.
			CreateMap<ImageTemplatePrimitive, PictureDocumentItem>()
				.IncludeBase<SheetTemplatePrimitive, DrawingDocumentItem>()
				.ConstructUsing((primitive, context) => new PictureDocumentItem(((DrawingDocument) context.Options.Items["DrawingDocument"]).GenItemId()))
				.ForMember(item => item.Rect, opts => opts.MapFrom((src, dst, mbr, ctx) => (Rect)new RectangleResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value))
				.ForMember(item => item.Bitmap, opts => opts.MapFrom((src, dst, mbr, ctx) => (System.Drawing.Bitmap)new BitmapResolver("ImagePath").Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx))?.Value));

			// Rectangles set only colour and thickness on the line style, so the dash pattern
			// keeps LineStyle's default. A transparent fill keeps the fill's RGB but sets alpha to
			// 127 of 255, about half opaque; otherwise the fill colour is used as is.
			CreateMap<RectangleTemplatePrimitive, RectangleDocumentItem>()
				.IncludeBase<SheetTemplatePrimitive, DrawingDocumentItem>()
				.ConstructUsing((primitive, context) => new RectangleDocumentItem(((DrawingDocument)context.Options.Items["DrawingDocument"]).GenItemId()))
				.ForMember(item => item.Rect, opts => opts.MapFrom((src, dst, mbr, ctx) => (Rect)new RectangleResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value))
				.ForMember(item => item.LineStyle, opts => opts.MapFrom(primitive => new LineStyle
				{
					Color = primitive.Color,
					Thickness = LineThicknessTemplateConverter.Convert(primitive.Size).Thickness
				}))
				.ForMember(item => item.FillStyle, opts => opts.MapFrom(primitive => new SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle
				{
					Color = primitive.IsTransparent
						? Color.FromArgb(127, primitive.FillColor.R, primitive.FillColor.G, primitive.FillColor.B)
						: primitive.FillColor
				}));

			CreateMap<ArcTemplatePrimitive, ArcDocumentItem>()
				.IncludeBase<SheetTemplatePrimitive, DrawingDocumentItem>()
				.ConstructUsing((primitive, context) => new ArcDocumentItem(((DrawingDocument) context.Options.Items["DrawingDocument"]).GenItemId()))
				.ForMember(item => item.CenterPoint,
					opts => opts.MapFrom((src, dst, mbr, ctx) =>
					{
						// Here the resolver is constructed with "Rect", while the destination
						// member name passed in is CenterPoint.
						Rect rect = (Rect) new RectangleResolver("Rect").Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value;

						// The center is the rect's midpoint: Left 10, Top 20, Width 40, Height 60
						// gives (30, 50).
						return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
					}))
				.ForMember(item => item.StartAngle, opts => opts.MapFrom(i => i.StartAngle))
				.ForMember(item => item.EndAngle, opts => opts.MapFrom(i => i.EndAngle))
				.ForMember(item => item.Radius, opts => opts.MapFrom((src, dst, mbr, ctx) => (double)new RadiusResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value))
				.ForMember(item => item.LineStyle, opts => opts.MapFrom(primitive => new LineStyle
				{
					Color = primitive.Color,
					Thickness = LineThicknessTemplateConverter.Convert(primitive.Size).Thickness
				}))
				.AfterMap((primitive, item) =>
				{
					// AfterMap runs after member mapping, so CenterPoint, Radius and both angles
					// are already set. The middle point lies one radius from the center along +Y:
					// center (30, 50) with radius 20 gives (30, 70).
					item.MiddlePoint = item.CenterPoint + new Vector(0, item.Radius);

					var firstExtremePoint = item.GetPointByAngle(item.StartAngle);

					// The first extreme point is applied before the second is computed, so the
					// second lookup sees the item after this edit.
					extremePoint1EditStrategy.EditPoint(item, firstExtremePoint);

					// An EndAngle of 360 is turned into 0 before the lookup; other angles are used
					// as they are.
					var secondExtremePoint = item.GetPointByAngle(item.EndAngle == CircleInDegrees ? 0 : item.EndAngle);

					extremePoint2EditStrategy.EditPoint(item, secondExtremePoint);
				});

			// Font size is scaled by RenderCoefficient, and the four boolean styles are OR-ed into
			// one flag set: Bold and Underline give Bold | Underline, and none gives None.
			CreateMap<TemplatePrimitiveFont, FontStyle>()
				.ForMember(item => item.Size, opts => opts.MapFrom(i => i.Size * RenderCoefficient))
				.ForMember(item => item.Color, opts => opts.MapFrom(primitive => primitive.Color))
				.ForMember(item => item.FamilyName, opts => opts.MapFrom(i => i.FontName))
				.ForMember(item => item.Decorations, opts => opts.MapFrom(primitive =>
					(
						(primitive.Bold ? FontDecorationFlags.Bold : FontDecorationFlags.None) |
						(primitive.Italic ? FontDecorationFlags.Italic : FontDecorationFlags.None) |
						(primitive.StrikeOut ? FontDecorationFlags.StrikeThrough : FontDecorationFlags.None) |
						(primitive.Underline ? FontDecorationFlags.Underline : FontDecorationFlags.None)
					)));

			// Labels always use their own font rather than the document's and take their text
			// colour from the template font; Font goes through the font map above.
			CreateMap<LabelTemplatePrimitive, TextDocumentItem>()
				.IncludeBase<SheetTemplatePrimitive, DrawingDocumentItem>()
				.ConstructUsing((primitive, context) => new TextDocumentItem(((DrawingDocument) context.Options.Items["DrawingDocument"]).GenItemId()))
				.ForMember(item => item.UseDocumentFont, opts => opts.MapFrom(s => false))
				.ForMember(item => item.Text, opts => opts.MapFrom(i => i.Text))
				.ForMember(item => item.Color, opts => opts.MapFrom(i => i.Font.Color))
				.ForMember(item => item.Font, opts => opts.MapFrom(i => i.Font))
				.ForMember(item => item.Rect, opts => opts.MapFrom((src, dst, mbr, ctx) => (Rect)new RectangleResolver().Resolve(new ResolutionResult(src, opts.DestinationMember.Name, ctx)).Value))
				.ForMember(item => item.Rotation, opts => opts.MapFrom(p => RotationTemplateConverter.Convert(p.Orientation)))
				.AfterMap((primitive, item) =>
				{
					// Rect is a value type, so the offset is applied to this copy and written back
					// at the end. Each branch computes its shift from the unrotated width and
					// height.
					var documentItemRect = item.Rect;
					switch (item.Rotation)
					{
						case OrthogonalRotation.Ccw90:
							// With Width 100 and Height 20 this shifts by (-40, 40 + grid size).
							documentItemRect.Offset(item.Rect.Height / 2 - item.Rect.Width / 2, -item.Rect.Height / 2 + item.Rect.Width / 2 + RenderingDefaults.DefaultGridSize);
							break;
						case OrthogonalRotation.Ccw180:
							// Shifts right by the height less two grid cells and leaves the
							// vertical position unchanged.
							documentItemRect.Offset(item.Rect.Height - 2 * RenderingDefaults.DefaultGridSize, 0);
							break;
						case OrthogonalRotation.Ccw270:
							// The same 100 by 20 rect shifts by (40, -40), the reverse of the
							// 90-degree shift without the grid term.
							documentItemRect.Offset(-(item.Rect.Height / 2) + item.Rect.Width / 2, item.Rect.Height / 2 - item.Rect.Width / 2);
							break;
						case OrthogonalRotation.Ccw0:
							break;
					}

					// Without this assignment the offsets above would be lost, since they were
					// applied to a copy.
					item.Rect = documentItemRect;
				});
		}
	}
}
