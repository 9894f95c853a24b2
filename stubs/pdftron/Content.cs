// Stand-in for PDFNet: text extraction and search (the stand-in reads no page content, so they
// find no text) and building of content streams from path elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using pdftron.SDF;

namespace pdftron.PDF
{
    public class TextExtractor : IDisposable
    {
        public void Begin(Page page)
        {
        }

        public Line GetFirstLine() => new Line();

        public void Dispose()
        {
        }

        public class Line
        {
            public bool IsValid() => false;
            public Line GetNextLine() => new Line();
            public int GetNumWords() => 0;
            public Word GetFirstWord() => new Word();
        }

        public class Word
        {
            public bool IsValid() => false;
            public Word GetNextWord() => new Word();
            public string GetString() => "";
            public double[] GetQuad() => new double[0];
        }
    }

    public class TextSearch : IDisposable
    {
        [Flags]
        public enum SearchMode { e_reg_expression = 1, e_case_sensitive = 2, e_whole_word = 4, e_search_up = 8, e_page_stop = 16, e_highlight = 32, e_ambient_string = 64 }

        public enum ResultCode { e_done, e_page, e_found }

        private int mode;

        public bool Begin(PDFDoc doc, string pattern, int mode, int startPage, int endPage)
        {
            this.mode = mode;
            return doc != null;
        }

        public void SetMode(int mode) => this.mode = mode;

        public ResultCode Run(ref int page, ref string resultString, ref string ambientString, Highlights highlights) => ResultCode.e_done;

        public void Dispose()
        {
        }
    }

    public class Highlights : IDisposable
    {
        private readonly List<double> quads = new List<double>();

        public void Begin(PDFDoc doc)
        {
        }

        public double[] GetCurrentQuads() => quads.ToArray();

        public void Clear() => quads.Clear();

        public void Dispose()
        {
        }
    }

    public class ColorSpace
    {
        public static ColorSpace CreateDeviceRGB() => new ColorSpace();
    }

    public class ColorPt
    {
        public ColorPt(double x, double y, double z)
        {
            Values = new[] { x, y, z };
        }

        internal double[] Values { get; }
    }

    public class GState
    {
        internal ColorPt Stroke, Fill;
        internal double LineWidth = 1, StrokeOpacity = 1, FillOpacity = 1;

        public void SetStrokeColorSpace(ColorSpace space)
        {
        }

        public void SetFillColorSpace(ColorSpace space)
        {
        }

        public void SetStrokeColor(ColorPt color) => Stroke = color;
        public void SetFillColor(ColorPt color) => Fill = color;
        public void SetStrokeOpacity(double opacity) => StrokeOpacity = opacity;
        public void SetFillOpacity(double opacity) => FillOpacity = opacity;
        public void SetLineWidth(double width) => LineWidth = width;
    }

    /// <summary>A path element: its outline as content stream operators, and how it is painted.</summary>
    public class Element
    {
        private readonly GState state = new GState();
        internal readonly string Path;
        internal bool Stroke, Fill;

        internal Element(string path)
        {
            Path = path;
        }

        public GState GetGState() => state;
        public void SetPathStroke(bool stroke) => Stroke = stroke;
        public void SetPathFill(bool fill) => Fill = fill;

        internal string ToContent()
        {
            string N(double v) => v.ToString("0.###", CultureInfo.InvariantCulture);
            string Color(ColorPt c, string op) => c == null ? "" : $"{N(c.Values[0])} {N(c.Values[1])} {N(c.Values[2])} {op} ";
            var paint = Stroke && Fill ? "B" : Stroke ? "S" : Fill ? "f" : "n";
            return $"q {Color(state.Stroke, "RG")}{Color(state.Fill, "rg")}{N(state.LineWidth)} w {Path} {paint} Q\n";
        }
    }

    public class ElementBuilder : IDisposable
    {
        public Element CreateRect(double x, double y, double width, double height)
            => new Element(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} re", x, y, width, height));

        /// <summary>Four Bezier quarters around the centre.</summary>
        public Element CreateEllipse(double cx, double cy, double rx, double ry)
        {
            const double k = 0.5523;
            var path = new StringBuilder();
            path.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} m ", cx + rx, cy);
            path.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} c ", cx + rx, cy + k * ry, cx + k * rx, cy + ry, cx, cy + ry);
            path.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} c ", cx - k * rx, cy + ry, cx - rx, cy + k * ry, cx - rx, cy);
            path.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} c ", cx - rx, cy - k * ry, cx - k * rx, cy - ry, cx, cy - ry);
            path.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} c h", cx + k * rx, cy - ry, cx + rx, cy - k * ry, cx + rx, cy);
            return new Element(path.ToString());
        }

        public void Reset()
        {
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Collects elements into a form XObject whose data is their content stream.</summary>
    public class ElementWriter : IDisposable
    {
        private StringBuilder content;

        public void Begin(PDFDoc doc) => content = new StringBuilder();

        public void WriteElement(Element element) => content.Append(element.ToContent());

        public Obj End()
        {
            var form = Obj.NewDict();
            form.Put("Type", Obj.Name("XObject"));
            form.Put("Subtype", Obj.Name("Form"));
            form.Data = Encoding.ASCII.GetBytes(content.ToString());
            return form;
        }

        public void Dispose()
        {
        }
    }
}
