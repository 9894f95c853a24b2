namespace VaultExplorer.Common.Constants
{
    /// <summary>
    /// The explorer's shared constants (the plug-ins import the namespace; no member of it is built yet).
    /// </summary>
    public static class Constants
    {
    }
}
