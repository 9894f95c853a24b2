using MELMELIA.Errors;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Symbols;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using MELMELIA.Common;
using System;

namespace MELMELIA.XJEase.Compilation
{
    internal static class FunctionCallTypeExtensions
    {
        /// <summary>
        /// Return true if the function call should be an expression.
        /// This necessitates a return value.
        /// </summary>
        public static bool IsExpression( this FunctionCallType type )
        {
            return type == FunctionCallType.InExpression || type == FunctionCallType.BareInExpression;
        }
    }

    /// <summary>
    /// This visitor class resolves function calls and definitions found in the symbol table to C# code.
    /// </summary>
    internal class FunctionCallResolver
    {
        private readonly CircuitFileState m_circuit;
        private readonly CircuitCodeGenerator m_codeGen;

        public FunctionCallResolver( CircuitFileState circuit )
        {
            m_circuit = circuit;
            m_codeGen = circuit.CodeGenerator;
        }

        public IObservable<Error> Errors { get { return m_errors; } }

        private readonly Subject<Error> m_errors = new Subject<Error>();

        /// <summary>
        /// Resolve all function calls found in the symbol table that have not yet been resolved.
        /// </summary>
        public void Resolve()
        {
            foreach( Scope scope in m_circuit.Symbols.Scopes )
            {
                // Resolve all the call sites in this scope
                IEnumerable<FunctionCallSite> callSites = scope.FunctionCalls.Where( c => c.ResolvedState != FunctionCallSite.State.Resolved );
                foreach( FunctionCallSite call in callSites )
                {
                    ResolveCallSite( call, scope );
                }

                // Tick off any function definitions set to resolve externally
                IEnumerable<FunctionSymbol> functions = scope.Functions.Where( f => f.IsDeclaration );
                foreach( FunctionSymbol definition in functions )
                {
                    OnUnresolvedFunction( definition.Location, $"Unresolved function: {definition.Name}." );
                }
            }
        }

        /// <summary>
        /// Resolve a function call with the corresponding function definition.
        /// </summary>
        /// <param name="call">The function call to resolve/</param>
        /// <param name="scope">The scope to search for the function definition.</param>
        /// <returns>The function that the call was resolved against.</returns>
        public FunctionSymbol ResolveCallSite( FunctionCallSite call, Scope scope )
        {
            if( call.Device == null )
            {
                return ResolveCallSiteWithoutDevice( call, scope );
            }
            else
            {
                return ResolveCallSiteWithDevice( call );
            }
        }

        #region Static Resolve Methods

        /// <summary>
        /// Resolve a standard function call for an in scope function.
        /// </summary>
        FunctionSymbol ResolveCallSiteWithoutDevice( FunctionCallSite call, Scope scope )
        {
            // Overloads are narrowed by SelectFunctionOverload, and the argument types of the
            // chosen one are checked afterwards.
            var targetName = call.Invocation.Method.MethodName;

            // Find all possible targets in scope
            IEnumerable<FunctionSymbol> targetCandidates = scope.FindFunction( targetName );
            if( !targetCandidates.Any() )
            {
                // No target found
                OnUnresolvedFunction( call, targetName );
                return null;
            }

            var targets = targetCandidates.ToList();
            var matchedTarget = SelectFunctionOverload( targets, call );

            // Generate the method call expression
            var methodCall = m_codeGen.CreateFunctionCall( matchedTarget, call, scope.Type != ScopeType.Device );

            var argMatchErrors = matchedTarget.MatchArgumentTypes( call.Location.StripModuleLineNumber(),
                                                                   call.Inputs, call.Outputs, ErrorCategory.Resolver );
            if( argMatchErrors.Any() )
            {
                m_errors.OnNext( argMatchErrors );
                // we mark these resolved so that we only report the error once but don't write calls to non-existent functions
                call.MarkResolved( matchedTarget, true );
            }
            else
            {
                // Mark this call site as resolved.
                MarkFunctionCallSiteResolved( call, matchedTarget, methodCall );
            }
            return matchedTarget;
        }

