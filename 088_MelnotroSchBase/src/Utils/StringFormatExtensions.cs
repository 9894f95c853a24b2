namespace Melnotro.Sch.Base.Utils
{
    public static class StringFormatExtensions
    {
        /// <summary>string.Format with the format string as the receiver.</summary>
        public static string ToFormat(this string format, params object[] args) => string.Format(format, args);
    }
}
