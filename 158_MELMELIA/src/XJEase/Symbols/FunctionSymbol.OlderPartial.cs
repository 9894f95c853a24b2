/*
 * Extends FunctionSymbol with the checks and bookkeeping the compiler needs for a function.
 * Boolean facts are kept as bits in the m_props field shared with the rest of the symbol and
 * written through SetFlag. Classification properties use visibility and parameter shapes to decide
 * whether the function can be a test, post-test or IsTrstFunction function. ApplyXJEaseDocSettings
 * turns documentation tags into settings and warnings, while MatchArgumentTypes and CheckArray
 * check a call or declaration against the parameters. Resolved must run before AddOverload, which
 * adds overload methods to the class that Resolved recorded.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.XJEase.Compilation.Parser;

namespace MELMELIA.XJEase.Symbols
{
    public partial class FunctionSymbol : Symbol
    {
        /// <summary>
        /// Sets only name, location and visibility; Inputs, Outputs and the flag bits are not
        /// assigned by this constructor.
        /// </summary>
        internal FunctionSymbol ( string name, in FileLocation location, Visibility scope ) : base ( name, location )
        {
            Visibility = scope;
        }

        /* A compatible implementation of this symbol has been declared */
        public bool IsDeclaration
        {
            // The setter is private, so only code inside the class can mark a symbol as a
            // declaration.
            get { return ( m_props & SymbolProperty.IsDeclaration ) != 0; }
            private set
            {
                m_props = m_props.SetFlag ( SymbolProperty.IsDeclaration, value );
            }
        }

        /* A wrapper using the runtime to communicate between other .NET code */
        internal bool IsWrapper
        {
            get { return ( m_props & SymbolProperty.IsWrapper ) != 0; }
            set
            {
                m_props = m_props.SetFlag ( SymbolProperty.IsWrapper, value );
            }
        }

        /* An external function implemented by an external API */
        internal bool IsExternalApi
        {
            get { return ( m_props & SymbolProperty.IsExternalApi ) != 0; }
            set
            {
                // Setting true also turns on IsWrapper, so an external API function is always a
                // wrapper; setting false clears only IsExternalApi and leaves IsWrapper as it was.
                if ( value )
                    IsWrapper = true;

                m_props = m_props.SetFlag ( SymbolProperty.IsExternalApi, value );
            }
        }

        public bool HasExplicitVisibility
        {
            get { return ( m_props & SymbolProperty.HasExplicitVisibility ) != 0; }
            internal set
            {
                m_props = m_props.SetFlag ( SymbolProperty.HasExplicitVisibility, value );
            }
        }

        public bool PotentialTestFunction
        {
            get
            {
                // The reason text is discarded here; ApplyXJEaseDocSettings is where it gets
                // reported as a warning.
                return IsPotentialTestFunction ( out var _ );
            }
        }

        /* TRST are GLOBAL functions with no parameters */
        public bool IsTrstFunction
        {
            get
            {
                // E.g. a GLOBAL function with no inputs and no outputs qualifies; an INTERNAL one,
                // or one with any parameter, does not.
                return Visibility == Visibility.Global && Inputs.Count == 0 && Outputs.Count == 0;
            }
        }

        /* Post tests are GLOBAL functions with two INT inputs and no outputs */
        public bool IsPostTestFunction
        {
            get
            {
                // Checks stop at the first failure: GLOBAL, then exactly two inputs and no
                // outputs, then both inputs INT; f(INT a, INT b)() passes, f(INT a, STRING b)()
                // fails on the last check.
                if ( Visibility != Visibility.Global )
                    return false;
                if ( Inputs.Count != 2 || Outputs.Count != 0 )
                    return false;
                if ( Inputs[0].Type != ExpressionType.Integer || Inputs[1].Type != ExpressionType.Integer )
                    return false;
                return true;
            }
        }

        public override string ToString ()
        {
            return ToString ( true );
        }

        public string ToString(bool includeScope)
        {
            // Builds the visibility and a space (with includeScope), then the name, the inputs in
            // parentheses and the outputs in parentheses, each parameter rendered by its own
            // ToString and joined with ", "; the [DECL] and [DGLOBAL] markers are added only with
            // includeScope.
            var builder = new StringBuilder ( );

            if ( includeScope )
                builder.Append ( Visibility + " " );

            builder.Append ( Name ).Append ( "(" );
            builder.Append ( Inputs.StringJoin ( ", " ) );
            builder.Append ( ")(" );
            builder.Append ( Outputs.StringJoin ( ", " ) );
            builder.Append ( ")" );
            if ( includeScope )
            {
                if ( IsDeclaration )
                    builder.Append ( " [DECL]" );
                if ( IsDevicePublic )
                    builder.Append ( " [DGLOBAL]" );
            }

            return builder.ToString();
        }

        /* Applies the settings given by the documentation tags to this
         * function and its parameters */
        internal IEnumerable<Warning> ApplyXJEaseDocSettings ( XJEaseDoc doc )
        {
            var warnings = new List<Warning> ( );

            // Casting to object makes this a reference comparison with the shared Null instance,
            // bypassing any overloaded == operator; a Null doc returns an empty list and changes
            // nothing.
            if ( ( object ) doc == XJEaseDoc.Null )
                return warnings;

            if ( doc.TestFunctionTag != null )
            {
                // An ineligible function only gets a warning carrying the reason; its
                // IsTaggedTestFunction, IsDefault and group name stay as they were.
                if ( !IsPotentialTestFunction ( out var reason ) )
                    warnings.Add ( new Warning ( WarningId.InvalidDocTag, Location, "Invalid @testfunction tag: " + reason ) );
                else
                {
                    IsTaggedTestFunction = true;
                    // The tag's own default setting replaces whatever IsDefault held before.
                    IsDefault = doc.TestFunctionTag.IsDefault;

                    if ( doc.TestFunctionTag.HasGroupName )
                    {
                        // A group-name tag that is blank or whitespace produces a warning and
                        // leaves TaggedGroupName unchanged.
                        if ( String.IsNullOrWhiteSpace ( doc.TestFunctionTag.GroupName ) )
                            warnings.Add ( new Warning ( WarningId.InvalidDocTag, Location, "Found @groupname tag but no group name is supplied for function " + Name ) );
                        else
                            TaggedGroupName = doc.TestFunctionTag.GroupName;
                    }
                }
            }

            if ( doc.DescriptionTag != null )
                TaggedDescription = doc.DescriptionTag.Description;

            if ( doc.DevicesTag != null )
                TaggedDevices = doc.DevicesTag.Devices;

            // One warning per repeated name, however often it repeats; each duplicate tag is still
            // processed by the loop below.
            doc.ParamTags.GroupBy ( t => t.Name ).Where ( g => g.Count ( ) > 1 ).ForEach ( g => warnings.Add ( new Warning ( WarningId.InvalidDocTag, Location, "Duplicate @param tags for parameter " + g.Key ) ) );

            foreach ( var param in doc.ParamTags )
            {
                // A tag without a name is reported and then skips the lookup entirely.
                if ( param.Name == null )
                    warnings.Add ( new Warning ( WarningId.InvalidDocTag, Location, "Found @param tag with no parameter named on function " + Name ) );
                else
                {
                    // Inputs are searched before outputs, so when an input and an output share a
                    // name the tag applies to the input.
                    var input = Inputs.FirstOrDefault ( x => x.Name == param.Name );
                    var output = Outputs.FirstOrDefault ( x => x.Name == param.Name );

                    if ( input == null && output == null )
                    {
                        string msg = "Found @param tag with parameter named " + param.Name + ", but " + param.Name + " could not be found in the parameters of function " + Name;
                        warnings.Add ( new Warning ( WarningId.InvalidDocTag, Location, msg ) );
                    }
                    else
                    {
                        var symbol = input ?? output;

                        if ( param.IsFilename )
                        {
                            // The type check comes first because the IsFilename setter throws
                            // InvalidOperationException for a non-STRING variable.
                            if ( symbol.Type == ExpressionType.String )
                                symbol.IsFilename = true;

                            else
                                warnings.Add ( new Warning ( WarningId.InvalidDocTag, Location, "Parameter " + param.Name + " of function " + Name + " is not of type STRING, which is required for the @filename tag to be applied" ) );
                        }
                    }
                }
            }

            return warnings;
        }

        /* Ensure the types and widths of the arguments to this function
         * match those expected by this symbol. */
        internal IEnumerable<MELMELIA.Errors.Error> MatchArgumentTypes ( FileLocation location, IList<FunctionParameterType> inputs, IList<FunctionParameterType> outputs, ErrorCategory errorCategory, bool isDeclaration = false)
        {
            // errors starts null and is passed by ref to ErrorList.Add; if it is still null at the
            // end, an empty sequence is returned.
            List<Error> errors = null;

            // Count mismatches return at once, because the per-index loops below would otherwise
            // read past the end of the shorter list.
            if ( inputs.Count != Inputs.Count )
            {
                ErrorList.Add ( ref errors, MakeError( errorCategory, location, "Incorrect number of input parameters to '{0}' (defined at {1:I}).", Name, Location ) );
                return errors;
            }

            if ( outputs.Count != Outputs.Count )
            {
                ErrorList.Add ( ref errors, MakeError( errorCategory, location, "Incorrect number of output parameters to '{0}' (defined at {1:I}).", Name, Location ) );
                return errors;
            }

            // Each parameter yields at most one error, chosen in order: type mismatch; then, only
            // when matching a declaration, width mismatch; otherwise, for arrays, the CheckArray
            // test. E.g. an INT argument for a STRING parameter reports only the type error.
            for ( int i = 0; i < Inputs.Count; ++i )
            {
                if ( inputs[i].Type != Inputs[i].Type )
                    ErrorList.Add ( ref errors, MakeError( errorCategory, location, "Function '{0}' (defined at {1:I}): argument for parameter '{2}' is of type {3} rather than {4}.", Name, Location, Inputs[i].Name, inputs[i].Type.GetOutputFormat(), Inputs[i].Type.GetOutputFormat() ) );
                else if ( isDeclaration && inputs[i].Width != Inputs[i].Width )
                    ErrorList.Add ( ref errors, MakeError( errorCategory, location, "Function '{0}' (defined at {1:I}): argument for parameter '{2}' has a different width specified.", Name, Location, Inputs[i].Name ) );
                else if (inputs[i].Type == ExpressionType.Array)
                    CheckArray(ref errors, errorCategory, location, inputs[i], Inputs[i]);
            }

            for ( int i = 0; i < Outputs.Count; ++i )
            {
                if ( outputs[i].Type != Outputs[i].Type )
                    ErrorList.Add ( ref errors, MakeError( errorCategory, location, "Function '{0}' (defined at {1:I}): argument for parameter '{2}' is of type {3} rather than {4}.", Name, Location, Outputs[i].Name, outputs[i].Type.GetOutputFormat(), Outputs[i].Type.GetOutputFormat() ) );
                else if ( isDeclaration && outputs[i].Width != Outputs[i].Width )
                    ErrorList.Add( ref errors, MakeError( errorCategory, location, "Function '{0}' (defined at {1:I}): argument for parameter '{2}' has a different width specified.", Name, Location, Outputs[i].Name ) );
                else if (outputs[i].Type == ExpressionType.Array)
                    CheckArray(ref errors, errorCategory, location, outputs[i], Outputs[i]);
            }

            return errors ?? Enumerable.Empty<Error>();
        }

        void CheckArray ( ref List<Error> errors, ErrorCategory errorCategory, FileLocation location, FunctionParameterType param, VariableSymbol symbol )
        {
            // Disallow calls to other functions with incompatible arrays (the
            // same type of array with the same depth).
            // Also if depth is unknown (0) for an array where its array
            // type is not, allow any depth, detecting at runtime.
            // Also if the array type is unknown (Unknown) then allow any
            // array type (but at the same depth) and detect at runtime.
            // Also check that the array initialisations are potentially compatible
            // e.g. a 2D array that is all initialised with single numbers is
            // not compatible.
            try
            {
                // If this constructor throws ArrayExpressionException, the catch below reports the
                // initialisation as not matching.
                var targetParam = new ArrayExpression ( symbol.ArrayType, symbol.Depth, param.ArrayInitialisation );

                ExpressionType argType;
                uint argDepth;
                // A depth of 0 is treated as unknown, so type and depth come from the expression
                // built from the initialisation; otherwise the argument's declared array type and
                // depth are used.
                if ( param.Depth == 0 )
                {
                    argType = targetParam.Type;
                    argDepth = targetParam.Depth;
                }
                else
                {
                    argType = param.ArrayType;
                    argDepth = param.Depth;
                }

                // With a parameter of INT depth 2: Unknown depth 1 passes, Unknown depth 3 fails,
                // INT depth 1 fails because a known type needs the same depth, and a known type at
                // depth 2 must then equal INT in the next check.
                if ( argType == ExpressionType.Unknown && argDepth > symbol.Depth
                  || argType != ExpressionType.Unknown && argDepth != symbol.Depth )
                    ErrorList.Add ( ref errors, MakeError ( errorCategory, location, "Function '{0}' (defined at {1:I}): argument for parameter '{2}' has an invalid array depth.", Name, Location, symbol.Name ) );

                else if ( argType != ExpressionType.Unknown && argType != symbol.ArrayType )
                    ErrorList.Add ( ref errors, MakeError ( errorCategory, location, "Function '{0}' (defined at {1:I}): argument for parameter '{2}' is of array type {3} rather than {4}.", Name, Location, symbol.Name, param.ArrayType.GetOutputFormat ( ), symbol.ArrayType.GetOutputFormat ( ) ) );
            }
            catch ( ArrayExpressionException )
            {
                ErrorList.Add ( ref errors, MakeError ( errorCategory, location, "Function '{0}' (defined at {1:I}): initialisation for parameter '{2}' does not match function argument.", Name, Location, symbol.Name ) );
            }
        }

        Error MakeError ( ErrorCategory errorCategory, FileLocation location, string format, params object[] args )
        {
            return new Error ( errorCategory, location, format, args );
        }

        internal void Resolved ( CodeTypeDeclaration @class, CodeMemberMethod method )
        {
            // Debug.Assert runs only in debug builds, so release builds store whatever is passed.
            Debug.Assert ( method != null );
            Debug.Assert ( @class != null );
            CodeClass = @class;
            CodeMethod = method;
        }

        /// <summary>
        /// CodeClass must already be set by Resolved. A repeated key replaces the stored method,
        /// and the method joins the class members only if it is not already there.
        /// </summary>
        internal void AddOverload ( uint key, CodeMemberMethod method )
        {
            if ( m_overloads == null )
                m_overloads = new Dictionary<uint, CodeMemberMethod> ( );

            m_overloads [ key ] = method;

            if ( !CodeClass.Members.Contains ( method ) )
                CodeClass.Members.Add ( method );
        }

        internal CodeMemberMethod GetOverload ( uint key )
        {
            CodeMemberMethod method = null;

            // Returns null when no overload was ever added or the key is absent.
            m_overloads?.TryGetValue ( key, out method );

            return method;
        }

        /* Test functions are globally accessible with INT or STRING inputs and a single INT output */
        bool IsPotentialTestFunction(out string reasonWhyNot)
        {
            if (Visibility != Visibility.Global && (Visibility != Visibility.Internal || !IsDevicePublic))
            {
                reasonWhyNot = "Test function " + Name + " must be globally accessible";
                return false;
            }

            if (Inputs.Count != 0 && !HasExplicitVisibility)
            {
                reasonWhyNot = "Test function with input parameters, " + Name + ", must be explicitly decalared to be GLOBAL";
                return false;
            }

            if (Inputs.Any(x => x.Type != ExpressionType.Integer && x.Type != ExpressionType.String))
            {
                reasonWhyNot = "Input parameters for test function " + Name + " must be either an INT or STRING";
                return false;
            }

            if (Outputs.Count != 1 || Outputs[0].Type != ExpressionType.Integer)
            {
                reasonWhyNot = "Test function " + Name + " must have a single INT output";
                return false;
            }
            reasonWhyNot = "";
            return true;
        }

        /// <summary>
        /// Zero-capacity list shared as an empty parameter list.
        /// </summary>
        public static readonly List<VariableSymbol> EmptyArgs = new List<VariableSymbol> ( 0 );
    }
}
