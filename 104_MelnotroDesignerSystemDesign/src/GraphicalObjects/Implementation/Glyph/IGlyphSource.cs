/*
 * Returns the glyph for a struct-typed glyph kind value.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Glyph
{
    public interface IGlyphSource<T> where T : struct
    {
        Glyph<T> GetGlyph(T type);
    }
}
