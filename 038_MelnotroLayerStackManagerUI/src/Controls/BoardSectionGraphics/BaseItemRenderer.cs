/*
 * Provides a canvas base that holds a model object, plus a generic subclass that turns text into
 * GlyphRuns for drawing by hand. The glyph typefaces are created lazily from the TextBlock font
 * properties of whichever instance asks first. They are then cached in static fields, which C#
 * keeps separately for each closed type T, so all renderers of one T share them. Subclasses put
 * property names in a case-insensitive set with RegisterObservableProperty and test them with
 * IsObservable.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Melnotro.Infrastructure.Data;


namespace Melnotro.LayerStackManager.UI.Controls.BoardSectionGraphics
{
   public class BaseItemRenderer: Canvas
   {
      public BaseItemRenderer (ObservableObject model)
      {
         Model = model;
         SnapsToDevicePixels = true;
      }

      public ObservableObject Model { get; }
   }

   public class BaseItemRender<T> : BaseItemRenderer where T : ObservableObject
   {
      private static GlyphTypeface normalGlyphTypeface;
      private static GlyphTypeface boldGlyphTypeface;
      private readonly HashSet<string> observableProperties = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

      public BaseItemRender (T model) : base (model)
      {
         Model = model;
         SnapsToDevicePixels = true;
      }

      /// <summary>
      /// Hides the base Model with the typed model, and both constructors store the same object, so
      /// code holding the base type still sees the same instance.
      /// </summary>
      public new T Model { get; }

      private GlyphTypeface NormalGlyphTypeface
      {
         get { return normalGlyphTypeface ?? (normalGlyphTypeface = CreateTypeface ()); }
      }

      private GlyphTypeface BoldGlyphTypeface
      {
         get { return boldGlyphTypeface ?? (boldGlyphTypeface = CreateTypeface (true)); }
      }

      protected void RegisterObservableProperty(string propertyName)
      {
         observableProperties.Add(propertyName);
      }

      protected bool IsObservable (string propertyName)
      {
         return observableProperties.Contains (propertyName);
      }

      private GlyphTypeface CreateTypeface (bool bold = false)
      {
         // The bold variant forces Bold and ignores the inherited weight, while style, family and
         // stretch always come from this element's inherited TextBlock values.
         FontWeight fontWeight = bold ? FontWeights.Bold : (FontWeight)GetValue (TextBlock.FontWeightProperty);
         Typeface typeface = new Typeface ((FontFamily)GetValue (TextBlock.FontFamilyProperty),
                                           (FontStyle)GetValue (TextBlock.FontStyleProperty), fontWeight,
                                           (FontStretch)GetValue (TextBlock.FontStretchProperty));
         GlyphTypeface glyphTypeface;
         if (typeface.TryGetGlyphTypeface (out glyphTypeface))
            return glyphTypeface;

         // Reached when the typeface has no single glyph typeface, so the first GetGlyph call for
         // that weight fails.
         throw new NotSupportedException ();
      }

      protected GlyphRun GetGlyph (string text, double fontSize, bool isName = false)
      {
         GlyphTypeface typeface = isName ? BoldGlyphTypeface : NormalGlyphTypeface;

         ushort[] glyphIndices = new ushort[text.Length];
         double[] advanceWidths = new double[text.Length];
         for (int i = 0; i < text.Length; i++)
         {
            ushort glyphIndex;
            // A character missing from the map leaves glyphIndex at 0, so it is drawn with glyph 0
            // and measured by that glyph's width.
            typeface.CharacterToGlyphMap.TryGetValue (text[i], out glyphIndex);
            glyphIndices[i] = glyphIndex;
            // AdvanceWidths are in em units, so an advance of 0.5 at fontSize 12 becomes 6
            // device-independent pixels.
            double width = typeface.AdvanceWidths[glyphIndex]*fontSize;
            advanceWidths[i] = width;
         }

         // The origin sits one scaled baseline below the top, rounded to a whole pixel: a baseline
         // of 0.9 at size 12 gives 10.8, which becomes 11.
         return new GlyphRun (glyphTypeface: typeface, bidiLevel: 0, isSideways: false, renderingEmSize: fontSize,
                              glyphIndices: glyphIndices,
                              baselineOrigin: new Point (0, Math.Round (typeface.Baseline*fontSize)),
                              advanceWidths: advanceWidths, glyphOffsets: null, characters: null, deviceFontName: null,
                              clusterMap: null, caretStops: null, language: null);
      }
   }
}
