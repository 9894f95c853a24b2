using Basic;
using rt_basic;

namespace Melnotro.Sch.Interfaces.Objects
{
    /// <summary>
    /// Measures a string drawn with a schematic font, in schematic coordinates. Without a font id
    /// the document's default font (id 1) is used.
    /// </summary>
    public interface IStringSizeCalculator
    {
        TCoordRect GetStringBounds(TLocation location, string s, int fontId = 1);
    }
}
