using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Runtime;


namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// This class adds additional semantic information to <see cref="CodeExpression"/> objects,
    /// and provides a means to generate code from expressions easily.
    /// </summary>
    internal static class CodeExpressionExtensions
    {
        /// <summary>
        /// Gets the XJEase type of <paramref name="expression"/>.
        /// </summary>
        /// <returns>XJEase type.</returns>
        public static ExpressionType GetXJEaseType(this CodeExpression expression)
        {
            // An expression with no recorded type reads as Invalid rather than throwing.
            return (expression.UserData[KeyType] as ExpressionType?) ?? ExpressionType.Invalid;
        }

        /// <summary>
        /// Sets the XJEase type of <paramref name="expression"/>.
        /// </summary>
        /// <param name="type">The new type.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T OfXJEaseType<T>(this T expression, ExpressionType type)
            where T : CodeExpression
        {
            expression.UserData[KeyType] = type;
            return expression;
        }

        /// <summary>
        /// Sets the XJEase type of <paramref name="expression"/>.
        /// </summary>
        /// <param name="other">The other expression whose type to use.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T OfXJEaseType<T>(this T expression, CodeExpression other)
            where T : CodeExpression
        {
            // Copies the type of other; if other has none, the result is Invalid.
            expression.UserData[KeyType] = GetXJEaseType(other);
            return expression;
        }


        /// <summary>
        /// Gets some type information about <paramref name="expression"/> as a single object.
        /// </summary>
        public static FunctionParameterType GetFunctionParameterType(this CodeExpression expression)
        {
            // A width of null (no width) is passed on as 0.
            return FunctionParameterType.Create(
                    expression.GetXJEaseType(),
                    expression.GetWidth() ?? 0,
                    expression.GetArrayType(),
                    expression.GetArrayDepth(),
                    expression.GetArrayInitialisation());
        }

        /// <summary>
        /// Gets the .NET <see cref="Type"/> object that implements the XJEase type of
        /// <paramref name="expression"/>.
        /// </summary>
        /// <returns>Named .NET type object.</returns>
        public static Type GetCodeType(this CodeExpression expression)
        {
            return expression.GetXJEaseType().ToCodeType();
        }


        /// <summary>
        /// UserData keys are plain strings shared by all helpers in this class, so each key name
        /// must stay unique.
        /// </summary>
        private const string KeyType = "Type";


        /// <summary>
        /// Gets the optional width of the expression's type.
        /// </summary>
        /// <returns>Type width, or <c>null</c> for non-width types like integers and strings.</returns>
        public static uint? GetWidth(this CodeExpression expression)
        {
            // Returns null when no width was ever set, and also when it was set to 0.
            return expression.UserData[KeyWidth] as uint?;
        }

        public static bool IsFixedWidth(this CodeExpression expression)
        {
            // Expressions never marked fixed report false.
            return (expression.UserData[KeyIsFixedWidth] as bool?) ?? false;
        }

        /// <summary>
        /// Updates the type width of the expression.
        /// </summary>
        /// <param name="width">New type width, or <c>null</c> for non-width types.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T OfWidth<T>(this T expression, uint? width)
            where T : CodeExpression
        {
            // A width of 0 is stored as null, so "no width" has a single representation:
            // OfWidth(0) reads back as null.
            expression.UserData[KeyWidth] = width == 0u ? null : width;
            return expression;
        }

        /// <summary>
        /// Updates the type width of the expression and marks it as fixed.
        /// </summary>
        /// <param name="width">New type width, or <c>null</c> for non-width types.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T OfFixedWidth<T>(this T expression, uint? width)
            where T : CodeExpression
        {
            // The fixed flag is set before the width. Once set, nothing in this class clears it.
            expression.UserData[KeyIsFixedWidth] = true;
            return expression.OfWidth(width);
        }

        /// <summary>
        /// Updates the type width of <paramref name="expression"/> with that of <paramref name="other"/>.
        /// </summary>
        /// <param name="other">The other expression whose width to use.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T OfWidth<T>(this T expression, CodeExpression other)
            where T : CodeExpression
        {
            // The fixed flag is only copied when other is fixed. A non-fixed other does not clear
            // a fixed flag already on expression.
            if (other.IsFixedWidth())
            {
                return expression.OfFixedWidth(other.GetWidth());
            }

            expression.UserData[KeyWidth] = other.GetWidth();
            return expression;
        }

        private const string KeyWidth = "Width";
        private const string KeyIsFixedWidth = "IsFixedWidth";


        /// <summary>
        /// Checks if the expression has a defined constant value (which can be in the form of a run-time object).
        /// </summary>
        /// <returns><c>true</c> if the expression is a constant.</returns>
        public static bool IsConst(this CodeExpression expression)
        {
            // A stored null counts as "not constant", so AsConst(null) effectively removes the
            // constant.
            return expression.UserData[KeyConstValue] != null;
        }

        /// <summary>
        /// Sets the constant value of the expression (which can be <c>null</c> for objects).
        /// </summary>
        /// <param name="constValue">New const value.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T AsConst<T>(this T expression, IXJEaseValue constValue)
            where T : CodeExpression
        {
            expression.UserData[KeyConstValue] = constValue;
            return expression;
        }

        /// <summary>
        /// Checks if an expression is a const integer expression that was created from a short literal.
        /// </summary>
        /// <returns><c>true</c> if a short literal expression.</returns>
        public static bool IsShortLiteral(this CodeExpression expression)
        {
            // Short literals are const integers emitted as fields named "Literal.<...>". Any other
            // expression shape returns false.
            if (expression.GetXJEaseType() != ExpressionType.Integer ||
                !expression.IsConst())
            {
                return false;
            }

            var field = expression as CodeFieldReferenceExpression;
            if (field == null)
            {
                return false;
            }

            // The check is on the name prefix only, and is case-sensitive (ordinal).
            return field.FieldName.StartsWith("Literal.");
        }

        /// <summary>
        /// Gets the constant value of the expression (which can be <c>null</c> for objects).
        /// </summary>
        public static IXJEaseValue GetConstValue(this CodeExpression expression)
        {
            return expression.UserData[KeyConstValue] as IXJEaseValue;
        }

        private const string KeyConstValue = "ConstValue";


        /// <summary>
        /// Gets the variable symbol reference by <paramref name="expression"/>.
        /// </summary>
        /// <returns>Symbol object.</returns>
        public static VariableSymbol GetVariableSymbol(this CodeExpression expression)
        {
            return expression.UserData[KeySymbol] as VariableSymbol;
        }

        /// <summary>
        /// Records that the expression refers to a named variable.
        /// </summary>
        /// <param name="symbol">Variable symbol.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T AsVariableReference<T>(this T expression, VariableSymbol symbol)
            where T : CodeExpression
        {
            // A null symbol throws a NullReferenceException here, after the symbol key has already
            // been written.
            expression.UserData[KeySymbol] = symbol;
            // Also update the static type from the symbol so that hand-written casts are converted
            // if necessary.
            expression.UserData[KeyType] = symbol.Type;
            return expression;
        }

        private const string KeySymbol = "Symbol";


        private const string KeyBusRange = "BusRange";


        public static List<BitRangeExpression> GetBusRange(this CodeExpression expression)
        {
            return expression.UserData[KeyBusRange] as List<BitRangeExpression>;
        }

        public static T WithBusRange<T>(this T expression, BitRangeExpression range)
            where T : CodeExpression
        {
            // Wraps a single range in a new one-element list.
            return expression.WithBusRange(new List<BitRangeExpression> { range });
        }

        public static T WithBusRange<T>(this T expression, List<BitRangeExpression> range)
            where T : CodeExpression
        {
            // Stores the list by reference, so later changes to the caller's list show through.
            expression.UserData[KeyBusRange] = range;
            return expression;
        }



        private const string KeyArrayDepth = "ArrayDepth";
        private const string KeyArrayType = "ArrayType";
        private const string KeyArrayInitialiser = "ArrayInitialiser";


        /// <summary>
        /// Updates an expression's array initialiser(s).
        /// </summary>
        /// <param name="initialiser">New array intialiser(s). This parameter can be <c>null</c>,
        /// in which case all values in each dimension of the array will be initialised to zero.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T WithArrayInitialiser<T>(this T expression, IEnumerable<CodeExpression> initialiser)
            where T : CodeExpression
        {
            // Setting an initialiser also forces the type to Array, overwriting any earlier type.
            expression.UserData[KeyArrayInitialiser] = initialiser;
            expression.UserData[KeyType] = ExpressionType.Array;
            return expression;
        }

        /// <summary>
        /// Gets an expression's array initialisation.
        /// </summary>
        /// <returns>An enumerable of array lengths, one for each dimension in the array, 
        /// or <c>null</c> if not initialised.</returns>
        public static IEnumerable<CodeExpression> GetArrayInitialisation(this CodeExpression expression)
        {
            return expression.UserData[KeyArrayInitialiser] as IEnumerable<CodeExpression>;
        }


        /// <summary>
        /// Records that the expression refers to a named variable that is an array reference.
        /// </summary>
        /// <param name="symbol">Variable symbol.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T AsArrayReference<T>(this T expression, VariableSymbol symbol)
            where T : CodeExpression
        {
            // Copies depth and element type only. The expression's own type key is left unchanged.
            expression.UserData[KeyArrayDepth] = symbol.Depth;
            expression.UserData[KeyArrayType] = symbol.ArrayType;
            return expression;
        }

        /// <summary>
        /// Records that the expression refers to a named variable that is an array reference.
        /// </summary>
        /// <param name="other">Other array reference expression.</param>
        /// <returns>Returns <paramref name="expression"/>, for use in fluent code.</returns>
        public static T AsArrayReference<T>(this T expression, CodeExpression other)
            where T : CodeExpression
        {
            // Copies raw entries, including missing ones, so an unset depth or type on other is
            // also unset here.
            expression.UserData[KeyArrayDepth] = other.UserData[KeyArrayDepth];
            expression.UserData[KeyArrayType] = other.UserData[KeyArrayType];
            return expression;
        }

        /// <summary>
        /// Records the depth of array that a variable refers to.
        /// </summary>
        /// <param name="depth">Array depth.</param>
        public static void WithArrayDepth(this CodeExpression expression, uint? depth)
        {
            expression.UserData[KeyArrayDepth] = depth;
        }

        /// <summary>
        /// Gets the array depth mapped by <paramref name="expression"/>.
        /// </summary>
        /// <returns>Array depth, or zero if not a recognised array reference.</returns>
        public static uint GetArrayDepth(this CodeExpression expression)
        {
            // A missing depth reads as 0, the same as "not an array reference".
            return (expression.UserData[KeyArrayDepth] as uint?) ?? 0;
        }

        /// <summary>
        /// Records the array element type of the array that a variable refers to.
        /// </summary>
        /// <param name="type">Array element type.</param>
        public static void WithArrayType(this CodeExpression expression, ExpressionType? type)
        {
            expression.UserData[KeyArrayType] = type;
        }

        /// <summary>
        /// Gets the array type mapped by <paramref name="expression"/>.
        /// </summary>
        /// <returns>Array type element.</returns>
        public static ExpressionType GetArrayType(this CodeExpression expression)
        {
            // A missing element type reads as Invalid.
            return (expression.UserData[KeyArrayType] as ExpressionType?) ?? ExpressionType.Invalid;
        }


        /// <summary>
        /// Gets the C# code for this expression.
        /// </summary>
        /// <returns>C# code snippet.</returns>
        public static string GenerateCode(this CodeExpression expression)
        {
            // Renders through the shared C# generator. The writer is disposed once the text has
            // been captured.
            using (var writer = new StringWriter())
            {
                CSharpGenerator.WriteExpression(expression, writer);
                return writer.ToString();
            }
        }

        /// <summary>
        /// Returns <paramref name="expression"/> wrapped in a CodeDOM expression statement.
        /// </summary>
        /// <returns>Expression statement.</returns>
        public static CodeExpressionStatement ToStatement(this CodeExpression expression)
        {
            return new CodeExpressionStatement(expression);
        }

        /// <summary>
        /// Returns the value computed from the CodeDom expression.
        /// </summary>
        /// <param name="expression">Code expression.</param>
        /// <returns>Value.</returns>
        public static IXJEaseValue Unwrap(this CodeExpression expression)
        {
            // Only Integer and String constants can be unwrapped. Every other type throws
            // InternalCompilerException.
            var type = expression.GetXJEaseType();

            switch (type)
            {
                case ExpressionType.Integer:
                    return expression.UnwrapConstInt();

                case ExpressionType.String:
                    return expression.UnwrapConstString();

                default:
                    throw new InternalCompilerException($"Can't unwrap variable of type {type}");
            }
        }

        /// <summary>
        /// Returns the int value represented by the CodeDom expression.
        /// </summary>
        /// <param name="expression">Code expression.</param>
        /// <returns>Int value.</returns>
        public static IntValue UnwrapConstInt(this CodeExpression expression)
        {
            // All three checks throw InternalCompilerException, since reaching them means an
            // earlier compiler stage went wrong rather than the user's script.
            if (expression.GetXJEaseType() != ExpressionType.Integer)
            {
                throw new InternalCompilerException("Expression is not an int expression");
            }

            if (!expression.IsConst())
            {
                throw new InternalCompilerException("Expression is not constant");
            }

            var value = expression.GetConstValue();
            // A const integer holding some other IXJEaseValue is treated as an internal error.
            if (value is IntValue result)
            {
                return result;
            }
            else
            {
                throw new InternalCompilerException("Const int expression does not contain an IntValue");
            }
        }

        /// <summary>
        /// Returns the string value represented by the CodeDom expression.
        /// </summary>
        /// <param name="expression">Code expression.</param>
        /// <returns>String value.</returns>
        public static StringValue UnwrapConstString(this CodeExpression expression)
        {
            if (expression.GetXJEaseType() != ExpressionType.String)
            {
                throw new InternalCompilerException("Expression is not a string expression");
            }

            if (!expression.IsConst())
            {
                throw new InternalCompilerException("Expression is not constant");
            }

            var value = expression.GetConstValue();
            // Same contract as UnwrapConstInt: type, constness and value kind must all agree.
            if (value is StringValue result)
            {
                return result;
            }
            else
            {
                throw new InternalCompilerException("Const string expression does not contain a StringValue");
            }
        }
    }
}
