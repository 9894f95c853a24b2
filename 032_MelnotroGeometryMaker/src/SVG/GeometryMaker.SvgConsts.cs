/*
 * Holds the composite format strings and fragments used to write geometry as an SVG document with
 * String.Format. Element templates leave slots for attribute fragments. The fragments meant for
 * slots with no space before them, such as {4} in Line or {4}{5}{6} in Rect, each start with a
 * space, so they can follow the element's last attribute directly.
 */
using System.Drawing;
using System.Windows;
using Melnotro.GeometryMaker.GeometryItem;
using Color = System.Windows.Media.Color;

namespace Melnotro.GeometryMaker.SVG
{
    public static class SvgConsts
    {
        public const string MetaInfo = "version=\"1.1\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\"";
        public const string LineStyle = "stroke-linecap=\"round\" stroke-linejoin=\"round\" fill=\"none\"";
        public const string XmlHeader = "<?xml version=\"1.0\"  encoding=\"UTF-8\" standalone=\"no\"?>";
        public const string DocHeader = "<svg {0} {1} width=\"{2}\" height=\"{3}\" data-doc-id=\"{4}\"  data-doc-ver=\"2\">";
        public const string DocFooter = "</svg>";
        public const string GroupHeader = "<g id = \"{0}\">";
        public const string Scene = "scene";

        /// <summary>
        /// Opens a group whose clip rectangle is named ClipRect plus the number. ClipUrl with the
        /// same number refers to it, and GroupFooter must close the group.
        /// </summary>
        public const string ClipGroupHeader = "<g> <clipPath id = \"ClipRect{0}\"> <rect x = \"{1}\" y=\"{2}\" width=\"{3}\" height=\"{4}\"/></clipPath>";
        public const string GroupFooter = "</g>";
        public const string Line = "<line x1=\"{0}\" y1=\"{1}\" x2=\"{2}\" y2=\"{3}\"{4}/>";
        public const string Rect = "<rect x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\"{4}{5}{6}/>";
        public const string RectCorners = " rx=\"{0}\" ry=\"{1}\"";
        public const string Fill = " fill=\"{0}\" fill-opacity=\"{1}\"";
        public const string Text = "<text {0} x = \"{1}\" y=\"{2}\" font-size=\"{3}px\" font-family=\"{4}\" fill=\"{5}\" {6} {7}>{8}</text>";
        public const string ClipUrl = "clip-path=\"url(#ClipRect{0})\"";
        public const string Polygon = "<polygon points = \"{0}\"{1}{2}/>";
        public const string Points = "{0},{1}";
        /// <summary>
        /// An SVG path arc: {4} is the large-arc flag, the x-axis rotation is fixed at 0 and the
        /// sweep flag is fixed at 1.
        /// </summary>
        public const string ArcPath = "M{0},{1} A{2},{3} 0 {4},1 {5},{6}";
        public const string Path = "<path{0} d=\"{1}\"/>";
        public const string Ellipse = "<ellipse cx=\"{0}\" cy=\"{1}\" rx=\"{2}\" ry=\"{3}\" {4}/>";
        /// <summary>
        /// Prefix for an inline PNG; the base64 image data is appended, and the result fills the
        /// {4} link slot of Image.
        /// </summary>
        public const string Png = "data:image/png;base64,";
        public const string Image = "<image x = \"{0}\" y=\"{1}\" width=\"{2}\" height=\"{3}\" xlink:href=\"{4}\"/>";
        public const string ColorPrefix = "#";
        /// <summary>
        /// Gives two uppercase hex digits per channel after ColorPrefix: red 255, green 0 and blue
        /// 128 give #FF0080.
        /// </summary>
        public const string HexFormat = "X2";
        /// <summary>
        /// Keeps a 0.5px stroke on screen whatever scaling transform applies.
        /// </summary>
        public const string NonScalingPen = " stroke=\"{0}\" stroke-width=\"0.5px\" vector-effect=\"non-scaling-stroke\"";
        public const string PenWidth = " stroke=\"{0}\" stroke-width=\"{1}px\"";
        public const string StrokeDash = " stroke-dasharray=\"4\"";
        public const string StrokeDot = " stroke-dasharray=\"2\"";
        public const string StrokeDashDot = " stroke-dasharray=\"4 2\"";
        public const string StrokeDashDotDot = " stroke-dasharray=\"4 2 2\"";
        public const string TextDecorations= "text-decoration=\"{0}\"";
        public const string Underline = "underline";
        public const string Strikout = "line-through";
        public const string Delimiter = " ";
        public const string Bold = "font-weight=\"bold\"";
        public const string Italic = "font-style=\"italic\"";
        /// <summary>
        /// SVG rotate takes the angle in degrees followed by the center point.
        /// </summary>
        public const string Rotate = "transform= \"rotate({0} {1} {2})\"";
    }
}
