/*
 * Turns an XJEase value into a CodeDom expression by handing each supported value kind to its own
 * WrapExpression overload.
 */
using System.CodeDom;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Provides extension methods for <see cref="IXJEaseValue"/>-derived objects.
    /// </summary>
    internal static class ValueBaseExtensions
    {
        public static CodeExpression WrapExpression(this IXJEaseValue value, ICodeGenerator codeGen)
        {
            Guard.AgainstNull(value, "value");

            // The first two handlers forward to their case's WrapExpression. Any other value type
            // throws InternalCompilerException with the runtime type's full name.
            return value.Switch(
                            i => i.WrapExpression(codeGen),
                            s => s.WrapExpression(codeGen),
                            _ =>
                            {
                                throw new InternalCompilerException("Unknown value type: " + value.GetType().FullName);
                            });
        }
    }
}
