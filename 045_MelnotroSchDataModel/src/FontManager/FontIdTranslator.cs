/*
 * Maps source font ids to translated font ids through a fixed 1000-slot array; any id never set
 * translates to 0.
 */
namespace Melnotro.Sch.DataModel.FontManager
{
  public class FontIdTranslator
  {
    private const int MaxFontCount = 1000;

    private readonly int[] idTranslation = new int[MaxFontCount];

    public int GetTranslation(int fontId)
    {
      return idTranslation[fontId];
    }

    public void SetTranslation(int sourceFontId, int translatedFontId)
    {
      idTranslation[sourceFontId] = translatedFontId;
    }
  }
}
