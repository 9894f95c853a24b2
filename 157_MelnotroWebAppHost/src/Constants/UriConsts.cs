namespace Melnotro.WebAppHost.Constants
{
    public static class UriConsts
    {
        /// <summary>
        /// Compared case-insensitively when building the caption.
        /// </summary>
        public const string AboutBlank = "about:blank";
        public const string WwwPart = "www.";
    }
}
