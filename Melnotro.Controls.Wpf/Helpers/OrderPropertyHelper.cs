using System.Text.RegularExpressions;

namespace Melnotro.Controls.Wpf.Helpers
{
    /// <summary>Sort keys for grid columns: ordinal order of the key is the natural order of the text ("P2" before "P10").</summary>
    public static class OrderPropertyHelper
    {
        private const int NumberWidth = 20;
        private static readonly Regex Digits = new Regex(@"\d+", RegexOptions.Compiled);

        public static string GetOrderValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return Digits.Replace(value.ToUpperInvariant(), m =>
            {
                var number = m.Value.TrimStart('0');
                return number.Length >= NumberWidth ? number : number.PadLeft(NumberWidth, '0');
            });
        }
    }
}
