namespace MELMELIA.ProjectClasses.Variants
{
    public static class EnabledExtensions
    {
        /// <summary>"enabled" or "disabled", for messages about varied items.</summary>
        public static string ToEnabledString(this bool enabled) => enabled ? "enabled" : "disabled";
    }
}
