using System.Globalization;
using System.Linq;

namespace Melnotro.BOM
{
    /// <summary>
    /// Natural ordering: runs of digits (with one decimal separator) compare as numbers, so "R2" sorts before "R10".
    /// </summary>
    public sealed class NaturalStringComparer : AbstractNaturalStringComparer
    {
        public static NaturalStringComparer Default { get; } = new NaturalStringComparer(CultureInfo.InvariantCulture);

        public NaturalStringComparer(CultureInfo cultureInfo)
            : base(cultureInfo)
        {
        }

        protected override Section GetNextSection(ref string str, ref int index)
        {
            var section = new Section { Index = index, IsNumber = char.IsDigit(str[index]) };
            if (section.IsNumber)
            {
                while (index < str.Length && char.IsDigit(str[index]))
                    index++;
                if (index + 1 < str.Length && NumberSeparators.Contains(str[index]) && char.IsDigit(str[index + 1]))
                {
                    section.IsFractionalNumber = true;
                    section.FractionalSeparatorIndex = index - section.Index;
                    index++;
                    while (index < str.Length && char.IsDigit(str[index]))
                        index++;
                }
            }
            else
            {
                while (index < str.Length && !char.IsDigit(str[index]))
                    index++;
            }
            section.Length = index - section.Index;
            return section;
        }
    }
}
