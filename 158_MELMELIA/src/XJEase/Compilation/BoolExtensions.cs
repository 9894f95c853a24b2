/*
 * Converts a bool into a generated integer constant expression, 1 for true and 0 for false.
 */
using System.CodeDom;

namespace MELMELIA.XJEase.Compilation
{
	static class BoolExtensions
	{
		public static CodeExpression WrapExpression(this bool value, ICodeGenerator codeGen)
		{
			return codeGen.GetConstantInteger((uint)(value ? 1 : 0));
		}
	}
}
