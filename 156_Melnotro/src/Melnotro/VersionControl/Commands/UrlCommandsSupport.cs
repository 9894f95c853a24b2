namespace Melnotro.VersionControl.Commands
{
    /// <summary>
    /// Parameters given in a URL ("ProjectGUID=...&amp;VcsRevision=..." or with '|'): group 1 of a
    /// match is the name, group 3 the value.
    /// </summary>
    public static class UrlCommandsSupport
    {
        public const string RegexUrlParametersPattern = @"([^=&|?]+)(=([^&|]*))";
    }
}
