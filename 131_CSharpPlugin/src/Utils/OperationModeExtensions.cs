/*
 * True only for the two mating modes, assemblies and components; every other operation mode gives
 * false.
 */
namespace CSharpPlugin.Utils
{
    internal static class OperationModeExtensions
    {
		public static bool IsMatingMode(this OperationMode operationMode)
		{
			return operationMode == OperationMode.MateAssemblies || operationMode == OperationMode.MateComponents;
		}
    }
}
