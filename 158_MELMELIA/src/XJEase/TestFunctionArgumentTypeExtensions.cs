/*
 * Maps test function argument types onto XJEase expression types: Integer and String map to their
 * namesakes, and any other value yields ExpressionType.Invalid rather than throwing.
 */
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase
{
    public static class TestFunctionArgumentTypeExtensions
    {
        public static ExpressionType ToXJEaseType(this TestFunctionArgumentType type)
        {
            switch (type)
            {
                case TestFunctionArgumentType.Integer:
                    return ExpressionType.Integer;

                case TestFunctionArgumentType.String:
                    return ExpressionType.String;

                default:
                    return ExpressionType.Invalid;
            }
        }
    }
}
