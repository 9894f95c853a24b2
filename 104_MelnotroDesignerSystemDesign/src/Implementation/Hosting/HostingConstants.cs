namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    /// <summary>
    /// Represents a string constants for system designer module.
    /// </summary>
    public static class HostingConstants
    {
        /// <summary>
        /// Product name shown by the module.
        /// </summary>
        public const string ProductName = "System Designer";
    }
}
