using Melnotro.GeometryMaker;
using SharpDX.Mathematics.Interop;

namespace Sch.Tests
{
    /// <summary>
    /// GeometryMaker with text measured by GDI+ instead of WPF, which does not run under Mono:
    /// every other call goes to the real GeometryMaker.
    /// </summary>
    public sealed class MeasuringMaker : I2DGeometryMaker
    {
        public GeometryMaker Inner { get; } = NewGeometryMaker();

        /// <summary>
        /// GeometryMaker opens the X display (through System.Drawing) when made; under Xvfb that open fails now and
        /// then, and works when asked again.
        /// </summary>
        private static GeometryMaker NewGeometryMaker()
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return new GeometryMaker();
                }
                catch (System.NotSupportedException) when (attempt < 5)
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
        }

        public IDrawTransform WorldTransform { get => Inner.WorldTransform; set => Inner.WorldTransform = value; }

        /// <summary>
        /// Width and height in the font's own units: the GDI+ size of the text in a font of 100
        /// pixels, scaled to the font size.
        /// </summary>
        public RawVector2 MeasureString(string text, FontInfo font, bool includeExtent)
        {
            if (string.IsNullOrEmpty(text))
            {
                return new RawVector2(0, 0);
            }
            using (var bitmap = new System.Drawing.Bitmap(1, 1))
            using (var g = System.Drawing.Graphics.FromImage(bitmap))
            {
                // The font belongs to the FontInfo, which caches it.
                var gdiFont = font.ToGdiMeasureFont();
                var size = g.MeasureString(text, gdiFont, System.Drawing.PointF.Empty, System.Drawing.StringFormat.GenericTypographic);
                float scale = font.Size / gdiFont.Size;
                return new RawVector2(size.Width * scale, size.Height * scale);
            }
        }

        public void Present(I2DGraphics graphics, RawRectangleF drawRect, float zoom) => Inner.Present(graphics, drawRect, zoom);
        public void ClearGroup(string parent, string id) => Inner.ClearGroup(parent, id);
        public void ClearCache() => Inner.ClearCache();
        public bool HasGroup(string parentId, string groupId = "", bool iterateAllLevels = false) => Inner.HasGroup(parentId, groupId, iterateAllLevels);
        public void DeleteGroup(string parentId, string groupId) => Inner.DeleteGroup(parentId, groupId);
        public IGeometryGroupContext CreateOrFindGroup(IGeometryGroupContext parent, string id) => Inner.CreateOrFindGroup(parent, id);
        public bool CreateOrFindEmptyGroup(IGeometryGroupContext parent, string id, out IGeometryGroupContext context) => Inner.CreateOrFindEmptyGroup(parent, id, out context);
        public void MakeGroupTransparent(string name, byte alpha) => Inner.MakeGroupTransparent(name, alpha);
        public RawRectangleF GetBounds() => Inner.GetBounds();
    }
}
