/*
 * Builds, as a CodeDOM declaration, the sealed circuit class deriving from CircuitBase that
 * compiled XJEase code runs in. The generated constructor takes the same parameters as
 * CircuitBase's non-public constructor, passes them to it, and then calls CreateTestDevices and
 * InitialiseTestList in that order. AddTestDevice appends device creation and bus wiring to
 * CreateTestDevices. SetTestList swaps the methods held by m_testListFragments, which writes into
 * InitialiseTestList's body. OnXJEaseParsingFinished adds a CircuitTest wrapper and the builtin
 * constant fields. Reset rebuilds the whole class, and with it a new fragments object, but keeps
 * the device names already handed out.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using MELMELIA.Common.XJInteger;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Properties;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;

namespace MELMELIA.XJEase.Compilation
{
    class CircuitCodeGenerator : CodeGenerator
    {
        /// <summary>
        /// Kept so the constructor can be rebuilt together with the class; it refers to the two
        /// initialisers below by name.
        /// </summary>
        CodeConstructor m_ctor;
        /// <summary>
        /// Body of the generated CreateTestDevices method; AddTestDevice appends to it and
        /// RemoveAllTestDevices empties it.
        /// </summary>
        CodeMemberMethod m_testDeviceInitialiser;
        CodeMemberMethod m_testListInitialiser;
        /// <summary>
        /// Replaced every time CreateTestListInitialiser runs, so it always belongs to the current
        /// class's InitialiseTestList method.
        /// </summary>
        TestListFragments m_testListFragments;

        /// <summary>
        /// Every device variable name handed out by GetVariableName. Neither Reset nor
        /// RemoveAllTestDevices clears it, so those names keep counting as taken after the class or
        /// its devices are rebuilt.
        /// </summary>
        readonly HashSet<string> m_deviceFieldNames = new HashSet<string>();

        public CircuitCodeGenerator ( Symbols.SymbolTable symbolTable, CompileUnit compileUnit,
            string circuitFilename ) : base(symbolTable, compileUnit, circuitFilename)
        {
            // The class is created at construction, so the initialiser and fragment fields are set
            // before any public method can use them.
            Class = CreateCircuitClass();
        }

        public void Reset ()
        {
            // Reset the whole class.
            Class = CreateCircuitClass();

            // Prepare .test list compilation for new test list.
            m_testListFragments.Clear();

            // Delete all the literal string resources.
            m_compileUnit.LiteralResources.RemoveModule(this);
        }

        private CodeTypeDeclaration CreateCircuitClass ()
        {
            CodeTypeDeclaration circuitClass = new CodeTypeDeclaration(CircuitClassName) {
                IsClass = true, TypeAttributes = TypeAttributes.Public | TypeAttributes.Sealed
            };

            // Add base type.
            circuitClass.BaseTypes.Add(typeof(CircuitBase));

            // Add basic methods and fields.
            m_testDeviceInitialiser = CreateTestDeviceInitialiser();
            // Both initialisers must exist before CreateCtor runs, because the constructor's
            // statements read their Name properties.
            m_testListInitialiser = CreateTestListInitialiser();
            m_ctor = CreateCtor();
            circuitClass.Members.Add(m_ctor);
            circuitClass.Members.Add(m_testDeviceInitialiser);
            circuitClass.Members.Add(m_testListInitialiser);
            CodeMemberMethod invokeXJEase = CreateInvokeXJEaseMethod();
            circuitClass.Members.Add(invokeXJEase);
            // Adds a private field of GetSetStatementType named GetSetStatementVariableName
            // through the base helper.
            circuitClass.Members.Add(MakePrivateField(GetSetStatementType,
                GetSetStatementVariableName, 2));

            return circuitClass;
        }

        private CodeConstructor CreateCtor ()
        {
            CodeConstructor ctor = new CodeConstructor {
                Attributes = MemberAttributes.Public
            };

            // Add parameters.
            ConstructorInfo baseCtor = typeof(CircuitBase)
                .GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic)
                .First();
            // Reflection picks the first non-public instance constructor of CircuitBase. Its
            // parameter types and names are copied to the generated constructor and forwarded
            // unchanged as base arguments, so the two signatures stay in step.
            ParameterInfo[] baseCtorParams = baseCtor.GetParameters();
            ctor.Parameters.AddRange(baseCtorParams.Select(
                p => new CodeParameterDeclarationExpression(p.ParameterType, p.Name)));

            // Call base constructor.
            ctor.BaseConstructorArgs.AddRange(baseCtorParams.Select(
                p => new CodeVariableReferenceExpression(p.Name)));

            // Call initialisation methods from CTOR
            ctor.Statements.Add(new CodeExpressionStatement(
                new CodeMethodInvokeExpression(ThisExpression,
                    m_testDeviceInitialiser.Name)));
            // Devices are created before the test list is initialised, because the generated
            // constructor runs its statements in the order they were added.
            ctor.Statements.Add(new CodeExpressionStatement(
                new CodeMethodInvokeExpression(ThisExpression,
                    m_testListInitialiser.Name)));

            return ctor;
        }

        private static CodeMemberMethod CreateTestDeviceInitialiser ()
        {
            return new CodeMemberMethod {
                Name = "CreateTestDevices",
                Attributes = MemberAttributes.Private
            };
        }

        private CodeMemberMethod CreateTestListInitialiser ()
        {
            CodeMemberMethod testListInitialiser = new CodeMemberMethod {
                Name = "InitialiseTestList",
                Attributes = MemberAttributes.Private
            };
            // The fragments object is given this generator and the statement collection of
            // InitialiseTestList, which it shares with the generated method.
            m_testListFragments = new TestListFragments(this, testListInitialiser.Statements);
            return testListInitialiser;
        }

        private static CodeMemberMethod CreateInvokeXJEaseMethod ()
        {
            CodeMemberMethod invokeXJEase = new CodeMemberMethod {
                Name = Resources.InvokeXJEaseMethodString,
                Attributes = MemberAttributes.Override | MemberAttributes.Public
            };

            // Add parameters.
            MethodInfo invokeXJEaseBase = typeof(CircuitBase)
                .GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == Resources.InvokeXJEaseMethodString);
            // The override's parameters copy those of the public CircuitBase method with the same
            // resource name. First throws if no method has that name.
            ParameterInfo[] xjeaseParams = invokeXJEaseBase.GetParameters();
            invokeXJEase.Parameters.AddRange(xjeaseParams.Select(
                p => new CodeParameterDeclarationExpression(p.ParameterType, p.Name)));

            // The override's only statement calls the base method, passing every parameter by the
            // same name.
            invokeXJEase.Statements.Add(new CodeMethodInvokeExpression(
                new CodeBaseReferenceExpression(),
                Resources.InvokeXJEaseMethodString,
                 xjeaseParams.Select(p => new CodeArgumentReferenceExpression( p.Name)).ToArray()));

            return invokeXJEase;
        }

        public void SetTestList ( TestList testList )
        {
            // Methods from a previous test list are removed first, so repeated calls replace the
            // fragments rather than piling them up.
            RemoveTestListMethods();

            foreach ( RunnerCondition condition in testList.Conditions )
            {
                AddCondition(condition);
            }

            foreach ( TestFunctionArgument arg in testList.AllArguments )
            {
                AddArgument(arg);
            }

            AddTestListMethods();
        }

        void AddCondition (RunnerCondition condition)
        {
            // Conditions and arguments must already be compiled before they reach the fragments;
            // Trace.Assert reports it if they are not.
            Trace.Assert(condition.CompilationState.IsCompiled);
            m_testListFragments.AddCondition(condition);
        }

        void AddArgument (TestFunctionArgument arg)
        {
            Trace.Assert(arg.CompilationState.IsCompiled);
            m_testListFragments.AddArgument(arg);
        }

        public void AddTestDevice ( Engine.DeviceCompileState deviceState, Engine.DeviceFileState fileState )
        {
            NetClasses.NCComponent cpt = deviceState.Component;

            // Field definition
            string className = fileState.CodeClassName;
            // Emits a local variable in CreateTestDevices, built from this circuit, the board name
            // and the component reference. Its name comes from GetVariableName, so it is unique
            // among device names.
            string memberName = GetVariableName(cpt);
            CodeVariableDeclarationStatement fieldDecl = new CodeVariableDeclarationStatement(className, memberName,
                new CodeObjectCreateExpression(className, ThisExpression, new CodePrimitiveExpression(cpt.Board.Name),
                    new CodePrimitiveExpression(cpt.Reference)));
            m_testDeviceInitialiser.Statements.Add(fieldDecl);

            Scope deviceFileScope = m_symbolTable.FindDeviceFileScope(fileState.DeviceFile);
            // Without a device file scope, the device variable stays declared but has no busses
            // and is never registered with AddTestDevice.
            if ( deviceFileScope == null )
            {
                return;
            }

            // Busses
            foreach ( VariableSymbol fileBus in deviceFileScope.Busses )
            {
                // Only busses that the device file declares and that the device also has are
                // wired. A null lookup skips the bus.
                DeviceBus bus = deviceState.Device.Busses[fileBus.Name];
                if ( bus != null )
                {
                    CodeMethodInvokeExpression busCreate = new CodeMethodInvokeExpression(
                        new CodeMethodReferenceExpression(
                            new CodeFieldReferenceExpression(null, memberName),
                            "CreateBus"), new CodePrimitiveExpression(bus.Name));

                    // Passes one argument per pin index. For example, on a four-pin bus where pin
                    // 2 is unconnected, this gives CreateBus(name, ref0, ref1, displayName2,
                    // ref3); the unconnected pin is passed by display name only.
                    for ( int i = 0; i < bus.PinCount; ++i )
                    {
                        if ( bus[i] == null )
                        {
                            busCreate.Parameters.Add(BusPinRef.CreateExpressionWithDisplayName(
                                bus.GetPinDisplayName(i)));
                        }
                        else
                        {
                            busCreate.Parameters.Add(BusPinRef.CreateExpression(bus[i], cpt));
                        }
                    }

                    // Stores the created bus in the device object's member named by the symbol's
                    // CodeName.
                    CodeAssignStatement busAssign = new CodeAssignStatement(
                        new CodeFieldReferenceExpression(
                            new CodeFieldReferenceExpression(null, memberName), fileBus.CodeName),
                        busCreate);
                    m_testDeviceInitialiser.Statements.Add(busAssign);
                }
            }

            // Registers the device with the circuit only after its busses are assigned.
            var invoke =
                InvokeCircuitMethod("AddTestDevice", new CodeFieldReferenceExpression(null, memberName));

            m_testDeviceInitialiser.Statements.Add(invoke.ToStatement());
        }

        public void RemoveAllTestDevices ()
        {
            // Only the generated statements are dropped; the device names in m_deviceFieldNames
            // stay reserved.
            m_testDeviceInitialiser.Statements.Clear();
        }

        public void RedirectCallStatementToRuntimeException ( FunctionSymbol target, FunctionCallSite call )
        {
            // A redirect is cached on the function symbol, so every later call to the same target
            // points at the same stub method.
            if ( target.Redirect != null )
            {
                call.Invocation.Method = target.Redirect;
                return;
            }

            // See if a method called [Method name]_NotInVariant already exists, so we can re-use it.
            string name = GetUniqueName(target.CodeMethod.Name + "_NotInVariant", n =>
                Class.Members.Cast<CodeTypeMember>().Any(m => m.Name == n));
            var method = new CodeMemberMethod {
                Name = name,
                Attributes = target.CodeMethod.Attributes
            };

            // The stub copies the target's signature and attributes: inputs become by-value
            // parameters and outputs become ref parameters.
            method.Parameters.AddRange(target.Inputs.Select(p => CreateMethodParameter(p,
                FieldDirection.In, true)));
            method.Comments.Add(new CodeCommentStatement("Redirect for call statement not found in current variant"));
            List<string> tempOutputs = new List<string>(target.Outputs.Count);
            for ( int i = 0; i < target.Outputs.Count; ++i )
            {
                VariableSymbol param = target.Outputs[i];
                CodeParameterDeclarationExpression outputParam =
                    CodeGenerator.CreateMethodParameter(param, FieldDirection.Ref, false);

                method.Parameters.Add(outputParam);
            }

            var invokeArgs = target.Inputs.Select(a => (CodeExpression) new CodeVariableReferenceExpression(a.CodeName))
                .ToList();
            invokeArgs.AddRange(tempOutputs.Select(n =>
                new CodeDirectionExpression(FieldDirection.Ref, new CodeVariableReferenceExpression(n))));
            // The stub body only reports an invalid call statement, naming the calling device and
            // the target function.
            var invoke = new CodeMethodInvokeExpression(ThisExpression,
                "ReportInvalidCallStatementError", new CodeStringPrimitiveExpression(call.Device.DisplayName),
                new CodeStringPrimitiveExpression(target.DisplayName.ToString()));

            method.Statements.Add(new CodeExpressionStatement(invoke));

            Class.Members.Add(method);

            // The call site is retargeted to the stub. That same reference is stored on the symbol
            // for later calls.
            call.Invocation.Method = new CodeMethodReferenceExpression(ThisExpression, name);

            // Remember for next time.
            target.Redirect = call.Invocation.Method;
        }

        /// <summary>
        /// Invoke a method somewhere in this compile unit.
        /// </summary>
        /// <param name="methodName">The method name.</param>
        /// <param name="args">The arguments to pass.</param>
        public override CodeMethodInvokeExpression InvokeCircuitMethod ( string methodName,
            params CodeExpression[] args )
        {
            return new CodeMethodInvokeExpression(
                new CodeMethodReferenceExpression(ThisExpression, methodName), args);
        }

        /// <summary>
        /// Retarget the method call expression so that it invokes the method
        /// in the base CircuitBase.
        /// </summary>
        public override CodeMethodInvokeExpression InvokeCircuitMethod ( CodeMethodInvokeExpression invoke )
        {
            // Expects the method target to be a field reference; any other target makes the cast
            // throw. The expression is changed in place to reach the field through the base
            // reference, and the same object is returned.
            var target = (CodeFieldReferenceExpression) invoke.Method.TargetObject;
            target.TargetObject = BaseExpression;
            return invoke;
        }

        public override void OnXJEaseParsingFinished ()
        {
            CreateCircuitTestStub();
            AddBuiltinConstants();
        }

        void CreateCircuitTestStub ()
        {
            // A wrapper is made only for a global CircuitTest that takes no inputs and no outputs
            // and has already been generated as a member.
            var circuitTest =
                m_symbolTable.GetFunction("CircuitTest", Visibility.Global).FirstOrDefault();
            if ( circuitTest == null || circuitTest.Inputs.Count != 0 || circuitTest.Outputs.Count != 0 )
            {
                return;
            }

            var generatedTest = Class.Members.OfType<CodeMemberMethod>().FirstOrDefault(m => m.Name == circuitTest.CodeName);
            if ( generatedTest == null )
            {
                return;
            }

            // The wrapper has the same name as the generated test but adds a ref result parameter.
            // It sets the result to false and then calls the parameterless method.
            var method = new CodeMemberMethod();
            method.Name = circuitTest.CodeName;
            method.Attributes = MemberAttributes.Public | MemberAttributes.Final;
            method.Parameters.Add(new CodeParameterDeclarationExpression(typeof(IntValue).Name, "result") {
                Direction = FieldDirection.Ref
            });

            // Assign "ref result" as false.
            var assignIt = new CodeAssignStatement(new CodeVariableReferenceExpression("result"),
                new CodePrimitiveExpression(false));

            // Insert initial call to CircuitTest
            var invoke = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(ThisExpression,
                circuitTest.CodeName));

            method.Statements.Add(assignIt);
            method.Statements.Add(invoke);
            method.Comments.Add(new CodeCommentStatement(Resources.CircuitTestWrapperComment));
            Class.Members.Add(method);
        }

        void AddBuiltinConstants ()
        {
            // Add all constant builtins.
            var builtins = m_symbolTable.GlobalVariables.Where(v => v.IsBuiltIn && v.IsConstant);
            foreach ( GlobalVariableSymbol builtin in builtins )
            {
                // Each constant builtin becomes a field whose initialiser wraps the builtin's
                // initial value.
                CreateField(builtin, builtin.InitialValue.WrapExpression(this), builtin.CodeName);
            }
        }

        void AddTestListMethods ()
        {
            foreach ( CodeMemberMethod method in m_testListFragments.Methods )
            {
                Class.Members.Add(method);
            }
        }

        void RemoveTestListMethods ()
        {
            foreach ( CodeMemberMethod method in m_testListFragments.Methods )
            {
                // The fragments return the same method objects that AddTestListMethods added, so
                // each one is removed as that instance.
                Class.Members.Remove(method);
            }
            // Cleared only after removal, because removal walks the current fragment methods.
            m_testListFragments.Clear();
        }

        public override string ToString()
        {
            return MainFilename + " [Circuit]";
        }

        /// <summary>
        /// Get a unique private field name for the object defined by <paramref name="cpt"/>.
        /// </summary>
        string GetVariableName ( NetClasses.NCComponent cpt )
        {
            // Note: characters that are not valid in identifiers, such as '%', are escaped.
            //'%' appears in names for components on sub boards.
            string baseName = "d_" + EscapeIdentifierChars(cpt.Board.Name) + "_" +
                EscapeIdentifierChars(cpt.Reference);
            // The escaped base name is d_, the board name, an underscore and the reference. It is
            // made unique against earlier device names and then recorded, so a repeated board and
            // reference pair gets a different name.
            string name = GetUniqueName(baseName, n => m_deviceFieldNames.Contains(n));
            m_deviceFieldNames.Add(name);
            return name;
        }
    }
}
