/*
 * Provides helpers that run during AutoMapper mapping through the ResolutionContext. They convert
 * between style objects and integer style ids, between bitmaps and byte arrays, and from a logical
 * id to a logical object. Style ids go out through a StyleNormalizationResult and come back
 * through a StyleDenormalizationResult. Each of these is read from the Items of the current
 * operation's options under a fixed key, so the code calling Map must put them there. Lookups fall
 * back instead of failing: 0 for an unmatched style going out, a default style coming in, and null
 * for a missing logical object.
 */
using System;
using AutoMapper;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Services.Serialization;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping
{
    public static class MappingHelper
    {
        /// <summary>
        /// Reads the style from source with styleGetter and looks it up in the id dictionary that
        /// matches styleType. Every miss gives 0, so callers cannot tell a missing normalization
        /// result from an unregistered style.
        /// </summary>
        public static int GetStyleId<TSource, TStyle>(this ResolutionContext resolutionResult, StyleType styleType, TSource source, Func<TSource, TStyle> styleGetter)
        {
            // The getter runs before any check, so it is called even when no normalization result
            // is stored.
            object styleValue = styleGetter(source);
            IMappingOperationOptions options = resolutionResult.Options;
            // The caller of Map sets this key in the operation options; without it every style
            // maps to 0.
            const string StyleNormalizationResult = "StyleNormalizationResult";
            if (!options.Items.ContainsKey(StyleNormalizationResult))
            {
                return 0;
            }

            var normalizationResult = (GraphicalObjects.Implementation.Styles.StyleNormalizationResult)options.Items[StyleNormalizationResult];
            // A null style or a null stored result also gives 0.
            if ((styleValue == null) || (normalizationResult == null))
            {
                return 0;
            }
            switch (styleType)
            {
                case StyleType.LineStyle:
                {
                    var lineStyle = styleValue as LineStyle;
                    if (lineStyle != null)
                    {
                        if (normalizationResult.LineStylesIds.ContainsKey(lineStyle))
                        {
                            return normalizationResult.LineStylesIds[lineStyle];
                        }
                        return 0;
                    }
                    // A style of a different type than styleType falls through to the final 0; for
                    // example, asking for FillStyle while styleGetter returns a LineStyle gives 0.
                    break;
                }
                case StyleType.FillStyle:
                    {
                        var fillStyle = styleValue as FillStyle;
                        if (fillStyle != null)
                        {
                            if (normalizationResult.FillStylesIds.ContainsKey(fillStyle))
                            {
                                return normalizationResult.FillStylesIds[fillStyle];
                            }
                            return 0;
                        }
                        break;
                    }
                case StyleType.FontStyle:
                    {
                        var fontStyle = styleValue as FontStyle;
                        if (fontStyle != null)
                        {
                            if (normalizationResult.FontStylesIds.ContainsKey(fontStyle))
                            {
                                return normalizationResult.FontStylesIds[fontStyle];
                            }
                            return 0;
                        }
                        break;
                    }
                case StyleType.ArrowStyle:
                    {
                        var arrowStyle = styleValue as ArrowStyle;
                        if (arrowStyle != null)
                        {
                            if (normalizationResult.ArrowStylesIds.ContainsKey(arrowStyle))
                            {
                                return normalizationResult.ArrowStylesIds[arrowStyle];
                            }
                            return 0;
                        }
                        break;
                    }
            }
            return 0;
        }

        /// <summary>
        /// Looks the id up in LineStyleIdToLineStyle of the StyleDenormalizationResult stored in
        /// the options. A null source, a missing result or an unknown id all give DefaultLineStyle.
        /// In every case Clone() is called on the chosen style and its result is returned, not the
        /// stored or default instance.
        /// </summary>
        public static LineStyle GetLineStyleById<TSource>(this ResolutionContext resolutionResult, TSource source, Func<TSource, int> styleGetter)
        {
            if (source == null)
            {
                return RenderingDefaults.DefaultLineStyle.Clone();
            }
            var id = styleGetter(source);
            IMappingOperationOptions options = resolutionResult.Options;
            const string StyleDenormalizationResult = "StyleDenormalizationResult";
            if (!options.Items.ContainsKey(StyleDenormalizationResult))
            {
                return RenderingDefaults.DefaultLineStyle.Clone();
            }
            // Read again by its literal key, which has to match the constant above.
            var styleNormalizationResult = (SystemDesign.Interfaces.Data.Document.Parameters.StyleDenormalizationResult)resolutionResult.Options.Items["StyleDenormalizationResult"];
            if (styleNormalizationResult.LineStyleIdToLineStyle.ContainsKey(id))
            {
                return styleNormalizationResult.LineStyleIdToLineStyle[id].Clone();
            }
            return RenderingDefaults.DefaultLineStyle.Clone();
        }

        /// <summary>
        /// Same steps as GetLineStyleById, using FillStyleIdToFillStyle with DefaultFillStyle as
        /// the fallback.
        /// </summary>
        public static FillStyle GetFillStyleById<TSource>(this ResolutionContext resolutionResult, TSource source, Func<TSource, int> styleGetter)
        {
            if (source == null)
            {
                return RenderingDefaults.DefaultFillStyle.Clone();
            }
            var id = styleGetter(source);
            IMappingOperationOptions options = resolutionResult.Options;
            const string StyleDenormalizationResult = "StyleDenormalizationResult";
            if (!options.Items.ContainsKey(StyleDenormalizationResult))
            {
                return RenderingDefaults.DefaultFillStyle.Clone();
            }
            var styleNormalizationResult = (SystemDesign.Interfaces.Data.Document.Parameters.StyleDenormalizationResult)resolutionResult.Options.Items["StyleDenormalizationResult"];
            if (styleNormalizationResult.FillStyleIdToFillStyle.ContainsKey(id))
            {
                return styleNormalizationResult.FillStyleIdToFillStyle[id].Clone();
            }
            return RenderingDefaults.DefaultFillStyle.Clone();
        }

        /// <summary>
        /// Same steps as GetLineStyleById, using FontStyleIdToFontStyle with DefaultFontStyle as
        /// the fallback.
        /// </summary>
        public static FontStyle GetFontStyleById<TSource>(this ResolutionContext resolutionResult, TSource source, Func<TSource, int> styleGetter)
        {
            if (source == null)
            {
                return RenderingDefaults.DefaultFontStyle.Clone();
            }
            var id = styleGetter(source);
            IMappingOperationOptions options = resolutionResult.Options;
            const string StyleDenormalizationResult = "StyleDenormalizationResult";
            if (!options.Items.ContainsKey(StyleDenormalizationResult))
            {
                return RenderingDefaults.DefaultFontStyle.Clone();
            }
            var styleNormalizationResult = (SystemDesign.Interfaces.Data.Document.Parameters.StyleDenormalizationResult)resolutionResult.Options.Items["StyleDenormalizationResult"];
            if (styleNormalizationResult.FontStyleIdToFontStyle.ContainsKey(id))
            {
                return styleNormalizationResult.FontStyleIdToFontStyle[id].Clone();
            }
            return RenderingDefaults.DefaultFontStyle.Clone();
        }

        /// <summary>
        /// Same steps as GetLineStyleById, using ArrowStyleIdToArrowStyle with DefaultArrowStyle as
        /// the fallback.
        /// </summary>
        public static ArrowStyle GeArrowStyleById<TSource>(this ResolutionContext resolutionResult, TSource source, Func<TSource, int> styleGetter)
        {
            if (source == null)
            {
                return RenderingDefaults.DefaultArrowStyle.Clone();
            }
            var id = styleGetter(source);
            IMappingOperationOptions options = resolutionResult.Options;
            const string StyleDenormalizationResult = "StyleDenormalizationResult";
            if (!options.Items.ContainsKey(StyleDenormalizationResult))
            {
                return RenderingDefaults.DefaultArrowStyle.Clone();
            }
            var styleNormalizationResult = (SystemDesign.Interfaces.Data.Document.Parameters.StyleDenormalizationResult)resolutionResult.Options.Items["StyleDenormalizationResult"];
            if (styleNormalizationResult.ArrowStyleIdToArrowStyle.ContainsKey(id))
            {
                return styleNormalizationResult.ArrowStyleIdToArrowStyle[id].Clone();
            }
            return RenderingDefaults.DefaultArrowStyle.Clone();
        }

        /// <summary>
        /// A picture with no bitmap is written as an empty byte array rather than null.
        /// </summary>
        public static byte[] GetArrayFromBitmap(this PictureDocumentItem picture)
        {
            if (picture.Bitmap != null)
            {
                return BitmapHelper.BitmapToArray(picture.Bitmap);
            }
            return CollectionHelper.Empty<byte>();
        }

        /// <summary>
        /// Reverses GetArrayFromBitmap: an empty array, as written for a picture without a bitmap,
        /// reads back as a null Bitmap, so the absence survives the round trip.
        /// </summary>
        public static System.Drawing.Bitmap GetBitmapFromArray(this PictureDocumentItemData data)
        {
            if (!data.Bitmap.IsNullOrEmpty())
            {
                return BitmapHelper.ArrayToBitmap(data.Bitmap);
            }
            return null;
        }

        /// <summary>
        /// Resolves the object through the LogicalDocument of the DrawingDocument stored in the
        /// options. It returns null when no document is stored, when source is null, or when the
        /// getter gives no value, so the int? lets a source carry no logical link.
        /// </summary>
        public static BaseLogicalObject GetLogicalObject<TSource>(this ResolutionContext resolutionResult, TSource source, Func<TSource, int?> logicalIdGetter)
        {
            IMappingOperationOptions options = resolutionResult.Options;

            const string DrawingDocument = "DrawingDocument";
            if (!options.Items.ContainsKey(DrawingDocument) || source == null)
            {
                return null;
            }
            var drawingDocument = (DrawingDocument)options.Items[DrawingDocument];
            // The getter is called only after the document and null-source checks, so it never
            // receives a null source.
            var logicalId = logicalIdGetter(source);
            if (logicalId.HasValue)
            {
                return drawingDocument.LogicalDocument.GetItemById(logicalId.Value);
            }
            return null;
        }
    }
}
