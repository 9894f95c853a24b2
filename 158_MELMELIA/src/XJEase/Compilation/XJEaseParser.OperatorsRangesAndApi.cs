/*
 * Turns parsed operators, square-bracket selections, WIDTHOF and external API declarations into
 * CodeDOM expressions and statements. CheckArgs type-checks operator operands against a predicate.
 * Constant operands are folded when a folding delegate is supplied. Otherwise the operator becomes
 * a method call on the left operand. A failed check reports through SyntaxError and returns a
 * CodeGen dummy expression, so parsing carries on instead of throwing. Bracket selections use up
 * array dimensions first and pass any leftover ranges to bit-range selection, which folds constant
 * integers and strings or emits a Select call. An external API function is checked, matched to a
 * DLL and validated, and then given a generated body that converts each parameter, calls the
 * target inside a try/catch and copies outputs back.
 */
using System;
using System.Collections.Generic;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Compilation.Parser;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using System.CodeDom;
// using M = MELMELIA.XJEase.Symbols.MethodKind;
// using ROM = MELMELIA.XJEase.Compilation.Parser.RegisterOutputMethods;
using MELMELIA.XJEase.Symbols;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using MELMELIA.XJEase.Target;
using SystemExpressions = System.Linq.Expressions;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Implementation of XJEase parsrer; converts a stream of tokens into an abstract syntax tree.
    /// </summary>
    internal partial class XJEaseParser : IDisposable
    {
        /// <summary>
        /// Builds a.methodName(b), tagged with resultType and resultWidth. When CheckArgs rejects
        /// the operands, a dummy of resultType is returned so the surrounding tree keeps a usable
        /// type. Folding happens only when both operands are constant and foldConstants is
        /// non-null; otherwise the call is emitted even for constant operands.
        /// </summary>
        private CodeExpression ReduceBinaryOpExpression(CodeExpression a, CodeExpression b, string methodName, string opName, Predicate<ExpressionType> acceptType, ExpressionType resultType, uint? resultWidth, Func<CodeExpression, CodeExpression, CodeExpression> foldConstants = null)
        {
            // CheckArgs has already reported the error, so only a placeholder is needed here.
            if (!CheckArgs(acceptType, opName, a, b))
                return CodeGen.DummyRight(resultType);

            // Constant fold
            if (a.IsConst() && b.IsConst() && foldConstants != null)
            {
                // Folding can raise integer errors on constant input; WrapConstFoldOp turns those
                // into a reported error and a dummy value.
                return WrapConstFoldOp(() => foldConstants(a, b), resultType);
            }

            // With a methodName of M, the generated code is a.M(b). Width is attached only as
            // supplied; a null resultWidth leaves it unknown.
            return new CodeMethodInvokeExpression(a, methodName, b).OfXJEaseType(resultType).OfWidth(resultWidth);
        }

        /// <summary>
        /// Unary form of the operator reduction. Only the one operand is checked, and the result
        /// always takes the operand's own type, with resultWidth applied separately.
        /// </summary>
        private CodeExpression ReduceUnaryOpExpression(CodeExpression a, string methodName, string opName, Predicate<ExpressionType> acceptType, uint? resultWidth, Func<CodeExpression, CodeExpression> foldConstants = null)
        {
            if (!CheckArgs(acceptType, opName, a))
                return CodeGen.DummyRight(a.GetXJEaseType());

            // Constant fold
            if (a.IsConst() && foldConstants != null)
            {
                return WrapConstFoldOp(() => foldConstants(a), a.GetXJEaseType());
            }

            // OfXJEaseType(a) copies the operand's type to the call, matching the dummy and folded
            // branches above.
            return new CodeMethodInvokeExpression(a, methodName).OfXJEaseType(a).OfWidth(resultWidth);
        }

        /// <summary>
        /// Runs a folding delegate. Only XJIntegerException is caught and reported, with a dummy of
        /// resultType returned; any other exception propagates to the caller.
        /// </summary>
        private CodeExpression WrapConstFoldOp(Func<CodeExpression> fold, ExpressionType resultType)
        {
            try
            {
                return fold();
            }
            catch (XJIntegerException e)
            {
                SyntaxError(e);
                return CodeGen.DummyRight(resultType);
            }
        }

        /// <summary>
        /// arrayRange holds one entry per bracket, and each entry is a list of range expressions.
        /// For arrays, entries are used as indices, one per dimension, until the array depth is
        /// reached. Any entries after that are applied as bit ranges to the element. For example,
        /// with depth 2 and three brackets, the first two index the array and the third is passed
        /// on when i reaches 2. Non-array expressions send every entry straight to bit-range
        /// selection.
        /// </summary>
        private CodeExpression ReduceArrayRangeSelection(CodeExpression expr, ArrayRange arrayRange, bool refArray = false)
        {
            if (expr.GetXJEaseType() == ExpressionType.Array)
            {
                uint arrayDepth = expr.GetArrayDepth();
                var innerType = expr.GetArrayType();

                // Index Selection
                for (int i = 0; i < arrayRange.Count; ++i)
                {
                    // All dimensions have been indexed; the remaining entries select bits of the
                    // element expression built so far.
                    if (i == arrayDepth)
                    {
                        return ReduceBitRangeSelection(expr, new ArrayRange(arrayRange.GetRange(i, arrayRange.Count - i)));
                    }

                    // An index must be a single value: one range expression with no End. A comma
                    // list or a start..end span is rejected.
                    if (arrayRange[i].Count > 1 || arrayRange[i][0].End != null)
                    {
                        SyntaxError(FormattableStringFactory.Create("Array index must be type INT."));
                        // Returns the expression so far, retagged as Array if fewer brackets than
                        // dimensions were given and as the element type otherwise, so later type
                        // checks see a plausible type.
                        return arrayRange.Count < arrayDepth ? expr.OfXJEaseType(ExpressionType.Array) : expr.OfXJEaseType(innerType);
                    }

                    if (refArray)
                    {
                        // For output parameters, a GetRef call is emitted instead of an indexer so
                        // the element can be written through.
                        expr = new CodeMethodInvokeExpression(expr, "GetRef", arrayRange[i][0].CreateExpression());
                    }
                    else
                    {
                        expr = new CodeArrayIndexerExpression(expr, arrayRange[i][0].CreateExpression());
                    }

                    // Only the last dimension yields the element type. With depth 3, the results
                    // after i = 0 and i = 1 stay arrays that carry the inner type, and after i = 2
                    // the result is the inner type.
                    if (i < arrayDepth - 1)
                    {
                        // If we're not the last dimension, then array type, with inner type carried over
                        expr.OfXJEaseType(ExpressionType.Array)
                            .WithArrayType(innerType);
                    }
                    else
                    {
                        expr.OfXJEaseType(innerType);
                    }
                }

                // Partial indexing leaves an array of lower depth. For example, depth 3 with one
                // bracket gives depth 2.
                if (arrayRange.Count < arrayDepth)
                {
                    expr.WithArrayDepth(arrayDepth - (uint)arrayRange.Count);
                }

                return expr;

            }
            else
            {
                // Apply all the bit ranges to this expression
                return ReduceBitRangeSelection(expr, new ArrayRange(arrayRange.GetRange(0, arrayRange.Count)));
            }
        }

        /// <summary>
        /// Handles a bracketed array element written as an output parameter. The symbol is first
        /// reduced normally so that unknown names and types report the usual errors. Only Array
        /// types are allowed, and they may only be indexed, never bit-ranged. The indexed element
        /// is then wrapped as a ref argument that carries type, width and array-reference
        /// information.
        /// </summary>
        private CodeExpression ReduceRefArrayRangeSelection(string symbol, ArrayRange arrayRange)
        {
            // Evaluate as non-ref: Gets the right XJType and error based on existence of a symbol/name as would be expected normally.
            CodeExpression expr = ReduceSymbolExpression(symbol, 0, true);
            var type = expr.GetXJEaseType();

            if (type != ExpressionType.Array)
            {
                SyntaxError(FormattableStringFactory.Create("Only Array types can be used with square braces for output parameters"));
                // A left-hand dummy is returned because an output parameter is a target of
                // assignment.
                return CodeGenerator.DummyLeft(type);
            }

            // More brackets than dimensions would spill into bit ranges. For example, depth 1 with
            // two brackets is rejected here.
            if (expr.GetArrayDepth() < arrayRange.Count)
            {
                SyntaxError(FormattableStringFactory.Create("Cannot pass a bitrange as an output parameter"));
                return CodeGenerator.DummyLeft(ExpressionType.Array);
            }

            // Marks the file as needing the compatibility level for array-element output
            // parameters before any code is generated.
            AddCompatVersion(XJEaseCompatVersion.ArrayElementOutParameter, "An array element has been used as an output parameter");

            // Evaluate as ref
            var resultExpr = ReduceArrayRangeSelection(expr, arrayRange, refArray: true);
            // The GetRef-based element from the ref selection is passed by ref, so the callee's
            // writes reach the array element.
            return new CodeDirectionExpression(FieldDirection.Ref, resultExpr)
                .OfXJEaseType(resultExpr)
                .OfWidth(resultExpr)
                .AsArrayReference(resultExpr);
        }

        /// <summary>
        /// Applies each bracket entry in turn, each one narrowing the result of the previous one.
        /// For a bus, only one bracket with one range is allowed. The error is reported, but
        /// processing still continues.
        /// </summary>
        private CodeExpression ReduceBitRangeSelection(CodeExpression expr, ArrayRange bitRanges)
        {
            if (expr.GetXJEaseType() == ExpressionType.Bus)
            {
                if (bitRanges.Count > 1
                    || bitRanges.Any(r => r.Count > 1))
                {
                    SyntaxError(FormattableStringFactory.Create("Cannot apply multiple bit ranges to a bus/pin."));
                }
            }

            foreach (var range in bitRanges)
            {
                // Each pass may change the expression's type and width, and the next range is
                // applied to that new result.
                expr = ReduceBitRangeSelection(expr, range);
            }

            return expr;
        }

        /// <summary>
        /// Sums the widths of all ranges when every range is constant. For example, widths 4 and 8
        /// give 12. If any range is not constant, null is returned at once. Reading Width can raise
        /// XJEaseRuntimeException, which is reported and also gives null.
        /// </summary>
        private uint? CalculateBitRangeTotalWidth(IEnumerable<BitRangeExpression> bitRange)
        {
            uint width = 0;

            try
            {
                foreach (var r in bitRange)
                {
                    if (r.IsConst)
                    {
                        // Only calculate the total width if all of the components are const
                        width += r.Width.Value;
                    }
                    else
                    {
                        return null;
                    }
                }
                return width;
            }
            catch (XJEaseRuntimeException e)
            {
                SyntaxError(e);
                return null;
            }
        }

        /// <summary>
        /// Reduces one bracket entry, whose comma-separated ranges are concatenated. Bus
        /// expressions are rebuilt as a ranged bus symbol. Integers and strings are folded when
        /// both the value and all the ranges are constant. Otherwise they become a runtime Select
        /// call. Any other type is reported and returned unchanged.
        /// </summary>
        private CodeExpression ReduceBitRangeSelection(CodeExpression expr, List<BitRangeExpression> bitRange)
        {
            var type = expr.GetXJEaseType();

            // Computed before the type dispatch, so width errors are reported even for a bus,
            // although the bus branch does not use the result.
            var totalWidth = CalculateBitRangeTotalWidth(bitRange);

            if (type == ExpressionType.Bus)
            {
                // Only the first range is used; the caller has already reported any extra ranges
                // on a bus.
                return AddRangeToBusExpression(expr, bitRange[0]);
            }

            if (type != ExpressionType.Integer && type != ExpressionType.String)
            {
                SyntaxError(FormattableStringFactory.Create("Cannot use bit range operator on a {0} type.", type.GetOutputFormat()));
                return expr;
            }

            if (expr.IsConst() && totalWidth.HasValue)
            {
                // Constant fold the range into the expression
                try
                {
                    // Select takes the first range separately from the rest, so the list is split
                    // into head and tail.
                    var head = bitRange[0].Unwrap();
                    var tail = bitRange.Skip(1).Select(r => r.Unwrap()).ToArray();

                    if (expr.GetXJEaseType() == ExpressionType.String)
                    {
                        // The folded string's width is fixed to the summed width of the ranges.
                        return StringValueExtensions.WrapExpression(expr.UnwrapConstString().Select(head, tail), CodeGen)
                             .OfFixedWidth(totalWidth);
                    }
                    else
                    {
                        // Same fold for integers, with the width fixed to the summed range width.
                        return IntValueExtensions.WrapExpression(expr.UnwrapConstInt().Select(head, tail), CodeGen)
                            .OfFixedWidth(totalWidth);
                    }
                }
                catch (XJEaseRuntimeException e)
                {
                    SyntaxError(e);
                    return expr;
                }
            }
            else
            {
                // Range selection function
                // (IntValue).Select(BitRange range)
                var selectFunction = new CodeMethodInvokeExpression(expr, "Select")
                                           .OfXJEaseType(type)
                                           .OfFixedWidth(totalWidth);

                // Range arguments are passed in source order, matching the head-then-tail order of
                // the folded path.
                selectFunction.Parameters.AddRange(bitRange
                    .Select(r => r.CreateExpression())
                    .ToArray());

                return selectFunction;
            }
        }

        /// <summary>
        /// Rebuilds the bus reference from its variable symbol with the range attached, rather than
        /// wrapping the existing expression.
        /// </summary>
        private CodeExpression AddRangeToBusExpression(CodeExpression busExpr, BitRangeExpression bitRange)
        {
            var busIdent = busExpr.GetVariableSymbol();

            return MakeBusSymbolExpression(busIdent, bitRange);
        }

        /// <summary>
        /// Returns the larger width when both are known, or whichever one is known, or null when
        /// neither is. For example, 8 and null give 8.
        /// </summary>
        private static uint? MaxWidth(CodeExpression a, CodeExpression b)
        {
            var aLen = a.GetWidth();
            var bLen = b.GetWidth();
            if (aLen.HasValue && bLen.HasValue)
                return Math.Max(aLen.Value, bLen.Value);
            return aLen ?? bLen;
        }

        /// <summary>
        /// Only the first operand is tested against acceptType; the second must have exactly the
        /// first's type. A None first operand skips the predicate, and a None second operand skips
        /// the match test. Errors are reported at lineNo when it is non-zero and at the current
        /// location otherwise.
        /// </summary>
        private bool CheckArgs(Predicate<ExpressionType> acceptType, string opText, CodeExpression arg1, CodeExpression arg2 = null, int lineNo = 0)
        {
            var type1 = arg1.GetXJEaseType();
            FileLocation location = lineNo == 0 ? CurrentLocation : MakeLocation(lineNo);
            if (type1 != ExpressionType.None && !acceptType(type1))
            {
                SyntaxError(location, FormattableStringFactory.Create("Unable to apply {0} to {1} type expression.", opText, type1.GetOutputFormat()));
                return false;
            }

            if (arg2 != null)
            {
                var type2 = arg2.GetXJEaseType();
                // A None second operand is always let through. A None first operand still has to
                // equal the second operand's type, so None against Integer is reported.
                if (type2 != ExpressionType.None && type1 != type2)
                {
                    SyntaxError(location, FormattableStringFactory.Create("Unable to apply {0} to {1} type and {2} type.", opText, type1.GetOutputFormat(), type2.GetOutputFormat()));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// These predicates are passed as acceptType to CheckArgs and are combined in lambdas, as
        /// WIDTHOF does with Bus.
        /// </summary>
        private static bool AcceptIntegers(ExpressionType exprType)
        {
            return exprType == ExpressionType.Integer;
        }

        private static bool AcceptStrings(ExpressionType exprType)
        {
            return exprType == ExpressionType.String;
        }

        private static bool AcceptIntegersAndStrings(ExpressionType exprType)
        {
            return exprType == ExpressionType.Integer
                || exprType == ExpressionType.String;
        }

        private static bool AcceptIntegersAndStringsAndArrays(ExpressionType exprType)
        {
            return exprType == ExpressionType.Integer
                || exprType == ExpressionType.String
                || exprType == ExpressionType.Array;
        }

        /// <summary>
        /// Computes WIDTHOF. A bus gives its declared symbol width. A constant integer gives its
        /// width, and a constant string gives its length; for example, the string "abc" gives 3.
        /// Other values become a runtime new IntValue(...) built from Width for integers and
        /// arrays, or from Length cast to uint for strings. Rejected operands give a dummy Integer.
        /// </summary>
        private CodeExpression ReduceWidthOfExpression(CodeExpression expr)
        {
            if (!CheckArgs((t) => AcceptIntegersAndStringsAndArrays(t) || t == ExpressionType.Bus, "WIDTHOF", expr))
                return CodeGen.DummyRight(ExpressionType.Integer);

            var exprType = expr.GetXJEaseType();

            if (exprType == ExpressionType.Bus)
            {
                var busIdent = expr.GetVariableSymbol();
                // Bus width comes from the symbol declaration, so it is always constant.
                return CodeGen.GetConstantInteger(busIdent.Width);
            }

            uint width;
            if (expr.IsConst())
            {
                if (exprType == ExpressionType.Integer)
                {
                    IntValue intValue = expr.UnwrapConstInt();
                    width = intValue.Width;
                }
                else
                {
                    var strValue = expr.UnwrapConstString();
                    width = (uint)strValue.Length;
                }

                return CodeGen.GetConstantInteger(width);
            }

            CodeExpression widthCode;
            if (exprType == ExpressionType.Integer || exprType == ExpressionType.Array)
            {
                // Integers and arrays are read through the same Width property.
                widthCode = new CodePropertyReferenceExpression(expr, "Width");
            }
            else
            {
                // Strings have no Width property, so their length, cast to uint, serves as the
                // width.
                widthCode = new CodeCastExpression(typeof(uint), new CodePropertyReferenceExpression(expr, "Length") as CodeExpression);
            }

            var exprConstructor =
                new CodeObjectCreateExpression(typeof(IntValue).Name, widthCode)
                .OfXJEaseType(ExpressionType.Integer);

            return exprConstructor;
        }

        /// <summary>
        /// Declares a function whose body calls an external API. The binary and target must both be
        /// constant strings. The function definition is built even when they are not, so the name
        /// still resolves, but the API is compiled only when both checks pass. Compile failures are
        /// reported with the function name as a prefix.
        /// </summary>
        private FunctionDefinition ReduceApiFunctionDefinition(string name, int lineNo, List<VariableSymbol> inputs, List<VariableSymbol> outputs, CodeExpression binary, CodeExpression target)
        {
            // Any external API use raises the required compatibility version, whether or not the
            // declaration is valid.
            AddCompatVersion(XJEaseCompatVersion.v3_2, "One or more external APIs are referenced");

            bool gotApiException = false;
            if (binary.GetXJEaseType() != ExpressionType.String
                || !binary.IsConst())
            {
                SyntaxError(MakeLocation(lineNo), FormattableStringFactory.Create("External API binary name must be a constant string."));
                gotApiException = true;
            }

            if (target.GetXJEaseType() != ExpressionType.String
                || !target.IsConst())
            {
                SyntaxError(MakeLocation(lineNo), FormattableStringFactory.Create("External API target name must be a constant string."));
                gotApiException = true;
            }

            var definition = ReduceFunctionDefinition(name, lineNo, inputs, outputs);
            // Set before compiling, so a definition whose API failed is still marked as external.
            definition.Function.IsExternalApi = true;
            if (!gotApiException)
            {
                try
                {
                    // Both values are known to be constant strings here, so they can be unwrapped
                    // directly.
                    ApiCompile(definition, binary.UnwrapConstString().Value, target.UnwrapConstString().Value);
                }
                catch (ExternalApiCompileException e)
                {
                    SyntaxError(MakeLocation(lineNo), FormattableStringFactory.Create("{0}: {1}", name, e.Message));
                }
            }

            return definition;
        }

        /// <summary>
        /// Checks the binary path, locates the DLL through the circuit's external API set using the
        /// preamble's IO, validates the target against the function definition, and replaces the
        /// definition's statements with generated calling code. An invalid path throws
        /// ExternalApiCompileException, which the caller reports.
        /// </summary>
        private void ApiCompile(FunctionDefinition definition, string binary, string target)
        {
            // Check the APIBinary is a valid path
            if (!PathUtils.IsPathValid(binary))
            {
                throw new ExternalApiCompileException("API_BINARY path '" + binary + "' is not a valid path.");
            }
            var compiledApis = m_circuitState.ExternalApis;
            // Find the appropriate dll
            var dll = compiledApis.FindDll(CurrentLocation, m_fileState.Preamble.Io, binary);

            // Check the method signature is valid for our purposes
            var apiInfo = compiledApis.Validate(definition, dll, target);

            // Generate the code for calling the API from our calling convention
            var body = ApiGenerateCallingCode(definition.Function, dll, target, apiInfo);

            definition.Statements = body;
        }

        /// <summary>
        /// API parameters are matched in order to XJEase inputs or outputs. When the API returns a
        /// value, Outputs[0] is reserved for it, so output parameters start at index 1. For
        /// example, int f(int a, out int b) binds arg0 to Inputs[0], arg1 to Outputs[1] and the
        /// return to Outputs[0]. The generated body declares the args, runs the call in a
        /// try/catch, and then copies the outputs back.
        /// </summary>
        private List<CodeStatement> ApiGenerateCallingCode(FunctionSymbol functionSymbol, ExternalApiDetails dll, string target, ApiMethod apiInfo)
        {
            List<CodeStatement> sb = new List<CodeStatement>();
            // Set-back statements are kept separate so that they run only after the call has
            // filled in the out and ref arguments.
            List<CodeStatement> sbSetBacks = new List<CodeStatement>();
            var argsList = new List<CodeExpression>();

            int xJEaseInParam = 0;
            // Skips Outputs[0] when it will receive the return value.
            int xJEaseOutParam = apiInfo.HasReturn ? 1 : 0;

            for (int i = 0; i < apiInfo.Parameters.Count; i++)
            {
                // Get XJEase type
                ApiParameterType paramType = apiInfo.Parameters[i].Type;

                // Determine direction parameter
                bool isOutParameter = apiInfo.Parameters[i].IsXJEaseOutParameter;

                VariableSymbol symbol;
                if (isOutParameter)
                {
                    symbol = functionSymbol.Outputs[xJEaseOutParam++];
                }
                else
                {
                    symbol = functionSymbol.Inputs[xJEaseInParam++];
                }

                // Declare the variable that will be passed as a parameter which is of the type defined in the signature
                // Initialise with the parameter value
                string apiArgName = string.Format("arg{0}", i);

                // For array symbols, a real array type, either directly or as the base type, is
                // declared as that array. Anything else is treated as a generic enumerable whose
                // first type argument is the element type.
                if (symbol.Type == ExpressionType.Array)
                {
                    System.Type baseType = apiInfo.Parameters[i].Type.GetBaseType();
                    if (apiInfo.Parameters[i].Type.Type.IsArray || baseType.IsArray)
                    {
                        // Array
                        System.Type type = apiInfo.Parameters[i].Type.Type;
                        // When the base type is the array, that array is declared and its element
                        // type selects the conversion method.
                        if (baseType.IsArray)
                        {
                            type = baseType;
                            baseType = baseType.GetElementType();
                        }
                        var decl = new CodeVariableDeclarationStatement(new CodeTypeReference(type), apiArgName);
                        // Pure out parameters are left uninitialised because the API writes them.
                        // Ref parameters and inputs are filled from the symbol through a
                        // conversion method.
                        if (!apiInfo.Parameters[i].IsOut)
                            decl.InitExpression = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(symbol.CodeName), ArrayToParameterFunctionName(type, baseType));

                        sb.Add(decl);
                    }
                    else
                    {
                        // Enumerable<T>
                        var genericType = baseType.GenericTypeArguments[0];
                        // Declared using the generic type's name with the single element type as
                        // its argument.
                        var decl = new CodeVariableDeclarationStatement(new CodeTypeReference(baseType.Name, new CodeTypeReference(genericType)), apiArgName);
                        if (!apiInfo.Parameters[i].IsOut)
                            decl.InitExpression = new CodeMethodInvokeExpression(new CodeVariableReferenceExpression(symbol.CodeName), ArrayToParameterFunctionName(baseType, genericType));

                        sb.Add(decl);
                    }
                }
                else
                {
                    // Scalar
                    CodeTypeReference varType = paramType.GetCsharpType();
                    var decl = new CodeVariableDeclarationStatement(varType, apiArgName);
                    // Inputs and ref parameters are initialised from the XJEase value by
                    // ApiSetupParameter.
                    if (!apiInfo.Parameters[i].IsOut)
                        decl.InitExpression = ApiSetupParameter(paramType, symbol);
                    sb.Add(decl);
                }

                // Add method call argument
                CodeExpression arg = new CodeVariableReferenceExpression(apiArgName);
                // XJEase outputs are passed as out when the API declares out and as ref otherwise.
                // Inputs are passed by value.
                if (isOutParameter)
                {
                    // Output argument - set appropriate 'out' or 'ref' direction
                    if (apiInfo.Parameters[i].IsOut)
                        arg = new CodeDirectionExpression(FieldDirection.Out, arg);
                    else
                        arg = new CodeDirectionExpression(FieldDirection.Ref, arg);
                }

                // Set as an argument to the API call
                argsList.Add(arg);

                // Update the output value if required
                if (isOutParameter)
                {
                    CodeGen.AppendToStatementList(sbSetBacks, ApiSetBackValue(paramType.Type, apiArgName, symbol));
                }
            }

            // We've set the arguments - we can now set up to call ... 
            string combinedName = dll.Alias + "::" + target;
            // The method reference has no target object, and its name is the DLL alias and the
            // target joined by "::".
            var callExpression = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(null, combinedName), argsList.ToArray());

            CodeStatement api;

            // Get the return value and add the boilerplate ...
            if (apiInfo.HasReturn)
            {
                // The return variable is declared without a value; the assignment inside the try
                // fills it.
                var declVar = new CodeVariableDeclarationStatement(apiInfo.ReturnType.GetCsharpType(), ReturnVariableName);
                sb.Add(declVar);

                api = new CodeAssignStatement(new CodeVariableReferenceExpression(ReturnVariableName), callExpression);

                // The return value's set-back is appended after all the parameter set-backs, so it
                // runs last.
                CodeGen.AppendToStatementList(sbSetBacks, ApiSetBackValue(apiInfo.ReturnType.Type, ReturnVariableName, functionSymbol.Outputs[0]));
            }
            else
            {
                api = callExpression.ToStatement();
            }

            // Set the line pragma on the call so that, where we have an error (e.g. mismatch in the size of an array) in a compiled
            // file, we are able to see the exact line of code the error is at
            api.LinePragma = CodeGen.MakeLinePragma(functionSymbol.Location);

            // Any exception from the API is passed to the circuit's ProcessExternalApiException,
            // and the result of that call is thrown.
            CodeTryCatchFinallyStatement wrappedApi = new CodeTryCatchFinallyStatement();
            wrappedApi.TryStatements.Add(api);
            wrappedApi.CatchClauses.Add(new CodeCatchClause("e",
                new CodeTypeReference(typeof(Exception)),
                new CodeThrowExceptionStatement(CodeGen.InvokeCircuitMethod("ProcessExternalApiException", new CodeVariableReferenceExpression("e")))));

            // Add the call to the method...
            sb.Add(wrappedApi);

            // ... and any set back code required
            sb.AddRange(sbSetBacks);

            // We're done ...
            return sb;
        }

        /// <summary>
        /// Builds the conversion method name as "To" + element type + container type. For example,
        /// int[] with int gives ToIntArray, and a List of bytes gives ToByteList. An element type
        /// not listed gives an empty middle part, as in ToArray. A non-array listType must be
        /// generic, because GetGenericTypeDefinition throws for non-generic types.
        /// </summary>
        private static string ArrayToParameterFunctionName(System.Type listType, System.Type argType)
        {
            string type = "";
            string typeName = "";

            if (listType.IsArray)
                typeName = "Array";
            else if (listType.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                typeName = "IEnumerable";
            else
                typeName = "List";
            if (argType == typeof(int))
                type = "Int";
            else if (argType == typeof(uint))
                type = "Uint";
            else if (argType == typeof(long))
                type = "Long";
            else if (argType == typeof(ulong))
                type = "Ulong";
            else if (argType == typeof(short))
                type = "Short";
            else if (argType == typeof(ushort))
                type = "Ushort";
            else if (argType == typeof(byte))
                type = "Byte";
            else if (argType == typeof(sbyte))
                type = "Sbyte";
            else if (argType == typeof(bool))
                type = "Bool";
            else if (argType == typeof(string))
                type = "String";
            return "To" + type + typeName;
        }

        /// <summary>
        /// Builds the initial value for a scalar or array API argument from an XJEase variable.
        /// Byte arrays use GetByteArrayValue. Strings use Value. A bool is true when the value is
        /// not zero. Other numbers take Value, cast to the enum name if one is given, or to the
        /// base type.
        /// </summary>
        private static CodeExpression ApiSetupParameter(ApiParameterType type, VariableSymbol parameterSymbol)
        {
            System.Type baseType = type.GetBaseType();
            var refVar = new CodeVariableReferenceExpression(parameterSymbol.CodeName);
            if (type.Type.IsArray || baseType.IsArray)
            {
                // Get type of array - e.g. byte[] -> byte
                var arrayTypeName = baseType.GetElementType() == null ? baseType : baseType.GetElementType();

                // Only byte arrays have a conversion here. Any other element type reaches
                // Trace.Fail, and null is returned.
                if (arrayTypeName == typeof(byte))
                    return new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(refVar, "GetByteArrayValue"));

                Trace.Fail("Array is not a byte array");

                return null;
            }
            else if (baseType == typeof(string))
            {
                return new CodePropertyReferenceExpression(refVar, "Value");
            }
            else if (baseType == typeof(bool))
            {
                // Emits (IsZero == false), so any non-zero value maps to true.
                return new CodeBinaryOperatorExpression(new CodePropertyReferenceExpression(refVar, "IsZero"), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(false));
            }
            else
            {
                CodeTypeReference castedType = null;
                // The enum name takes priority over the base type, so enum parameters get a cast
                // to the enum.
                if (type.EnumName.Length > 0)
                    castedType = new CodeTypeReference(type.EnumName);
                else if (baseType != typeof(ulong))
                    castedType = new CodeTypeReference(baseType);

                // A ulong base type with no enum name leaves Value without a cast.
                var cast = new CodePropertyReferenceExpression(refVar, "Value");
                if (castedType == null)
                    return cast;
                else
                    return new CodeCastExpression(castedType, cast);
            }
        }
    }
}
