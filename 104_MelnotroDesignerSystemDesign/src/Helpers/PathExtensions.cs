// A path helper the System Design module calls on strings.
namespace Melnotro.Designer.SystemDesign.Helpers
{
    public static class PathExtensions
    {
        /// <summary>The directory part of the path (empty when it has none).</summary>
        public static string GetDirectoryName(this string path)
            => string.IsNullOrEmpty(path) ? string.Empty : System.IO.Path.GetDirectoryName(path) ?? string.Empty;
    }
}
