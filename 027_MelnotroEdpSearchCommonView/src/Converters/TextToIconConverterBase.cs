/*
 * Turns text into a 16-pixel icon. A subclass's GetDefinedImage is tried first. If it returns
 * null, a round badge is drawn with a colour derived from the text and up to two initials. Images
 * can also be fetched by key from a XAML resource dictionary. That dictionary is loaded once on
 * first use and cached in a static field shared by all subclasses.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Melnotro.Controls.Wpf.Resources;
using System.Linq;

namespace Melnotro.Edp.Search.Common.View.Converters
{
    public abstract class TextToIconConverterBase : ITextToIconConverter
    {
        #region Canvas Dictionary

        private static ResourceDictionary dictionary;
        private const int ImageSize = 16;
        private const int FontSize = 10;

        protected abstract ImageSource GetDefinedImage(string text);

        /// <summary>
        /// Returns null for blank text and returns text shorter than three characters unchanged.
        /// Otherwise it collects uppercase letters that start words and stops after two. After the
        /// first such letter, the next character fills the second slot until another initial
        /// replaces it. "Flow Meter" gives "FM" and "Pressure sensor" gives "Pr". "abcd" gives two
        /// '\0' characters, and a capital at the very end leaves '\0' in the second slot.
        /// </summary>
        private static string GetChars(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            if (text.Length < 3)
                return text;

            var chars = new char[2];
            int index = 0;
            for (int i = 0; i < text.Length; i++)
            {
                var c = text[i];

                if (char.IsLetter(c) && char.IsUpper(c) && (i == 0 || char.IsWhiteSpace(text[i - 1])))
                {
                    chars[index++] = c;
                    if (index == chars.Length)
                        break;

                    if (i + 1 < text.Length)
                    {
                        chars[index] = text[i + 1];
                    }
                }
            }

            return new string(chars);
        }

        private static byte GetChannel(Random random)
        {
            // Next's upper bound is exclusive, so each channel is 64 to 191, which excludes the
            // darkest and brightest quarters of the range.
            return (byte)random.Next(64, 192);
        }

        private static Color GetColor(string text)
        {
            // Seeding with the text's hash makes equal texts get equal colours within a process.
            // string.GetHashCode may differ between runs on runtimes that randomize string
            // hashing. A null text throws here.
            var random = new Random(text.GetHashCode());
            return Color.FromArgb(255, GetChannel(random), GetChannel(random), GetChannel(random));
        }

        private static ResourceDictionary GetDictionary()
        {
            // Loads Images.xaml from this assembly's component resources through a pack URI.
            var uriPath = "pack://application:,,,/Melnotro.Edp.Search.Common.View;component/Controls/CategoryTreeView/Themes/Images.xaml";
            return new ResourceDictionary { Source = new Uri(uriPath, UriKind.RelativeOrAbsolute) };
        }

        private static ResourceDictionary Dictionary
        {
            get
            {
                // Built on first access and reused by every later lookup.
                return dictionary ?? (dictionary = GetDictionary());
            }
        }

        #endregion

        #region Image Operations

        protected static bool ExistsInResourceDictionary(string name)
        {
            return Dictionary.Contains(name);
        }

        protected static ImageSource GetResourceDictionaryImage(string name)
        {
            // The cast throws InvalidCastException for an entry that is not an ImageSource.
            return (ImageSource)Dictionary[name];
        }

        public static ImageSource GetByResourceDictionaryKey(string resourceId)
        {
            return GetResourceDictionaryImage(resourceId);
        }

        ImageSource ITextToIconConverter.GetByResourceDictionaryKey(string resourceId)
        {
            // Forwards to the static method so callers can use either the interface or the class
            // directly.
            return GetByResourceDictionaryKey(resourceId);
        }

        public ImageSource Convert(string text)
        {
            // A subclass returns null from GetDefinedImage to fall back to the generated badge.
            return GetDefinedImage(text) ?? GetUndefinedImage(text);
        }

        private static ImageSource GetUndefinedImage(string text)
        {
            // With ImageSize 16, the circle is centred at (8,8) with radius 8, filling the whole
            // image.
            var halfSize = ImageSize/2;
            var backgroundBrush = new SolidColorBrush(GetColor(text));
            var backgourndGeometry = new EllipseGeometry(new Point(halfSize, halfSize), halfSize, halfSize);
            var backgroundDrawing = new GeometryDrawing
            {
                Geometry = backgourndGeometry,
                Brush = backgroundBrush,
                Pen = new Pen(DynamicResource.ButtonNormalBorder, 0.2)
            };

            var foregroundBrush = DynamicResource.ButtonForeground;
            // GetChars returns null for blank text, so blank input draws the circle with an empty
            // text layer. The glyphs become geometry offset by (2,2) and are both filled and
            // outlined with the foreground brush.
            var formattedText = new FormattedText(GetChars(text) ?? string.Empty, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface("Courier New"), FontSize, foregroundBrush);
            var foregroundDrawing = new GeometryDrawing
            {
                Geometry = formattedText.BuildGeometry(new Point(2, 2)),
                Brush = foregroundBrush,
                Pen = new Pen(foregroundBrush, 0.8)
            };

            var result = new DrawingImage(new DrawingGroup { Children = { backgroundDrawing, foregroundDrawing } });
            // Freezing makes the drawing immutable so it can be shared across threads and
            // bindings.
            result.Freeze();
            return result;
        }

        #endregion
    }
}
