namespace Melnotro.BOM.Repository
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Runs one action at once and the other when disposed (use with using).
    /// </summary>
    internal sealed class TryFinally : IDisposable
    {
        private Action runAfter;

        public TryFinally(Action runBefore, Action runAfter)
        {
            runBefore?.Invoke();
            this.runAfter = runAfter;
        }

        public static IDisposable Nothing() => new TryFinally(null, null);

        public void Dispose()
        {
            var action = runAfter;
            runAfter = null;
            action?.Invoke();
        }
    }

    internal static class RepositoryStringExtensions
    {
        /// <summary>
        /// The items interned (documents share many equal strings); null stays null.
        /// </summary>
        public static IEnumerable<string> InternItems(this IEnumerable<string> items)
        {
            return items?.Select(i => i.Intern()).ToList();
        }

        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        /// <summary>
        /// SHA-1 of the UTF-8 text as upper-case hexadecimal.
        /// </summary>
        public static string GetCryptographicHash(this string text)
        {
            using (var sha = SHA1.Create())
            {
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("X2")));
            }
        }

        /// <summary>
        /// False when the text holds a character no path may hold.
        /// </summary>
        public static bool ContainsValidPath(this string text)
        {
            return text.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }
    }
}
