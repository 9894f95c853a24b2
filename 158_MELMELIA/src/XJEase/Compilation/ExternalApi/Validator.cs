/*
 * Matches an XJEase function declaration against the methods of an external .NET binary and
 * returns the first method whose parameters fit. GetMatchingMethods loads candidate ApiMethods
 * through an ApiInspector created in the reflection app domain, then qualifies their enum types
 * with the binary's alias. Validate filters the candidates by total argument count and runs
 * MatchInputParameters and then MatchOutputParameters on each. Both of these pair declaration
 * variables with API types through ApiMatchParameters. ApiMatchParameters dispatches to
 * ApiMatchList for arrays and lists, and to CheckStringOrInteger for scalars. Any failure ends in
 * an ExternalApiCompileException.
 */
using System.Runtime.CompilerServices;
using MELMELIA.XJEase.Symbols;

[assembly: InternalsVisibleTo("XJEaseTests")]

namespace MELMELIA.XJEase.Compilation.ExternalApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Parser;

    internal class Validator
    {
        /// <summary>
        /// Supplies the reflection app domain in which the binary is inspected.
        /// </summary>
        private readonly ExternalApis m_apis;

        public Validator(ExternalApis apis)
        {
            m_apis = apis;
        }

        /// <summary>
        /// Returns the first candidate whose counts and types all match, otherwise throws. For
        /// example, 2 inputs and 1 output give 3 declaration variables, which match a method with 2
        /// parameters plus a return value.
        /// </summary>
        public ApiMethod Validate(FunctionDefinition definition, ExternalApiDetails dll, string target)
        {
            var matchingMethods = GetMatchingMethods(dll, target);
            
            var declaration = definition.Function;
            int declarationInputCount = declaration.Inputs.Count;
            int declarationOutputCount = declaration.Outputs.Count;

            ApiMethod? result = null;
            string? failure = null;
            foreach (var apiMethod in matchingMethods)
            {
                int paramCount = apiMethod.Parameters.Count;
                // A return value counts as one extra output slot.
                int totalParams = paramCount;
                if (apiMethod.HasReturn) totalParams++;

                // A candidate skipped on count records no failure message, so if every candidate
                // fails here the generic message below is thrown.
                if (declarationInputCount + declarationOutputCount == totalParams)
                {
                    // Outputs are checked only after the inputs pass; a count mismatch in either
                    // step yields a null message, which leaves failure unset so a later
                    // candidate's message can still be recorded.
                    var (message, matchedParameters) = MatchInputParameters(declaration, apiMethod);
                    if (matchedParameters)
                    {
                        (message, matchedParameters) = MatchOutputParameters(declaration, apiMethod);
                    }

                    if (!matchedParameters)
                    {
                        //since we will keep looking through other potential functions for a match
                        //we should record any error messages as a failure so that we can use it later
                        failure ??= message; //first failure takes priority
                    }
                    else
                    {
                        result = apiMethod;
                        //No point searching the other functions once we have a success.
                        break;
                    }
                }
            }

            if (result is null)
            {
                if (failure is not null)
                {
                    //Otherwise use the first failure that we encountered.
                    throw new ExternalApiCompileException(failure);
                }
                
                throw new ExternalApiCompileException("No external API function with matching arguments.");
            }

            return result;
        }

        private List<ApiMethod> GetMatchingMethods(ExternalApiDetails dll, string target)
        {
            List<ApiMethod> matchingMethods;
            try
            {
                // ApiInspector is created inside the reflection app domain and asked for the
                // candidates for target in the binary at LoadPath.
                var instance = m_apis.ReflectionAppDomain.Instantiate<ApiInspector>();
                matchingMethods = instance.GetFunctionInformation(dll.LoadPath, target);
            }
            catch (ExternalApiCompileException)
            {
                // Compile exceptions are rethrown as they are, so their messages are not wrapped a
                // second time.
                throw;
            }
            catch (Exception e)
            {
                // Any other load or reflection error is wrapped with the load path and kept as the
                // inner exception.
                throw new ExternalApiCompileException($"Unable to load API_BINARY: '{dll.LoadPath}': {e.Message}.", e);
            }

            foreach (var method in matchingMethods)
            {
                // Every candidate is qualified with the alias before any type matching runs.
                method.QualifyEnumTypes(dll.Alias);
            }

            return matchingMethods;
        }

        /// <summary>
        /// Pairs each declaration input, in order, with the next API parameter flagged
        /// IsXJEaseInParameter and skips the other parameters. For example, with parameters [in A,
        /// out B, in C] and inputs [x, y], x pairs with A and sets firstMatchIndex to 1, then y
        /// skips B and pairs with C.
        /// </summary>
        private (string? Message, bool MatchedParameters) MatchInputParameters(FunctionSymbol declaration, ApiMethod apiMethod)
        {
            int declarationInCount = declaration.Inputs.Count;
            int varCount = apiMethod.Parameters.Count;

            // A count mismatch returns no message, so Validate treats it as a silent non-match.
            if (declarationInCount != apiMethod.XJEaseInCount)
            {
                return (null, false);
            }

            if (declarationInCount > 0)
            {
                int firstMatchIndex = 0;
                for (int i = 0; i < declarationInCount; i++)
                {
                    for (int index = firstMatchIndex; index < varCount; index++)
                    {
                        if (apiMethod.Parameters[index].IsXJEaseInParameter)
                        {
                            firstMatchIndex = index + 1;

                            var (message, matchedParameters) = ApiMatchParameters(apiMethod.Parameters[index].Type, declaration.Inputs[i]);
                            if (matchedParameters)
                            {
                                // A type match moves on to the next input; a mismatch returns its
                                // message at once.
                                break;
                            }

                            return (message, matchedParameters);
                        }
                    }
                }
            }

            return (Message: null, MatchedParameters: true);
        }

        /// <summary>
        /// When the method has a return value, that value takes the first declared output. The
        /// count compared with XJEaseOutCount is therefore one less; for example, 3 outputs with a
        /// return value expect 2 out parameters.
        /// </summary>
        private (string? Message, bool MatchedParameters) MatchOutputParameters(FunctionSymbol declaration, ApiMethod apiMethod)
        {
            int varCount = apiMethod.Parameters.Count;
            int declarationOutCount = declaration.Outputs.Count;

            if (apiMethod.HasReturn)
            {
                declarationOutCount--;
            }

            if (declarationOutCount != apiMethod.XJEaseOutCount)
            {
                return (null, false);
            }

            if (declaration.Outputs.Count > 0)
            {
                int declarationIndex = 0;
                int firstVarMatchIndex = 0;

                if (apiMethod.HasReturn)
                {
                    // Outputs[0] is matched against the return type before any out parameter is
                    // considered.
                    var (message, matchedParameters) = ApiMatchParameters(apiMethod.ReturnType, declaration.Outputs[0]);
                    if (!matchedParameters)
                    {
                        return (message, false);
                    }

                    // The out-parameter pairing then starts from the second declared output.
                    declarationIndex = 1;
                }

                // Works the same way as the input walk: each output takes the next parameter
                // flagged IsXJEaseOutParameter, and the first type mismatch returns its message.
                for (int i = declarationIndex; i < declaration.Outputs.Count; i++)
                {
                    for (int index = firstVarMatchIndex; index < varCount; index++)
                    {
                        if (apiMethod.Parameters[index].IsXJEaseOutParameter)
                        {
                            firstVarMatchIndex = index + 1;

                            var (message, matchedParameters) = ApiMatchParameters(apiMethod.Parameters[index].Type, declaration.Outputs[i]);
                            if (matchedParameters)
                            {
                                break;
                            }

                            return (message, false);
                        }
                    }
                }
            }

            return (Message: null, MatchedParameters: true);
        }

        private static (string? Error, bool MatchedParameters) ApiMatchParameters(ApiParameterType apiParameterType, VariableSymbol xjeaseParameter)
        {
            Type dotNetType = apiParameterType.Type;
            // By-ref (ref/out) types and array types both report an element type, so the base is
            // one level in: int[] gives int, and a by-ref int[] gives int[].
            Type dotNetBaseType = dotNetType.GetElementType() == null ? dotNetType : dotNetType.GetElementType()!;

            if (xjeaseParameter.Type == ExpressionType.Array)
            {
                //it's an array, so see if the API type can accept an array
                return ApiMatchList(apiParameterType, xjeaseParameter);
            }
            else if (dotNetType.IsArray || dotNetBaseType.IsArray)
            {
                //it's an API array
                Type dotNetBaseElement = dotNetBaseType.GetElementType() == null ? dotNetBaseType : dotNetBaseType.GetElementType()!;

                //Special case for XJEase integer and byte too
                if (xjeaseParameter.Type == ExpressionType.Integer && dotNetBaseElement == typeof(byte))
                {
                    // An XJEase INT is accepted for a byte array, whether passed directly or by
                    // reference.
                    return (Error: null, MatchedParameters: true);
                }

                // Any other .NET array is rejected for a scalar XJEase variable.
                return ($"{dotNetType} not supported.", false);
            }
            else
            {
                //Single variable
                return CheckStringOrInteger(xjeaseParameter.Type, dotNetType, dotNetBaseType);
            }
        }

        /// <summary>
        /// paramType is used only in the error text; the match itself checks baseType, so a by-ref
        /// string matches an XJEase STRING.
        /// </summary>
        private static (string? Error, bool MatchedParameters) CheckStringOrInteger(ExpressionType expressionType, Type paramType, Type baseType)
        {
            if (expressionType == ExpressionType.String)
            {
                if (baseType == typeof(string))
                {
                    return (Error: null, MatchedParameters: true);
                }
                return ($"Can not convert between XJEase type STRING and external API type {paramType}.", false);
            }
            else if (expressionType == ExpressionType.Integer)
            {
                // IntApiTypes includes bool, so an XJEase INT also matches a bool parameter.
                if (baseType.IsEnum || IntApiTypes.Contains(baseType))
                {
                    return (Error: null, MatchedParameters: true);
                }
                return ($"Can not convert between XJEase type INT and external API type {paramType}.", false);
            }
            else
            {
                return ("INT, STRING, INT[] and STRING[] are the only supported EXTERN DOTNET parameter types.", false);
            }
        }

        /// <summary>
        /// Matches an XJEase array either to a one-level .NET array or to a generic collection
        /// whose nesting depth equals the XJEase depth.
        /// </summary>
        private static (string? Error, bool MatchedParameters) ApiMatchList(ApiParameterType apiParameterType, VariableSymbol xjeaseParameter)
        {
            Type dotNetType = apiParameterType.Type;
            Type dotNetBaseType = dotNetType.GetElementType() == null ? dotNetType : dotNetType.GetElementType()!;

            if (dotNetType.IsArray || dotNetBaseType.IsArray)
            {
                //one dimensional array
                if (xjeaseParameter.Depth > 1)
                {
                    return ("Array depth greater than 1 not supported with external APIs.", false);
                }

                // A base that is still an array comes either from a by-ref array, which is
                // accepted and stripped to its element type, or from a jagged array such as
                // int[][], which is rejected.
                if (dotNetBaseType.IsArray)
                {
                    if (!dotNetType.IsByRef)
                    {
                        return ("External API parameter array depth greater than 1 not supported.", false);
                    }
                    //if it is a multidimensional array, move on to the element type
                    dotNetBaseType = dotNetBaseType.GetElementType()!;
                }

                // The XJEase element type, not the array itself, is checked against the .NET
                // element type.
                return CheckStringOrInteger(xjeaseParameter.ArrayType, apiParameterType.Type, dotNetBaseType);
            }
            else
            {
                // For a type that is not an array, CalculateDepth counts nested single-argument
                // collections; List<int> gives depth 1 with base int.
                var (apiListDepth, apiListBaseType, apiErr) = CalculateDepth(0, dotNetBaseType);

                if (apiErr != null)
                {
                    return (apiErr, false);
                }

                if (apiListDepth != xjeaseParameter.Depth)
                {
                    return ("Array depth does not match external API parameter list depth.", false);
                }

                // Depths that pass the equality check are still limited to 1.
                if (apiListDepth > 1)
                {
                    return ("External API parameter list depth of greater than 1 not supported.", false);
                }

                return CheckStringOrInteger(xjeaseParameter.ArrayType, apiParameterType.Type, apiListBaseType);
            }
        }

        private static readonly List<Type> IntApiTypes = new()
        {
            typeof(bool),
            typeof(byte),
            typeof(UInt16),
            typeof(UInt32),
            typeof(UInt64),
            typeof(SByte),
            typeof(Int16),
            typeof(Int32),
            typeof(Int64),
        };

        /// <summary>
        /// Strips one array or by-ref level, then reports whether the type is a non-generic
        /// collection; string is excluded even though it implements IEnumerable.
        /// </summary>
        private static bool IsList(Type type) 
        {
            var listType = type.GetElementType() == null ? type : type.GetElementType()!;
            if (type == typeof(string))
            {
                return false;
            }
            else if (typeof(System.Collections.IEnumerable).IsAssignableFrom(listType))
            {
                return true;
            }
            else if (typeof(System.Collections.ICollection).IsAssignableFrom(listType))
            {
                return true;
            }
            else if (typeof(System.Collections.IList).IsAssignableFrom(listType))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Recurses through single generic arguments while the type is a collection. For
        /// List&lt;List&lt;int&gt;&gt;, depth 0 recurses into List&lt;int&gt; at depth 1, then into
        /// int at depth 2, and int is not a collection, so the result is (2, int). Dictionary&lt;K,
        /// V&gt; fails on its two arguments, and a collection with no generic argument fails as
        /// well.
        /// </summary>
        private static (int Depth, Type? FinalType, string? Error) CalculateDepth(int currentDepth, Type currentType)
        {
            // check generic types
            Type[] g = currentType.GenericTypeArguments;
            if ( (g.Count() > 1) )
            {
                return (Depth: 0, FinalType: null, Error: "Only single type lists are supported.");
            }

            bool isList = IsList(currentType);
            // Only the outermost type must be a collection; a non-collection found deeper ends the
            // recursion.
            if (currentDepth == 0 && !isList)
            {
                return (Depth: 0, FinalType: null, Error: "Expected a parameter that implements IEumerable, IList or ICollection.");
            }
            else if (isList)
            {
                if (g.Length == 0)
                {
                    return (Depth: 0, FinalType: null, Error: "Only single type lists are supported.");
                }
                return CalculateDepth(currentDepth + 1, g.First());
            }
            else
            {
                return (Depth: currentDepth, FinalType: currentType, Error: null);
            }
        }
    }
}
