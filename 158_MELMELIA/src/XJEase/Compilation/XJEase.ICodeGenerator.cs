using System.CodeDom;
using MELMELIA.Common.XJInteger;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// An interface for a code generator.
    /// </summary>
    internal interface ICodeGenerator
    {
        /// <summary>   Gets the class our methods are to be added to. </summary>
        CodeTypeDeclaration Class { get; }

        /// <summary>   Gets the index of the current include file. </summary>
        int CurrentIncludeFileIndex { get; }

        /// <summary>   Creates a temporary variable name.</summary>
        /// <param name="extraName">    The 'qualifier' for the temporary variable name. </param>
        /// <returns>   Variable name. </returns>
        string GetTemporaryVariableName(string extraName);

        /// <summary>   Creates an expression that evaluates to a constant integer. </summary>
        /// <param name="value">    The constant value. </param>
        /// <returns>   the expression that evaluates to the passed in constant value. </returns>
        CodeExpression GetConstantInteger(ulong value);

        /// <summary>   Creates an expression that evaluates to a constant string. </summary>
        /// <param name="value">    The constant value. </param>
        /// <returns>   the expression that evaluates to the passed in constant value. </returns>
        CodeExpression GetConstantString(string value);

        /// <summary>   Creates an expression that evaluates to a constant integer with expectation of using in an arithmetic expression. </summary>
        /// <param name="value">    The constant value. </param>
        /// <returns>   the expression that evaluates to the passed in constant value. </returns>
        CodeExpression GetIntLiteral(ulong value);

        /// <summary>   Make a value available to code that is part of the circuit. </summary>
        /// <param name="value">    The value to make available.</param>
        /// <returns>   The code expression that can be used to access the value. </returns>
        string GetLiteralResource(IXJEaseValue value);

        /// <summary>   Appends extra to method invoke code to track what the environment is doing. </summary>
        /// <param name="invoke">   The method invoke. </param>
        /// <returns>   The code expression that can be used to execute the method after our extra.</returns>
        CodeMethodInvokeExpression InvokeCircuitMethod(CodeMethodInvokeExpression invoke);

        /// <summary>   Appends extra to method invoke code to track what the environment is doing. </summary>
        /// <param name="methodName">   Name of the method. </param>
        /// <param name="args">         The arguments. </param>
        /// <returns>   The code expression that can be used to execute the method after our extra.</returns>
        CodeMethodInvokeExpression InvokeCircuitMethod(string methodName, params CodeExpression[] args);
    }
}
