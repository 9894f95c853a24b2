namespace MELMELIA.AppsCommon
{
    /// <summary>Reading the arguments of a switchable feature.</summary>
    public static class ArgumentCollectionExtensions
    {
        /// <summary>The value of the named argument, or null when the feature has no such argument.</summary>
        public static string GetValue(this ArgumentCollection arguments, string key) => arguments[key];

        /// <summary>The named argument as a flag ("true"/"false", "1"/"0"); the default when it is missing or neither.</summary>
        public static bool GetValue(this ArgumentCollection arguments, string key, bool defaultValue)
        {
            string value = arguments[key]?.Trim();
            if (bool.TryParse(value, out bool result))
                return result;
            if (value == "1")
                return true;
            if (value == "0")
                return false;
            return defaultValue;
        }
    }
}
