/*
 * Caches formatted-text wrappers keyed by text, colour, font, alignment and optional maximum size,
 * and reuses them across draws. Once the cache holds more than 2000 entries, the next request
 * disposes every cached object and empties the cache before looking up or building the requested
 * one. Objects returned earlier can therefore be disposed by a later call.
 */
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Infrastructure.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Windows.Media;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics
{
    [Export(typeof(ITextCachingService))]
    public class TextCachingService : ITextCachingService
    {
        private struct FormattedTextKey
        {
            public string Text { get; set; }
            public Color Color { get; set; }
            public FontStyle Font { get; set; }
            public double? MaxWidth { get; set; }
            public double? MaxHeight { get; set; }
            public HorizontalAlignment HorizontalAlignment { get; set; }

            public override bool Equals(object other)
            {
                var otherKey = (FormattedTextKey)other;
                // Fonts are equal when they are the same reference or when Font.Equals agrees,
                // which lets two distinct but equal FontStyle objects share an entry.
                return Color == otherKey.Color && Text == otherKey.Text && (Font == otherKey.Font || (Font != null && Font.Equals(otherKey.Font)));
            }

            public override int GetHashCode()
            {
                var hash = Color.GetHashCode() ^ Text.GetHashCode() ^ Font.GetHashCode() ^ HorizontalAlignment.GetHashCode();
                if (MaxWidth.HasValue)
                    hash ^= MaxWidth.GetHashCode();
                // Multiplying the height hash keeps equal width and height values from cancelling
                // under XOR; without it, a width of 200 and a height of 200 would add nothing to
                // the hash.
                if (MaxHeight.HasValue)
                    hash ^= (MaxHeight.GetHashCode() * 100000);
                return hash;
            }
        }

        private Dictionary<FormattedTextKey, IFormattedText> formattedTextCache;

        [Import]
        private IComponentCompositionService componentCompositionService;

        public TextCachingService()
        {
            formattedTextCache = new Dictionary<FormattedTextKey, IFormattedText>();
        }

        public IFormattedText GetFormattedText(string text, FontStyle font, Color color, HorizontalAlignment horizontalAlignment = HorizontalAlignment.Left, double? maxTextWidth = null, double? maxTextHeight = null)
        {
            // A null string is stored as empty, so the key's Text.GetHashCode call has an instance
            // to work on.
            if (text == null)
                text = string.Empty;

            // The check runs before the lookup, so the entry for this request is rebuilt
            // afterwards even if it was cached.
            if (formattedTextCache.Count > 2000)
            {
                foreach (var textObject in formattedTextCache)
                    textObject.Value.Dispose();
                formattedTextCache.Clear();
            }

            var key = new FormattedTextKey { Text = text, Color = color, Font = font, MaxWidth = maxTextWidth, MaxHeight = maxTextHeight, HorizontalAlignment = horizontalAlignment };
            IFormattedText formattedText;

            if (!formattedTextCache.TryGetValue(key, out formattedText))
            {
                // The wrapper receives the composition service together with all the key's inputs,
                // and is cached under the key built from them.
                formattedText = new FormattedTextWrapper(componentCompositionService, text, font, color, horizontalAlignment, maxTextWidth, maxTextHeight);                
                formattedTextCache.Add(key, formattedText);
            }

            return formattedText;
        }
    }
}