        /// <summary>
        /// Assumes the call has at least as many arguments as target inputs and no more outputs
        /// than the target; otherwise indexing throws.
        /// </summary>
        private static void HandleCovertingMethodArgs( FunctionCallSite call, FunctionSymbol target )
        {
            var callArgs = call.Invocation.Parameters;

            // Convert any input variables to the correct types
            int i;
            // Arguments are laid out inputs first, then outputs, in declaration order.
            for( i = 0; i < target.Inputs.Count; i++ )
            {
                callArgs[i] = ConvertExpression( callArgs[i], target.Inputs[i], input: true );
            }

            // Similarly convert any output variables
            int j = target.Inputs.Count;
            int k = 0;
            while( j < callArgs.Count )
            {
                callArgs[j] = ConvertExpression( callArgs[j], target.Outputs[k], input: false );

                j++;
                k++;
            }
        }

        /// <summary>
        /// Resolve a function call for a function in a different device file, or a device public function.
        /// </summary>
        private FunctionSymbol ResolveCallSiteWithDevice( FunctionCallSite call )
        {
            var targetName = call.Invocation.Method.MethodName;
            // May be null when the device is not a test device; in that case only variant devices
            // are searched.
            DeviceCompileState deviceState = m_circuit.TestDevices.GetDevice( call.Device );

            // Try to match the device reference with the best Device File
            // First try the exact DeviceFile that is exactly matched
            DeviceFileState exactMatchDeviceFileState = null;

            var functionsFoundWithIncorrectArgs = new List<(FunctionSymbol, IEnumerable<Error>)>();

            if( deviceState != null )
            {
                exactMatchDeviceFileState = m_circuit.DeviceFiles[deviceState.Device.DeviceFile];

                if( TryResolveFunction( exactMatchDeviceFileState, out FunctionSymbol target, out CodeMethodReferenceExpression methodCall ) )
                {
                    MarkFunctionCallSiteResolved( call, target, methodCall );
                    return target;
                }
            }

            // Search for a FileState and Matching device public function
            var variantDeviceFiles = m_circuit.VariantDevices[call.Device]
                                                     .Select( d => m_circuit.DeviceFiles[d.Device.DeviceFile] )
                                                     .Distinct()
                                                     .ToList();
            // NOTE!: ^ Need to do the .ToList() here otherwise VariantDevices gets modified during foreach loop below

            foreach( var deviceFileState in variantDeviceFiles )
            {
                if( TryResolveFunction( deviceFileState, out FunctionSymbol target, out CodeMethodReferenceExpression methodCall ) )
                {
                    // A match found only in a variant device file is redirected to a runtime
                    // exception instead of a direct call, and no call is generated.
                    HandleCovertingMethodArgs( call, target );
                    m_codeGen.RedirectCallStatementToRuntimeException( target, call );

                    call.MarkResolved( target, generateCall: false );

                    return target;
                }
            }

            // Either no functions were found:
            if( functionsFoundWithIncorrectArgs.Count == 0 )
            {
                // The exact-match file is added only to the hint list, so the hint names a file
                // only when exactly one candidate file exists.
                if( exactMatchDeviceFileState != null && !variantDeviceFiles.Contains( exactMatchDeviceFileState ) )
                {
                    variantDeviceFiles.Add( exactMatchDeviceFileState );
                }

                var deviceFilenameHint = (variantDeviceFiles.Count == 1) ? variantDeviceFiles.First() : null;
                OnUnresolvedFunction( call, targetName, deviceFilenameHint?.DeviceFile );
            }
            // Or no functions were found with the correct types:
            else if( functionsFoundWithIncorrectArgs.Count == 1 )
            {
                var (target, argsErrors) = functionsFoundWithIncorrectArgs[0];

                m_errors.OnNext( argsErrors );
                // we mark these resolved so we only report it once and don't write calls to non-existent functions
                call.MarkResolved( target, true );

                return target;
            }
            else
            {
                FormattableString message = $"Function '{targetName}' none of the found definitions have the correct input and output arguments.";

                OnUnresolvedFunction( call.Location, message );
            }

            return null;

            // Attempt to find a function inside the given Device file scope.
            // Works out if we need to check input / output types later.
            // Returns true if a compatible function was found.
            bool TryResolveFunction( DeviceFileState deviceFileState, out FunctionSymbol target, out CodeMethodReferenceExpression methodCall )
            {
                target = null;
                methodCall = null;

                if( deviceFileState == null )
                {
                    return false;
                }
                Scope scope = m_circuit.Symbols.FindDeviceFileScope( deviceFileState.DeviceFile );
                if( scope == null )
                {
                    return false;
                }

                // Only the first internal-visible function with this name is considered, and only
                // if it is device public.
                target = scope.GetFunction( targetName, Visibility.Internal ).FirstOrDefault();
                if( target != null && target.IsDevicePublic )
                {
                    methodCall = m_codeGen.CreateDeviceFunctionCall( target, call );
                    var argsMatch = target.MatchArgumentTypes( call.Location.StripModuleLineNumber(),
                                                               call.Inputs, call.Outputs, ErrorCategory.Resolver );
                    if( argsMatch.Any() )
                    {
                        // if this argument matching fails, keep the first of all similarly named functions we find
                        // throw these errors into the mix to output later if we don't find a near perfect match
                        functionsFoundWithIncorrectArgs.Add( (target, argsMatch) );
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private static void MarkFunctionCallSiteResolved( FunctionCallSite call, FunctionSymbol target, CodeMethodReferenceExpression methodCall )
        {
            // The method reference must be replaced before arguments are converted and the call
            // marked resolved.
            call.Invocation.Method = methodCall;
            HandleCovertingMethodArgs( call, target );
            call.MarkResolved( target, false );
        }
        #endregion

        #region Misc Static Methods

        private static FunctionSymbol SelectFunctionOverload( List<FunctionSymbol> targets, FunctionCallSite call )
        {
            return targets.SelectFunctionOverload( call.Inputs, call.Outputs );
        }

        private static CodeExpression ConvertExpression( CodeExpression expr, VariableSymbol symbol, bool input )
        {
            // Cast to explicit type for input parameters
            if( input )
            {
                var type = expr.GetXJEaseType();
                // Pin and bus expressions are cast to their code type only when passed as inputs.
                if( type == ExpressionType.Pin || type == ExpressionType.Bus )
                {
                    // pins and busses must be cast explicitly
                    return new CodeCastExpression( expr.GetCodeType().Name, expr );
                }
            }

            // Create an anonymous object for any array parameter.
            if( expr.GetXJEaseType() == ExpressionType.Array )
            {
                try
                {
                    // An array literal is wrapped as an initialiser; a non-literal array is
                    // wrapped only as input, and output arrays pass through unchanged.
                    if( expr.GetArrayInitialisation() != null )
                    {
                        var arrExpr = new ArrayExpression( symbol.ArrayType, symbol.Depth, expr.GetArrayInitialisation() );
                        return arrExpr.WrapInitialiser();
                    }
                    else if( input ) // Disallow returning arrays to device layer (ReturnableArray is allowed)
                    {
                        // Create an array object to wrap raw CLR array
                        var arrExpr = new ArrayExpression( symbol.ArrayType, symbol.Depth, expr.GetArrayInitialisation() );
                        return new CodeObjectCreateExpression( arrExpr.WrapDeclaration(), expr );
                    }
                }
                catch( ArrayExpressionException e )
                {
                    throw new InternalCompilerException( "ConvertExpression with invalid array:" + e.Message );
                }
            }

            return expr;
        }
        #endregion

        private void OnUnresolvedFunction( FunctionCallSite call, string targetName, DeviceFile df = null )
        {
            FormattableString fullMessage = $"Unresolved function: {targetName}";

            if (df != null)
            {
                // Prefixes the device file name, giving for example "dev.xjd: Unresolved function:
                // f".
                fullMessage = FormattableMessage.Construct($"{df.FileName}: ", fullMessage);
            }

            OnUnresolvedFunction( call.Location, fullMessage );
        }

        private void OnUnresolvedFunction( FileLocation location, FormattableString errorMessage )
        {
            var err = new Error( ErrorCategory.Resolver, location, errorMessage );
            m_errors.OnNext( err );
        }
    }
}
