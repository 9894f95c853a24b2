using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Common.XJInteger;
using MELMELIA.IO;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Diagnostics;
using MELMELIA.XJEase.Properties;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    ///     Base class for code generators. Provides helper methods and common state.
    /// </summary>
    internal abstract class CodeGenerator : ICodeGenerator
    {
        /// <summary>
        /// CircuitFullName joins the two constants as "Generated.Circuit"; CircuitClassName is also
        /// the member name that GetDeviceCircuitReference reads from this.
        /// </summary>
        public const string GeneratedNamespace = "Generated";
        public const string CircuitClassName = "Circuit";
        public const string CircuitFullName = GeneratedNamespace + "." + CircuitClassName;

        public const string LiteralClassName = "Literal";

        /// <summary>
        /// Shared with other generators: it receives the generated class and holds the literal
        /// values, literal resources and project path cache used below.
        /// </summary>
        protected readonly CompileUnit m_compileUnit;
        protected readonly SymbolTable m_symbolTable;

        public abstract CodeMethodInvokeExpression InvokeCircuitMethod(string methodName, params CodeExpression[] args);

        public abstract CodeMethodInvokeExpression InvokeCircuitMethod(CodeMethodInvokeExpression invoke);

        private CodeTypeDeclaration m_class;

        public CodeTypeDeclaration Class
        {
            get => m_class;
            // Unregisters any previous class before storing the new one, so the compile unit never
            // holds both; assigning null only unregisters. A new class gets the main-file
            // attribute before it is added, so every registered class carries MainFilename.
            protected set
            {
                if (m_class != null)
                    m_compileUnit.RemoveClass(m_class);
                m_class = value;
                if (m_class != null)
                {
                    AddMainFilenameAttribute( m_class );
                    m_compileUnit.AddClass(m_class);
                }
            }
        }

        public int IncludeFileUsageIdentifier { get; set; }

        /// <summary>
        /// Embedded in the names of local variables and local functions (for example "iv3_x" or
        /// "lf3_f"), so it must be set before local symbols are created; identical local names in
        /// different include files then get different code names.
        /// </summary>
        public int CurrentIncludeFileIndex { get; set; }

        public string MainFilename { get; }

        /// <summary>
        /// Counter behind GetTemporaryVariableName; it only grows, so names are unique within one
        /// generator instance, not across instances.
        /// </summary>
        private int m_tempCounter;

        protected CodeGenerator(SymbolTable symbolTable, CompileUnit compileUnit, string mainFilename)
        {
            m_symbolTable = symbolTable;
            m_compileUnit = compileUnit;
            MainFilename = mainFilename;
        }

        public string GetTemporaryVariableName(string extraName = "")
        {
            // Post-increment: the first call yields "temp0", and a second call with extraName
            // "output" yields "temp1output".
            return "temp" + (m_tempCounter++) + extraName;
        }

        /// <summary>
        /// Name and element type of the variable that set statements write into; the expression
        /// below has a null target object, so it refers to the bare name.
        /// </summary>
        public static string GetSetStatementVariableName => "setStatementReturn";

        public static CodeExpression GetSetStatementVariableExpression
            => new CodeFieldReferenceExpression(null, GetSetStatementVariableName);

        public static string GetSetStatementType => $"List<{nameof( IntValue )}>";

        /// <summary>
        /// Shared static instances, reused in every expression tree this class builds.
        /// </summary>
        public static CodeThisReferenceExpression ThisExpression { get; } = new CodeThisReferenceExpression();
        public static CodeBaseReferenceExpression BaseExpression { get; } = new CodeBaseReferenceExpression();
        public static CodeExpression ConstResourcesReference { get; } = new CodeFieldReferenceExpression(
            new CodeTypeReferenceExpression( nameof( CircuitBase ) ), "ConstResources" );

        public static CodeExpression InputWriteValueReference { get; } = new CodeFieldReferenceExpression(
            new CodeTypeReferenceExpression( typeof( InputWriteValue ) ), "Instance" ).OfXJEaseType( ExpressionType.Input );

        /// <summary>
        /// Example: "my-var" becomes "_my_var", since the hyphen is escaped and the underscore
        /// prefix is added.
        /// </summary>
        public static string MakeCodeName(string identifier)
        {
            // Prefix an underscore to make sure the name doesn't overlap with generated code or C# keywords
            return "_" + EscapeIdentifierChars(identifier);
        }

        /// <summary>
        /// Trace: a bus named "z" gives "b_z" whatever its visibility or constness; a global
        /// non-constant "y" gives "gv_y"; a local constant "x" with CurrentIncludeFileIndex 2 gives
        /// "ic2_x". Internal and local symbols share prefix "i", and only locals carry the index.
        /// </summary>
        public string MakeVariableCodeName(VariableSymbol symbol)
        {
            string prefix1, prefix2;
            if (symbol.Type == ExpressionType.Bus)
            {
                prefix1 = "";
                prefix2 = "b";
            }
            else
            {
                prefix2 = symbol.IsConstant ? "c" : "v";
                if (symbol.Visibility == Visibility.Local)
                    prefix2 += CurrentIncludeFileIndex;

                prefix1 = symbol.Visibility switch
                {
                    Visibility.Global => "g",
                    Visibility.Internal => "i",
                    _ => "i"
                };
            }

            return prefix1 + prefix2 + "_" + EscapeIdentifierChars(symbol.Name);
        }

        /// <summary>
        /// Tries baseName first, then baseName0, baseName1 and so on. If "foo" and "foo0" exist,
        /// the result is "foo1". It keeps looping until the predicate returns false.
        /// </summary>
        public static string GetUniqueName(string baseName, Predicate<string> nameExists)
        {
            var result = baseName;
            var count = 0;
            while (nameExists(result))
                result = $"{baseName}{count++}";
            return result;
        }

        /// <summary>
        /// Builds a variable reference named "unknown" that is tagged with the requested XJEase
        /// type.
        /// </summary>
        public static CodeExpression DummyLeft(ExpressionType type) =>
            new CodeVariableReferenceExpression("unknown").OfXJEaseType(type);

        /// <summary>
        /// Chooses a default value by type: a new FileValue marked as the const default, an empty
        /// constant string, a new XJEaseArray creation, or the integer constant 0 for every other
        /// type.
        /// </summary>
        public CodeExpression DummyRight(ExpressionType type)
        {
            return type switch
            {
                ExpressionType.File => new CodeObjectCreateExpression(nameof(FileValue))
                    .OfXJEaseType( ExpressionType.File ).AsConst( default( FileValue ) ),
                ExpressionType.String => GetConstantString(""),
                ExpressionType.Array => new CodeObjectCreateExpression(typeof(XJEaseArray<>).Name)
                    .OfXJEaseType(ExpressionType.Array),
                _ => GetConstantInteger(0)
            };
        }

        /// <summary>
        /// Example: a local function "run" with CurrentIncludeFileIndex 1 becomes "lf1_run", and a
        /// global one becomes "gf_run". Any other visibility keeps the CodeName already on the
        /// symbol.
        /// </summary>
        private string MakeFunctionCodeName(FunctionSymbol function)
        {
            return function.Visibility switch
            {
                Visibility.Global => "gf_" + EscapeIdentifierChars(function.Name),
                Visibility.Internal => "if_" + EscapeIdentifierChars(function.Name),
                Visibility.Local =>
                    $"lf{CurrentIncludeFileIndex}_{EscapeIdentifierChars( function.Name )}",
                _ => function.CodeName
            };
        }

        /// <summary>
        /// Each character outside the word, letter-number, mark and format classes becomes one
        /// underscore, so the length is unchanged: "a.b c" becomes "a_b_c".
        /// </summary>
        public static string EscapeIdentifierChars(string identifier)
        {
            return Regex.Replace(identifier, @"[^\w\p{Nl}\p{Mn}\p{Mc}\p{Cf}]", "_");
        }

        /// <summary>
        /// Both helpers wrap a fresh value object through WrapExpression and pass this generator
        /// in.
        /// </summary>
        public CodeExpression GetConstantInteger(ulong value) => new IntValue(value).WrapExpression(this);

        public CodeExpression GetConstantString(string value) => new StringValue(value).WrapExpression(this);

        /// <summary>
        /// The struct constraint does not restrict T to enums, so the check is made at run time.
        /// The reference uses the type's short Name, producing code such as "Visibility.Global".
        /// </summary>
        public static CodeExpression GetEnumPrimitive<T>(T value) where T : struct
        {
            if (!typeof(T).IsEnum)
                throw new InternalCompilerException($"{typeof( T ).FullName} is not an enum");
            return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof( T ).Name), value.ToString());
        }

        /// <summary>
        /// Integer literals are fetched from the compile unit's LiteralValues, so they are held
        /// centrally rather than per generator.
        /// </summary>
        public CodeExpression GetIntLiteral(ulong value) => m_compileUnit.LiteralValues.Get( value );

        public string GetLiteralResource(IXJEaseValue value) => m_compileUnit.LiteralResources.Add(this, value);

        /// <summary>
        /// The symbol's CodeName is set first (codeName overrides the derived name) because both
        /// the field name and later references depend on it. Class must already be set, or adding
        /// the member fails.
        /// </summary>
        public CodeMemberField CreateField(GlobalVariableSymbol variable, CodeExpression initialiser,
            string codeName = null)
        {
            variable.CodeName = codeName ?? MakeVariableCodeName(variable);

            var attributes = GetTopLevelAttributes(variable.Visibility);
            CodeMemberField field;

            // Constants become static fields, so there is one copy per class rather than one per
            // instance. Arrays take their declared type from ArrayExpression using the element
            // type and depth.
            if (variable.IsConstant)
            {
                field = new CodeMemberField(variable.GetCodeType().Name, variable.CodeName);
                attributes |= MemberAttributes.Static;
            }
            else if (variable.Type == ExpressionType.Array)
            {
                var fieldType = new ArrayExpression(variable.ArrayType, variable.Depth);
                field = new CodeMemberField(fieldType.WrapDeclaration(), variable.CodeName);
            }
            else
            {
                field = new CodeMemberField(variable.GetCodeType().Name, variable.CodeName);
            }

            field.Attributes = attributes;
            field.InitExpression = initialiser;

            Class.Members.Add(field);

            // Records the field on the symbol after it has been added to the class.
            variable.StoreDeclaration(field);
            return field;
        }

        public CodeMemberMethod CreateMethod(FunctionSymbol function, IEnumerable<CodeStatement> stmts)
        {
            // CodeName is assigned before anything else because the method name, the wrappers and
            // later call sites all read it.
            function.CodeName = MakeFunctionCodeName(function);

            var method = new CodeMemberMethod
            {
                Name = function.CodeName,
                Attributes = MemberAttributes.Final | GetTopLevelFunctionAttributes(function)
            };

            // Starts at zero and drops to -1 when the XJEase code attribute is attached; the value
            // is then passed to MakeLinePragma.
            var lineOffset = 0;

            // The function's text is attached only to non-wrapper functions declared outside a
            // module.
            if (!function.IsWrapper && !function.Location.InModule())
            {
                method.ApplyXJEaseCodeAttribute(function.ToString(false));
                --lineOffset;
            }

            if (!function.Location.IsEmpty && !function.IsExternalApi)
                method.LinePragma = MakeLinePragma(function.Location, lineOffset);

            // Parameter order is every input by value, then every output by ref; the wrappers and
            // CheckWrappers rely on this order when they index outputs after inputs.
            method.Parameters.AddRange(function.Inputs.Select(p => CreateMethodParameter(p))); // Input params can be builders
            method.Parameters.AddRange(function.Outputs.Select(p => CreateMethodParameter(p, FieldDirection.Ref))); // Output params can be builders

            // Width-setting statements are placed before the body, so parameters are resized
            // before any user statement runs.
            method.Statements.AddRange(SetMethodParameterWidths(function));

            if (stmts != null)
            {
                // Bodies of non-local functions in modules are wrapped in try/finally, so the
                // module depth is decremented even if the body throws.
                if (function.Location.InModule() && function.Visibility != Visibility.Local)
                    stmts = EncapsulateStatementsInModuleTracker(stmts, method);

                method.Statements.AddRange(stmts);
            }

            Class.Members.Add(method);
            // Resolved is called only after the method is in the class, so the symbol is linked to
            // a registered member.
            function.Resolved(Class, method);

            // If we have a single xj-integer out param, produce a wrapper that returns it directly
            if (function.Outputs.Count == 1)
            {
                var wrapper = CreateFunctionInExpressionWrapper(function, method);
                Class.Members.Add(wrapper);
            }

            // If we have any output builders, produce a wrapper that take the out params as builders
            if (function.Outputs.Any(p => p.IsMutable))
                CreateBuildersAsOutParametersWrapper(function, method);

            return method;
        }

        /// <summary>
        /// Produces a single try statement: the increment runs as the first statement inside try
        /// and the decrement runs in finally, with no catch clauses.
        /// </summary>
        private IEnumerable<CodeStatement> EncapsulateStatementsInModuleTracker(IEnumerable<CodeStatement> stmts,
            CodeMemberMethod method)
        {
            var open = InvokeCircuitMethod(Syscalls.Sys.IncModuleDepth()).ToStatement();
            var close = InvokeCircuitMethod(Syscalls.Sys.DecModuleDepth()).ToStatement();

            var mainStatements = new List<CodeStatement> { open };
            mainStatements.AddRange(stmts);

            return new CodeTryCatchFinallyStatement(mainStatements.ToArray(), Array.Empty<CodeCatchClause>(), new CodeStatement[] { close })
                .Singleton();
        }

        public CodeLinePragma MakeLinePragma(FileLocation location, int lineOffset = 0)
        {
            return MakeLinePragmaLocation(location).ToCodeLinePragma(lineOffset);
        }

        public CodeLinePragmaStatement MakeLinePragmaStatement(FileLocation location)
        {
            return new CodeLinePragmaStatement(MakeLinePragmaLocation(location));
        }

        /// <summary>
        /// Uses the innermost line number of the location. Relative paths are resolved to absolute
        /// ones first, then mapped through the include-file identifier.
        /// </summary>
        public LinePragmaLocation MakeLinePragmaLocation(FileLocation location)
        {
            var filename = location.Path;
            var lineNumber = location.Innermost.LineNumber;
            if (!filename.IsAbsolute())
                filename = CalculateAbsolutePath( filename );

            string mappedFilename = IncludeFiles.MakeSourceFilename(filename, IncludeFileUsageIdentifier);
            return new LinePragmaLocation(mappedFilename, lineNumber);
        }

        /// <summary>
        /// Memoises each relative filename in the compile unit's cache, so IoContext.GetFullPath
        /// runs once per name across all generators that share the unit.
        /// </summary>
        private string CalculateAbsolutePath(string filename)
        {
            var cache = m_compileUnit.ProjectPathCache;
            if (!cache.TryGetValue(filename, out string value))
            {
                value = m_compileUnit.IoContext.GetFullPath(filename);
                cache[filename] = value;
            }
            return value;
        }

        public List<CodeStatement> AppendToStatementList(List<CodeStatement> list, XJEaseStatement stmt, FileLocation location = default)
        {
            if (stmt.Single != null)
            {
                if (stmt.Single.LinePragma == null && !location.IsEmpty)
                    stmt.Single.LinePragma = MakeLinePragma(location);

                list.Add(stmt.Single);
            }
            else if (stmt.Multiple != null)
            {
                foreach (var s in stmt.Multiple)
                {
                    if (s != null)
                    {
                        if (s.LinePragma == null && !location.IsEmpty)
                            s.LinePragma = MakeLinePragma(location);
                        list.Add(s);
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Emits verbatim snippet text, so indentation is added by hand: ("int", "x") with the
        /// default gives two tabs followed by "private readonly int x;".
        /// </summary>
        public static CodeTypeMember MakeReadOnlyField(string type, string name, int indents = 2)
        {
            var indent = new string('\t', indents);
            var text = indent + "private readonly " + type + " " + name + ";";
            return new CodeSnippetTypeMember(text);
        }

        public static CodeTypeMember MakePrivateField(string type, string name, int indents = 2)
        {
            var indent = new string('\t', indents);
            var text = indent + "private " + type + " " + name + ";";
            return new CodeSnippetTypeMember(text);
        }

        /// <summary>
        /// Lazy iterator that skips parameters of width 0 and handles inputs before outputs. The
        /// "#line default" and "#line hidden" directives appear once, before the first width
        /// statement, and only when some parameter has a nonzero width.
        /// </summary>
        private IEnumerable<CodeStatement> SetMethodParameterWidths(FunctionSymbol function)
        {
            var inParams = function.Inputs.Where(p => p.Width != 0);
            var outParams = function.Outputs.Where(p => p.Width != 0);
            var first = true;
            foreach (var p in inParams.Concat(outParams))
            {
                if (first)
                {
                    yield return new CodeSnippetStatement("\t\t\t#line default");
                    yield return new CodeSnippetStatement("\t\t\t#line hidden");
                    first = false;
                }

                yield return SetMethodParameterWidth(p);
            }
        }

        /// <summary>
        /// Arrays are declared through ArrayExpression. Otherwise allowBuilderTypes picks the
        /// symbol's own code type (possibly a builder) over the plain type derived from its
        /// ExpressionType.
        /// </summary>
        protected static CodeParameterDeclarationExpression CreateMethodParameter(VariableSymbol symbol, FieldDirection direction = FieldDirection.In, bool allowBuilderTypes = true)
        {
            if (symbol.Type == ExpressionType.Array)
            {
                var arrayType = new ArrayExpression(symbol.ArrayType, symbol.Depth);
                return new CodeParameterDeclarationExpression(arrayType.WrapDeclaration(), symbol.CodeName)
                {
                    Direction = direction
                };
            }

            var type = allowBuilderTypes ? symbol.GetCodeType() : symbol.Type.ToCodeType();
            return new CodeParameterDeclarationExpression(type.Name, symbol.CodeName)
            {
                Direction = direction
            };
        }

        /// <summary>
        /// Emits "name = name.OfWidth(width);", for example width 8 gives "x = x.OfWidth(8);".
        /// </summary>
        private CodeStatement SetMethodParameterWidth(VariableSymbol symbol)
        {
            var varExpr = new CodeVariableReferenceExpression(symbol.CodeName);
            return new CodeAssignStatement(varExpr, new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(varExpr, "OfWidth"), new CodePrimitiveExpression(symbol.Width)));
        }

        private static CodeMemberMethod CreateFunctionInExpressionWrapper(FunctionSymbol function, CodeMemberMethod method)
        {
            //
            // Creates a function of the form
            //     public xjint f(<params>)
            //     {
            //         xjint o = new xjint();
            //         f(params, ref o);
            //         return o;
            //     }
            // Whereas normally the function would be
            //     void f(params, ref xjint o);
            // This style of function is usable in an integer expression.
            //
            var output = function.Outputs[0];
            // This is the plain type from the ExpressionType, not the symbol's builder type, so
            // the wrapper returns a value type.
            var type = output.Type.ToCodeType();

            ArrayExpression arrayType = null;
            if (output.Type == ExpressionType.Array) 
                arrayType = new ArrayExpression(output.ArrayType, output.Depth);

            // The wrapper has the same name and attributes as the original and differs only by
            // lacking the ref output parameter, so both overloads coexist.
            var wrapper = new CodeMemberMethod
            {
                Name = method.Name,
                Attributes = method.Attributes,
                ReturnType = output.Type == ExpressionType.Array ? arrayType.WrapDeclaration() : new CodeTypeReference(type.Name)
            };

            wrapper.Parameters.AddRange(function.Inputs.Select(p => CreateMethodParameter(p)));

            CodeVariableDeclarationStatement outputVarDecl;

            // The local gets the same name as the output parameter and is initialised with the
            // array initialiser or a parameterless constructor, so the original method receives an
            // initialised ref argument.
            if (output.Type == ExpressionType.Array)
            {
                outputVarDecl = new CodeVariableDeclarationStatement(arrayType.WrapDeclaration(),
                    output.CodeName, arrayType.WrapInitialiser());
            }
            else
            {
                outputVarDecl = new CodeVariableDeclarationStatement(new CodeTypeReference(type.Name),
                    output.CodeName, new CodeObjectCreateExpression(type.Name)); // type c = new type();
            }

            wrapper.Statements.Add(outputVarDecl);

            var args = function.Inputs.Select(a => new CodeVariableReferenceExpression(a.CodeName)).ToList<CodeExpression>();
            args.Add(new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(output.CodeName))); // Ref output param

            var invoke = new CodeMethodInvokeExpression(ThisExpression, method.Name, args.ToArray());
            wrapper.Statements.Add(invoke.ToStatement());
            var ret = new CodeMethodReturnStatement(new CodeVariableReferenceExpression(output.CodeName));
            wrapper.Statements.Add(ret);
            wrapper.Comments.Add(new CodeCommentStatement(Resources.FunctionExpressionWrapperComment));
            return wrapper;
        }

        /// <summary>
        /// Every output of the wrapper is declared with its plain type. Each mutable output is
        /// copied into a builder local prefixed with "_", passed by ref to the original, and then
        /// copied back.
        /// </summary>
        private static void CreateBuildersAsOutParametersWrapper(FunctionSymbol function, CodeMemberMethod method)
        {
            //
            // Create a function that takes integers instead of builders for any mutable out params
            // Overload resolution will call the correct version:
            //   If you pass a a builder then this version will be called
            //     xjint x = 3;
            //     f(<params>, ref x);
            //   Otherwise this function will be called
            //     f(<params>, ref 3);
            //
            var wrapper = new CodeMemberMethod
            {
                Name = method.Name,
                Attributes = method.Attributes
            };
            wrapper.Parameters.AddRange(function.Inputs.Select(p => CreateMethodParameter(p)));
            wrapper.Parameters.AddRange(function.Outputs.Select(p => CreateMethodParameter(p, FieldDirection.Ref, allowBuilderTypes: false)));

            var outs = new List<string>(function.Outputs.Count);
            // Bit i marks mutable output i: outputs [mutable, immutable, mutable] give 0b101 = 5.
            uint bits = 0;
            for (var i = 0; i < function.Outputs.Count; i++)
            {
                var output = function.Outputs[i];
                if (output.IsMutable)
                {
                    var name = "_" + output.CodeName;
                    var type = output.GetCodeType().Name;
                    var integerDecl = new CodeVariableDeclarationStatement(type, name, // xjint _o = new xjint(o);
                        new CodeObjectCreateExpression(type, new CodeVariableReferenceExpression(output.CodeName)));

                    wrapper.Statements.Add(integerDecl);
                    outs.Add(name);
                    bits |= (uint)(1 << i);
                }
                else
                    outs.Add(output.CodeName);
            }

            var args = function.Inputs.Select(a => new CodeVariableReferenceExpression(a.CodeName)).ToList<CodeExpression>();
            args.AddRange(outs.Select(n => new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(n))));

            var invoke = new CodeMethodInvokeExpression(ThisExpression, method.Name, args.ToArray());
            wrapper.Statements.Add(invoke.ToStatement());

            // Only mutable outputs need copying back; immutable ones were passed straight through
            // by ref.
            for (var i = 0; i < function.Outputs.Count; i++)
            {
                var output = function.Outputs[i];
                if (output.IsMutable)
                {
                    var name = outs[i];
                    var assign = new CodeAssignStatement(new CodeVariableReferenceExpression(output.CodeName),
                        new CodeVariableReferenceExpression(name));
                    wrapper.Statements.Add(assign);
                }
            }

            wrapper.Comments.Add(new CodeCommentStatement(Resources.FunctionBuilderParameterWrapperComment));
            // Key 0 (caller passes no builders) maps to the wrapper, and the full mutable mask
            // maps to the original method; CheckWrappers looks up these keys.
            function.AddOverload(0, wrapper);
            function.AddOverload(bits, method);
        }

        private static MemberAttributes GetTopLevelAttributes(Visibility visibility)
        {
            // Global symbols become public members; internal and local ones become private.
            return visibility == Visibility.Global ? MemberAttributes.Public : MemberAttributes.Private;
        }

        private static MemberAttributes GetTopLevelFunctionAttributes(FunctionSymbol function)
        {
            // A device-public function is public whatever its visibility.
            return function.IsDevicePublic ? MemberAttributes.Public : GetTopLevelAttributes(function.Visibility);
        }

        private void AddMainFilenameAttribute( CodeTypeDeclaration @class )
        {
            var attribute = new CodeAttributeDeclaration( new CodeTypeReference( typeof( XJEaseMainFileAttribute ) ) );
            attribute.Arguments.Add( new CodeAttributeArgument( new CodePrimitiveExpression( MainFilename ) ) );

            @class.CustomAttributes.Add( attribute );
        }

        /// <summary>
        /// Statement-form calls first make sure a matching builder overload exists. Builtins that
        /// have a target field are called through that field on this, or on this.Circuit outside
        /// the circuit file. Global functions outside the circuit file go through this.Circuit, and
        /// everything else is called on this.
        /// </summary>
        public CodeMethodReferenceExpression CreateFunctionCall(FunctionSymbol target, FunctionCallSite call, bool inCircuitFile)
        {
            if (!call.Type.IsExpression())
                CheckWrappers(target, call.Invocation);

            if (target is BuiltinFunctionSymbol builtin && builtin.TargetFieldName != null)
            {
                return inCircuitFile
                    ? new CodeMethodReferenceExpression(new CodeFieldReferenceExpression(ThisExpression, builtin.TargetFieldName), builtin.CodeName)
                    : new CodeMethodReferenceExpression(
                        new CodeFieldReferenceExpression(GetDeviceCircuitReference(), builtin.TargetFieldName), builtin.CodeName);
            }

            if (target.Visibility == Visibility.Global && !inCircuitFile)
                return new CodeMethodReferenceExpression(GetDeviceCircuitReference(), target.CodeName);
            return new CodeMethodReferenceExpression(ThisExpression, target.CodeName);
        }

        /// <summary>
        /// Mutates the call's existing invocation in place, renaming its method to the target's
        /// code name, and returns that method reference rather than a new one.
        /// </summary>
        public CodeMethodReferenceExpression CreateDeviceFunctionCall(FunctionSymbol target, FunctionCallSite call)
        {
            var invocation = call.Invocation;

            if (!call.Type.IsExpression())
                CheckWrappers(target, invocation);

            invocation.Method.MethodName = target.CodeName;
            return invocation.Method;
        }

        /// <summary>
        /// Generates a builder-taking overload for the exact set of outputs to which this call
        /// passes mutable variables. Calls whose argument count differs from the parameter count,
        /// and calls to builtins, are left alone.
        /// </summary>
        private void CheckWrappers(FunctionSymbol target, CodeMethodInvokeExpression invocation)
        {
            if (target.Inputs.Count + target.Outputs.Count != invocation.Parameters.Count)
                return;

            if (target is BuiltinFunctionSymbol)
                return;

            uint bits = 0;
            // this for loop exists to determine which of the mutable output params the caller is passing a builder for.
            for (var i = 0; i < target.Outputs.Count; i++)
            {
                // An argument counts only when it is a ref direction expression whose variable
                // symbol is mutable.
                if (invocation.Parameters[i + target.Inputs.Count] is CodeDirectionExpression dir &&
                    dir.Direction == FieldDirection.Ref &&
                    dir.Expression.GetVariableSymbol() is {IsMutable: true})
                {
                    // The mask is a 32-bit uint, so output index 32 or more has no bit and is
                    // reported as an internal error.
                    if (i >= 32)
                        XJEaseException.InternalCompilerError("function with more than 32 out parameters not supported");
                    bits |= (uint)(1u << i);
                }
            }

            // Nothing is generated when no builders are passed or an overload for this mask
            // already exists; for example, mask 5 registered by
            // CreateBuildersAsOutParametersWrapper is reused.
            if (bits == 0 || target.Overloads.ContainsKey(bits))
                return;

            var wrapper = new CodeMemberMethod
            {
                Name = target.CodeMethod.Name,
                Attributes = target.CodeMethod.Attributes
            };
            wrapper.Parameters.AddRange(target.Inputs.Select(p => CreateMethodParameter(p)));

            var copyBack = new List<CodeStatement>(target.Outputs.Count);
            var copyOut = new List<CodeStatement>(target.Outputs.Count);
            var outs = new List<string>(target.Outputs.Count);

            for (var i = 0; i < target.Outputs.Count; i++)
            {
                var output = target.Outputs[i];
                var p = CreateMethodParameter(output, FieldDirection.Ref, allowBuilderTypes: false);
                // Example: outputs (a, b) with only b passed as a mutable integer give bits 2.
                // Parameter b becomes IntValueBuilder, its value is copied into an IntValue local
                // such as "temp4output", that local is passed by ref, and b is then assigned from
                // it.
                if (((bits >> i) & 1) != 0)
                {
                    string declType = null, constType = null;
                    // Only integer and string outputs have builder types here; any other type is
                    // an internal compiler error.
                    if (output.Type == ExpressionType.Integer)
                    {
                        declType = nameof(IntValue);
                        constType = nameof(IntValueBuilder);
                    }
                    else if (output.Type == ExpressionType.String)
                    {
                        declType = nameof(StringValue);
                        constType = nameof(StringValueBuilder);
                    }
                    else
                        XJEaseException.InternalCompilerError();

                    p.Type = new CodeTypeReference(constType);
                    var name = GetTemporaryVariableName("output");
                    copyBack.Add(new CodeVariableDeclarationStatement(declType, name,
                        new CodeVariableReferenceExpression(output.CodeName)));
                    copyOut.Add(new CodeAssignStatement(new CodeVariableReferenceExpression(output.CodeName),
                        new CodeVariableReferenceExpression(name)));
                    outs.Add(name);
                }
                else
                    outs.Add(output.CodeName);

                wrapper.Parameters.Add(p);
            }

            var args = target.Inputs.Select(a => new CodeVariableReferenceExpression(a.CodeName)).ToList<CodeExpression>();
            args.AddRange(outs.Select(n => new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(n))));

            var invoke = new CodeMethodInvokeExpression(ThisExpression, target.CodeName, args.ToArray());

            // The order is fixed: copy inputs into locals, call the target, then copy results back
            // into the builder parameters.
            wrapper.Statements.AddRange(copyBack);
            wrapper.Statements.Add(invoke.ToStatement());
            wrapper.Statements.AddRange(copyOut);
            wrapper.Comments.Add(new CodeCommentStatement(Resources.FunctionBuilderArgumentWrapperComment));
            target.AddOverload(bits, wrapper);
        }

        /// <summary>
        /// Builds "this.Circuit", the reference used for global and builtin calls made outside the
        /// circuit file.
        /// </summary>
        public static CodeFieldReferenceExpression GetDeviceCircuitReference()
        {
            return new CodeFieldReferenceExpression(ThisExpression, CircuitClassName);
        }

        /// <summary>
        /// Empty hook called once parsing is finished; derived generators may override it.
        /// </summary>
        public virtual void OnXJEaseParsingFinished()
        {
        }
    }
}
