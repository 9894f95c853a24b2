/*
 * Maps each ExpressionType value to the matching runtime value type, test-function argument type,
 * default value, mutable builder type and output format string.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Symbols
{
    public static class ExpressionTypeExtensions
    {
        /// <summary>
        /// Integer, and any other value not listed, maps to IntValue.
        /// </summary>
        public static Type ToCodeType(this ExpressionType exprType) =>
            exprType switch {
                ExpressionType.File => typeof(FileValue),
                ExpressionType.String => typeof(StringValue),
                ExpressionType.Bus => typeof(BusRef),
                ExpressionType.Input => typeof(InputWriteValue),
                _ => typeof(IntValue)
            };

        /// <summary>
        /// Only Integer and String get their own argument types; every other value, including Bus
        /// and Input, maps to File.
        /// </summary>
        public static TestFunctionArgumentType ToTestFunctionArgumentType(this ExpressionType exprType) =>
            exprType switch {
                ExpressionType.Integer => TestFunctionArgumentType.Integer,
                ExpressionType.String => TestFunctionArgumentType.String,
                _ => TestFunctionArgumentType.File
            };

        /// <summary>
        /// Integer, String and File give the default of their value types, Input gives the shared
        /// InputWriteValue.Instance, and any other value, such as Bus, gives null.
        /// </summary>
        public static IXJEaseValue DefaultValue(this ExpressionType exprType) =>
            exprType switch {
                ExpressionType.Integer => default(IntValue),
                ExpressionType.String => default(StringValue),
                ExpressionType.File => default(FileValue),
                ExpressionType.Input => InputWriteValue.Instance,
                _ => null
            };

        /// <summary>
        /// Only Integer and String get builder types; every other value reuses ToCodeType, so File
        /// gives FileValue and Bus gives BusRef.
        /// </summary>
        public static Type ToMutableCodeType(this ExpressionType exprType) =>
            exprType == ExpressionType.Integer ? typeof(IntValueBuilder) :
            exprType == ExpressionType.String ? typeof(StringValueBuilder) :
            exprType.ToCodeType();

        /// <summary>
        /// The text comes from OutputFormatAttribute.ToString for this value.
        /// </summary>
        public static string OutputFormat(this ExpressionType type) => OutputFormatAttribute.ToString(type);
    }
}
