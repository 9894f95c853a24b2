using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Infrastructure.Composition;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;

namespace Melnotro.Designer.SystemDesign.UI.Graphics.Font
{
    /// <summary>One laid-out line of a text: where it starts in the text, how long it is and its size (points).</summary>
    public class FormattedTextLine
    {
        public int TextStartIndex { get; set; }
        public int TextLength { get; set; }
        public Size Size { get; set; }
    }

    /// <summary>A text laid out in lines with a font (wrapped at a maximum width when given).</summary>
    public interface IFormattedText : IDisposable
    {
        double Width { get; }
        double Height { get; }
        IReadOnlyList<FormattedTextLine> FormattedLines { get; }
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics
{
    /// <summary>The key of a cached formatted text: text, font, colour, alignment and size limits.</summary>
    internal struct FormattedTextKey : IEquatable<FormattedTextKey>
    {
        public string Text;
        public Color Color;
        public FontStyle Font;
        public double? MaxWidth;
        public double? MaxHeight;
        public HorizontalAlignment HorizontalAlignment;

        public bool Equals(FormattedTextKey other)
            => Text == other.Text && Color == other.Color && SameFont(Font, other.Font) && MaxWidth == other.MaxWidth
               && MaxHeight == other.MaxHeight && HorizontalAlignment == other.HorizontalAlignment;

        public override bool Equals(object obj) => obj is FormattedTextKey key && Equals(key);

        public override int GetHashCode()
            => (Text?.GetHashCode() ?? 0) ^ Color.GetHashCode() * 7 ^ (Font?.FamilyName?.GetHashCode() ?? 0) * 13 ^ (Font?.Size.GetHashCode() ?? 0) * 17;

        private static bool SameFont(FontStyle a, FontStyle b)
            => ReferenceEquals(a, b) || a != null && b != null && a.FamilyName == b.FamilyName && a.Size == b.Size && a.Decorations == b.Decorations;
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text
{
    /// <summary>
    /// Lays a text out in lines with the font's typeface: breaks at line breaks and, with a maximum width, wraps at
    /// the last space that fits (a word longer than the width gets a line of its own).
    /// </summary>
    public class FormattedTextWrapper : IFormattedText
    {
        private readonly Typeface typeface;
        private readonly double emSize;

        public FormattedTextWrapper(IComponentCompositionService compositionService, string text, FontStyle font, Color color,
            HorizontalAlignment horizontalAlignment, double? maxTextWidth, double? maxTextHeight)
        {
            var resources = compositionService.TryResolve<IGraphicResourcesService>();
            typeface = resources?.GetTypeface(font) ?? new Typeface(font?.FamilyName ?? "Arial");
            emSize = font?.Size > 0 ? font.Size : 10;
            Text = text ?? string.Empty;
            FormattedLines = Layout(Text, maxTextWidth);
            Width = FormattedLines.Count == 0 ? 0 : FormattedLines.Max(l => l.Size.Width);
            var height = FormattedLines.Sum(l => l.Size.Height);
            Height = maxTextHeight.HasValue ? System.Math.Min(height, maxTextHeight.Value) : height;
        }

        public string Text { get; }
        public double Width { get; }
        public double Height { get; }
        public IReadOnlyList<FormattedTextLine> FormattedLines { get; }

        public void Dispose()
        {
        }

        private List<FormattedTextLine> Layout(string text, double? maxWidth)
        {
            var lines = new List<FormattedTextLine>();
            int start = 0;
            while (start <= text.Length)
            {
                int end = text.IndexOf('\n', start);
                int paragraphEnd = end < 0 ? text.Length : end + 1;
                AddWrapped(text, start, paragraphEnd, maxWidth, lines);
                if (end < 0)
                    break;
                start = paragraphEnd;
            }
            return lines;
        }

        private void AddWrapped(string text, int start, int end, double? maxWidth, List<FormattedTextLine> lines)
        {
            while (true)
            {
                int length = end - start;
                if (!maxWidth.HasValue || length == 0 || Measure(text.Substring(start, length)).Width <= maxWidth.Value)
                {
                    lines.Add(Line(text, start, length));
                    return;
                }
                int cut = text.LastIndexOf(' ', end - 1, length);
                while (cut > start && Measure(text.Substring(start, cut - start)).Width > maxWidth.Value)
                    cut = text.LastIndexOf(' ', cut - 1, cut - start);
                if (cut <= start)
                {
                    int next = text.IndexOf(' ', start);
                    cut = next < 0 || next >= end ? end - 1 : next;
                }
                lines.Add(Line(text, start, cut + 1 - start));
                start = cut + 1;
                if (start >= end)
                    return;
            }
        }

        private FormattedTextLine Line(string text, int start, int length)
            => new FormattedTextLine { TextStartIndex = start, TextLength = length, Size = Measure(text.Substring(start, length).TrimEnd('\r', '\n')) };

        private Size Measure(string line)
        {
            var formatted = new FormattedText(line.Length == 0 ? " " : line, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, emSize, Brushes.Black);
            return new Size(line.Length == 0 ? 0 : formatted.WidthIncludingTrailingWhitespace, formatted.Height);
        }
    }
}
