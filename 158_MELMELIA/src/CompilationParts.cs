using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
    internal static class FunctionCallTypeExtensions
    {
        /// <summary>True for a call made inside an expression (with or without its argument list).</summary>
        public static bool IsExpression(this FunctionCallType type) =>
            type == FunctionCallType.Expression || type == FunctionCallType.BareInExpression;
    }
}

namespace MELMELIA.XJEase.Compilation.Parser
{
    internal partial class FunctionDefinition
    {
        /// <summary>The function being defined; null when its declaration was invalid.</summary>
        public FunctionSymbol Function;
    }
}

namespace System.Collections.Generic
{
    /// <summary>Queue.TryDequeue, which the .NET Framework does not have.</summary>
    internal static class QueuePolyfill
    {
        public static bool TryDequeue<T>(this Queue<T> queue, out T result)
        {
            if (queue.Count == 0)
            {
                result = default;
                return false;
            }
            result = queue.Dequeue();
            return true;
        }
    }
}
