/*
 * Turns parsed operator syntax into CodeDom expression trees that carry an XJEase type and bit
 * width, and also checks assigned values, records quoted strings for linking and builds
 * initialised arrays. Each operator method chooses a CodeDom operator or a method name, a
 * predicate for the operand types it accepts, a result type, a result width and a lambda that
 * folds constant operands. It then passes these to ReduceBinaryOpExpression,
 * ReduceBooleanBinaryOpExpression or ReduceUnaryOpExpression. Those helpers check operands with
 * CheckArgs, fold the expression when every operand is constant, and otherwise build a tree node
 * tagged with OfXJEaseType and OfWidth. When the operands fail the check, a dummy expression of
 * the result type is returned in place of a real node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.CodeDom;
using System.Reactive.Linq;

using MELMELIA.ProjectClasses;
using MELMELIA.Common.XJInteger;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Symbols;

namespace MELMELIA.XJEase.Compilation
{
	partial class XJEaseParser : IDisposable
	{
        /// <summary>
        /// Returns true once a syntax error has been reported. A null assignment means no value was
        /// given and passes. The type check runs before the constant check because UnwrapConstInt
        /// only applies to integers. Among constants, 0 and 1 pass and 2 fails, while a
        /// non-constant integer is never range-checked here.
        /// </summary>
        private bool HasInvalidAssignment(CodeExpression assignment, int lineNo)
        {
            if (assignment == null)
            {
                return false;
            }

            if (assignment.GetXJEaseType() != ExpressionType.Integer)
            {
                SyntaxError(MakeLocation(lineNo), $"Assigned value must of type INT.");
                return true;
            }

            if (assignment.IsConst())
            {
                var constValue = assignment.UnwrapConstInt().Value;
                if (constValue > 1)
                {
                    SyntaxError(
                        MakeLocation(lineNo),
                        $"Assigned value must be 0, 1, {XJEaseToken.I}, or {XJEaseToken.DEFAULT_NONE}.");
                    return true;
                }
            }

            return false;
        }

        // Add information that will be needed later at the linking stage to resolve a syntax tree
        private CodeExpression ReduceQuotedString(string value)
        {
            // The string is recorded before the constant is built so the linking stage can later
            // tell whether it names a file.
            m_additionalFileRegistration.RecordQuotedStringPossibleFileUse(value);
            return CodeGen.GetConstantString(value);
        }

        CodeExpression CreateInitialisedArrayExpression(IEnumerable<CodeExpression> items)
        {
            try
            {
                // Records that the program needs the InitialisedArrays compatibility level. This
                // happens before the ArrayExpression is built, so it is recorded even if building
                // the array throws.
                AddCompatVersion(XJEaseCompatVersion.InitialisedArrays, "The code initialises arrays");
                return new ArrayExpression(items).ToCodeExpression();
            }
            catch (ArrayExpressionException ex)
            {
                // A bad initialiser becomes a syntax error plus a dummy array-typed expression, so
                // the caller still gets an expression of the expected type.
                SyntaxError(ex);
                return CodeGen.DummyRight(ExpressionType.Array);
            }
        }

		// Multiplication and divison
		CodeExpression ReduceMultiplyExpression(CodeExpression a, CodeExpression b)
		{
            // No result width is passed, so OfWidth receives null for a non-constant product. A
            // folded product is shrunk with MinimiseWidth.
            return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.Multiply, "* operator", AcceptIntegers, ExpressionType.Integer,
                foldConstants: (x, y) => (x.UnwrapConstInt() * y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

		CodeExpression ReduceDivideExpression(CodeExpression a, CodeExpression b)
		{
            // The quotient takes the width of the dividend a.
            var resultWidth = a.GetWidth();
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.Divide, "/ operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) => (x.UnwrapConstInt() / y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

		CodeExpression ReduceModulusExpression(CodeExpression a, CodeExpression b)
		{
            // The remainder takes the width of the divisor b, not of a.
            var resultWidth = b.GetWidth();
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.Modulus, "% operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) => (x.UnwrapConstInt() % y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

		// Addition and subtraction
		CodeExpression ReduceAddExpression(CodeExpression a, CodeExpression b)
		{
			// The result type follows a, so + also joins strings. The fold checks a's type to
			// choose between joining strings and adding integers, and the width is the wider of
			// the two operands.
			var resultWidth = MaxWidth(a, b);
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.Add, "+ operator", AcceptIntegersAndStrings, a.GetXJEaseType(), resultWidth,
				foldConstants: (x, y) => a.GetXJEaseType() == ExpressionType.String
                    ? (x.UnwrapConstString() + y.UnwrapConstString()).WrapExpression(CodeGen)
                    : (x.UnwrapConstInt() + y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

		CodeExpression ReduceSubtractExpression(CodeExpression a, CodeExpression b)
		{
            var resultWidth = MaxWidth(a, b);
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.Subtract, "- operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) => (x.UnwrapConstInt() - y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

        CodeExpression ReduceConcatExpression(CodeExpression a, CodeExpression b)
        {
            // For strings, ':' builds the same CodeDom Add node as '+', but only string operands
            // are accepted.
            if (a.GetXJEaseType() == ExpressionType.String)
            {
                return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.Add, ": operator", AcceptStrings, ExpressionType.String,
                    foldConstants: (x, y) => (x.UnwrapConstString() + y.UnwrapConstString()).WrapExpression(CodeGen));
            }
            else
            {
                // Integer concatenation adds the operand widths, so a 4-bit value joined with an
                // 8-bit value gives 12 bits. Unlike the arithmetic folds, this fold does not call
                // MinimiseWidth.
                var resultWidth = a.GetWidth() + b.GetWidth();
                // CodeDom has no concatenate or shift operator, so a method name string is passed
                // in place of a CodeBinaryOperatorType.
                return ReduceBinaryOpExpression(a, b, "Concatenate", ": operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                    foldConstants: (x, y) => x.UnwrapConstInt().Concatenate(y.UnwrapConstInt()).WrapExpression(CodeGen));
            }
        }

		// Shift
		CodeExpression ReduceShiftLeftExpression(CodeExpression a, CodeExpression b)
        {
            // A left shift keeps a's width, so bits shifted past it are not given extra room in
            // the declared width.
            var resultWidth = a.GetWidth();
			return ReduceBinaryOpExpression(a, b, "ShiftLeft", "<< operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) => 
                {
                    var value = x.UnwrapConstInt();
                    value = value.ShiftLeft(y.UnwrapConstInt());

                    return value.MinimiseWidth().WrapExpression(CodeGen);
                });
		}

		CodeExpression ReduceShiftRightExpression(CodeExpression a, CodeExpression b)
		{
            var resultWidth = a.GetWidth();
			var result = ReduceBinaryOpExpression(a, b, "ShiftRight", ">> operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) =>
                {
                    var value = x.UnwrapConstInt();
                    value = value.ShiftRight(y.UnwrapConstInt());

                    return value.MinimiseWidth().WrapExpression(CodeGen);
                });

            // Only the non-folded path is wrapped, because a folded constant has already been
            // narrowed by MinimiseWidth. The new ExpandWidth call copies the type and width tags
            // from the node it wraps, and it widens to a's Width at run time.
            if (!a.IsConst() || !b.IsConst())
            {
                // take care to preserve the expression width under a right shift
                result = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(result, nameof(IntValue.ExpandWidth)), new CodePropertyReferenceExpression(a, nameof(IntValue.Width)))
                    .OfXJEaseType(result)
                    .OfWidth(result);
            }

            return result;
		}

		// Comparison
		CodeExpression ReduceEqualExpression(CodeExpression a, CodeExpression b)
		{
			// Each comparison marks itself as logical, so a non-constant result is wrapped into a
			// 1-bit IntValue. The fold compares strings or integers depending on a's type.
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.IdentityEquality, "= operator", AcceptIntegersAndStrings, ExpressionType.Integer, isLogical: true,
				foldConstants: (x, y) => a.GetXJEaseType() != ExpressionType.String
                    ? (x.UnwrapConstInt() == y.UnwrapConstInt()).WrapExpression(CodeGen)
                    : (x.UnwrapConstString() == y.UnwrapConstString()).WrapExpression(CodeGen));
		}

		CodeExpression ReduceNotEqualExpression(CodeExpression a, CodeExpression b)
		{
			// Follows the same logical pattern as '=', with IdentityInequality as the operator.
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.IdentityInequality, "!= operator", AcceptIntegersAndStrings, ExpressionType.Integer, isLogical: true,
				foldConstants: (x, y) => a.GetXJEaseType() != ExpressionType.String
                    ? (x.UnwrapConstInt() != y.UnwrapConstInt()).WrapExpression(CodeGen)
                    : (x.UnwrapConstString() != y.UnwrapConstString()).WrapExpression(CodeGen));
		}

        CodeExpression ReduceLessThanExpression(CodeExpression a, CodeExpression b)
        {
            // Ordering comparisons also accept strings, and the fold applies the operator to the
            // unwrapped string constants.
            return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.LessThan, "< operator", AcceptIntegersAndStrings, ExpressionType.Integer, isLogical: true,
                foldConstants: (x, y) => a.GetXJEaseType() != ExpressionType.String
                    ? (x.UnwrapConstInt() < y.UnwrapConstInt()).WrapExpression(CodeGen)
                    : (x.UnwrapConstString() < y.UnwrapConstString()).WrapExpression(CodeGen));
        }

        CodeExpression ReduceLessThanOrEqualExpression(CodeExpression a, CodeExpression b)
        {
            return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.LessThanOrEqual, "<= operator", AcceptIntegersAndStrings, ExpressionType.Integer, isLogical: true,
                foldConstants: (x, y) => a.GetXJEaseType() != ExpressionType.String
                    ? (x.UnwrapConstInt() <= y.UnwrapConstInt()).WrapExpression(CodeGen)
                    : (x.UnwrapConstString() <= y.UnwrapConstString()).WrapExpression(CodeGen));
        }

        CodeExpression ReduceGreaterThanExpression(CodeExpression a, CodeExpression b)
        {
            return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.GreaterThan, "> operator", AcceptIntegersAndStrings, ExpressionType.Integer, isLogical: true,
                foldConstants: (x, y) => a.GetXJEaseType() != ExpressionType.String
                    ? (x.UnwrapConstInt() > y.UnwrapConstInt()).WrapExpression(CodeGen)
                    : (x.UnwrapConstString() > y.UnwrapConstString()).WrapExpression(CodeGen));
        }

        CodeExpression ReduceGreaterThanOrEqualExpression(CodeExpression a, CodeExpression b)
        {
            return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.GreaterThanOrEqual, ">= operator", AcceptIntegersAndStrings, ExpressionType.Integer, isLogical: true,
                foldConstants: (x, y) => a.GetXJEaseType() != ExpressionType.String
                    ? (x.UnwrapConstInt() >= y.UnwrapConstInt()).WrapExpression(CodeGen)
                    : (x.UnwrapConstString() >= y.UnwrapConstString()).WrapExpression(CodeGen));
        }

        CodeExpression ReduceBitwiseNotExpression(CodeExpression expression)
        {
            // The width is kept from the operand. This fold, unlike AND, OR and XOR, does not call
            // MinimiseWidth.
            var resultWidth = expression.GetWidth();
            return ReduceUnaryOpExpression(expression, "BitwiseNot", "~ operator", AcceptIntegers, resultWidth,
                foldConstants: (x) => x.UnwrapConstInt().BitwiseNot().WrapExpression(CodeGen));
        }

		CodeExpression ReduceBitwiseAndExpression(CodeExpression a, CodeExpression b)
		{
			var resultWidth = MaxWidth(a, b);
			// Bitwise results take the wider operand's width, so an 8-bit value combined with a
			// 3-bit one gives 8 bits.
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.BitwiseAnd, "& operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) => (x.UnwrapConstInt() & y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

		CodeExpression ReduceBitwiseOrExpression(CodeExpression a, CodeExpression b)
		{
			var resultWidth = MaxWidth(a, b);
			return ReduceBinaryOpExpression(a, b, CodeBinaryOperatorType.BitwiseOr, "| operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) => (x.UnwrapConstInt() | y.UnwrapConstInt()).MinimiseWidth().WrapExpression(CodeGen));
		}

		CodeExpression ReduceBitwiseXorExpression(CodeExpression a, CodeExpression b) 
		{
			var resultWidth = MaxWidth(a, b);
			// XOR is passed by method name, while AND and OR use CodeDom operators directly.
			return ReduceBinaryOpExpression(a, b, "BitwiseXor", "^ operator", AcceptIntegers, ExpressionType.Integer, resultWidth,
                foldConstants: (x, y) =>
                {
                    var value = x.UnwrapConstInt();
                    value = value.BitwiseXor(y.UnwrapConstInt());

                    return value.MinimiseWidth().WrapExpression(CodeGen);
                });
		}

		// Logical operations
		CodeExpression ReduceLogicalNotExpression(CodeExpression expression)
		{
			// Logical NOT always yields a 1-bit result.
			return ReduceUnaryOpExpression(expression, "LogicalNot", "! operator", AcceptIntegers, 1,
                foldConstants: (x) => x.UnwrapConstInt().LogicalNot().WrapExpression(CodeGen));
		}

		CodeExpression ReduceLogicalAndExpression(CodeExpression a, CodeExpression b)
		{
			// The non-short-circuit form is emitted as a LogicalAnd method reference with width 1.
			// Compare it with the &&? form below, which uses CodeDom's BooleanAnd.
			return ReduceBinaryOpExpression(a, b, "LogicalAnd", "&& operator", AcceptIntegers, ExpressionType.Integer, 1,
                foldConstants: (x, y) => x.UnwrapConstInt().LogicalAnd(y.UnwrapConstInt()).WrapExpression(CodeGen));
		}

		CodeExpression ReduceShortCircuitLogicalAndExpression(CodeExpression a, CodeExpression b)
		{
			// The short-circuit form goes through bool casts so that CodeDom's BooleanAnd can be
			// used, yet it folds constants with the same LogicalAnd as &&.
			return ReduceBooleanBinaryOpExpression(a, b, CodeBinaryOperatorType.BooleanAnd, "&&? operator", AcceptIntegers, ExpressionType.Integer,
                foldConstants: (x, y) => x.UnwrapConstInt().LogicalAnd(y.UnwrapConstInt()).WrapExpression(CodeGen));
		}

		CodeExpression ReduceLogicalOrExpression(CodeExpression a, CodeExpression b)
		{
			// Mirrors LogicalAnd, using a LogicalOr method reference with width 1.
			return ReduceBinaryOpExpression(a, b, "LogicalOr", "|| operator", AcceptIntegers, ExpressionType.Integer, 1, 
                foldConstants: (x, y) => x.UnwrapConstInt().LogicalOr(y.UnwrapConstInt()).WrapExpression(CodeGen));
		}

		CodeExpression ReduceShortCircuitLogicalOrExpression(CodeExpression a, CodeExpression b)
		{
			// Mirrors the short-circuit AND, with BooleanOr in place of BooleanAnd.
			return ReduceBooleanBinaryOpExpression(a, b, CodeBinaryOperatorType.BooleanOr, "||? operator", AcceptIntegers, ExpressionType.Integer,
                foldConstants: (x, y) => x.UnwrapConstInt().LogicalOr(y.UnwrapConstInt()).WrapExpression(CodeGen));
		}

		// General Binary Reductions
		CodeExpression ReduceBinaryOpExpression(CodeExpression a, CodeExpression b, CodeBinaryOperatorType op, string opName, Predicate<ExpressionType> acceptType, ExpressionType resultType, uint? resultWidth = null, bool isLogical = false, Func<CodeExpression, CodeExpression, CodeExpression> foldConstants = null)
		{
			// On a failed check, a dummy of the declared result type is returned so that outer
			// reductions still see the type they expect.
			if (!CheckArgs(acceptType, opName, a, b))
            {
                return CodeGen.DummyRight(resultType);
            }

            // Folding needs both operands to be constant and a fold lambda to be supplied. The
            // lambda is handed to WrapConstFoldOp as a deferred call together with the result
            // type.
            if (a.IsConst() && b.IsConst() && foldConstants != null)
            {
                return WrapConstFoldOp(() => foldConstants(a, b), resultType);
            }

			CodeExpression result = new CodeBinaryOperatorExpression(a, op, b);

			// A CodeDom comparison produces a bool, so it is wrapped in new IntValue(...) and the
			// width is forced to 1. This overrides any resultWidth the caller passed.
			if (isLogical)
			{
				result = new CodeObjectCreateExpression(nameof(IntValue), result);
                resultWidth = 1;
			}

			return result
				.OfXJEaseType(resultType)
				.OfWidth(resultWidth);

		}

		CodeExpression ReduceBooleanBinaryOpExpression(CodeExpression a, CodeExpression b, CodeBinaryOperatorType op, string opName, Predicate<ExpressionType> acceptType, ExpressionType resultType, Func<CodeExpression, CodeExpression, CodeExpression> foldConstants = null)
		{
			// Uses the same type check and constant folding as ReduceBinaryOpExpression.
			if (!CheckArgs(acceptType, opName, a, b))
            {
                return CodeGen.DummyRight(resultType);
            }

            if (a.IsConst() && b.IsConst() && foldConstants != null)
            {
                return WrapConstFoldOp(() => foldConstants(a, b), resultType);
            }

			// Each operand is cast to bool because CodeDom's BooleanAnd and BooleanOr work on bool
			// values.
			CodeCastExpression castA = new CodeCastExpression(
                typeof(bool),
				  a);

			CodeCastExpression castB = new CodeCastExpression(
                typeof(bool),
				  b);

			// The bool result is cast back to the code type of resultType and tagged as 1 bit
			// wide.
			CodeExpression result = new CodeCastExpression(
				resultType.ToCodeType().Name,
				new CodeBinaryOperatorExpression(castA, op, castB));

			return result
                .OfXJEaseType(resultType)
                .OfWidth(1);
		}

	}

}
