/*
 * Builds the CodeDOM class for one device file: a public sealed class that derives from DeviceBase
 * and holds a readonly circuit field and a private field for UpdateBits state. The constructor
 * creates the class first and then its public constructor, which passes circuit, boardName and
 * deviceRef to the base constructor and stores the circuit. CreateBusFields and CreateConfigFields
 * add members later, and config fields also append initialising statements to that same stored
 * constructor. InvokeCircuitMethod builds calls, or redirects existing ones, so they target this
 * device's circuit reference.
 */
using System.Collections.Generic;
using MELMELIA.XJEase.Engine;
using MELMELIA.XJEase.Runtime;
using MELMELIA.XJEase.Symbols;
using MELMELIA.XJEase.Target;
using System;
using System.CodeDom;
using System.Linq;

namespace MELMELIA.XJEase.Compilation
{
    /// <summary>
    /// Code generator for device files.
    /// </summary>
    internal class DeviceCodeGenerator : CodeGenerator
    {
        public DeviceCodeGenerator( DeviceFileState fileState, SymbolTable symbols, CompileUnit compileUnit )
            : base( symbols, compileUnit, fileState.DeviceFile.FileName.ProjectFileName )
        {
            // Class must be set before CreateCtor runs, because CreateCtor adds the constructor to
            // Class.Members.
            Class = CreateDeviceClass( fileState, compileUnit );
            m_ctor = CreateCtor();
        }

        /// <summary>
        /// Name of the readonly circuit field. The constructor and the config-field assignments
        /// refer to the field by the same text "Circuit".
        /// </summary>
        public const string CircuitFieldName = "Circuit";

        /// <summary>
        /// The class name comes from the compile unit for this device file's name, and the class is
        /// emitted as public sealed.
        /// </summary>
        private static CodeTypeDeclaration CreateDeviceClass( DeviceFileState fileState, CompileUnit compileUnit )
        {
            var c = new CodeTypeDeclaration(compileUnit.GetDeviceClassName(fileState.DeviceFile.FileName))
            {
                IsClass = true,
                TypeAttributes = System.Reflection.TypeAttributes.Public | System.Reflection.TypeAttributes.Sealed,
            };

            // add baseclass
            c.BaseTypes.Add( typeof( DeviceBase ) );

            // Add comment
            c.Comments.Add( new CodeCommentStatement( String.Format( "Device file class for {0}", fileState.DeviceFile.FileName ) ) );

            // add circuit var
            var circuitVar = MakeReadOnlyField( CircuitFullName, CircuitFieldName );
            // The field is readonly, so it can only be set in the constructor built by CreateCtor.
            c.Members.Add( circuitVar );

            // Field for tracking UpdateBits state in DeviceBase methods
            c.Members.Add(MakePrivateField(GetSetStatementType, GetSetStatementVariableName));

            return c;
        }

        private CodeConstructor CreateCtor()
        {
            var ctor = new CodeConstructor
            {
                Attributes = MemberAttributes.Public
            };

            // Parameter order is circuit, boardName, deviceRef. It is mirrored in
            // BaseConstructorArgs below and relied on by the config assignments, which read
            // boardName and deviceRef by name.
            ctor.Parameters.Add( new CodeParameterDeclarationExpression( CircuitFullName, "circuit" ) );
            ctor.Parameters.Add( new CodeParameterDeclarationExpression( typeof( string ), "boardName" ) );
            ctor.Parameters.Add( new CodeParameterDeclarationExpression( typeof( string ), "deviceRef" ) );

            ctor.BaseConstructorArgs.Add( new CodeVariableReferenceExpression( "circuit" ) );
            ctor.BaseConstructorArgs.Add( new CodeVariableReferenceExpression( "boardName" ) );
            ctor.BaseConstructorArgs.Add( new CodeVariableReferenceExpression( "deviceRef" ) );

            // This is the first body statement, so Circuit is set before any config assignment
            // appended later reads this.Circuit.ConfigValues.
            ctor.Statements.Add( InitialiseField( "Circuit", "circuit" ) );

            // The constructor is kept in m_ctor as well, so CreateConfigFields can append
            // statements to it after construction.
            Class.Members.Add( ctor );

            return ctor;
        }

        private readonly CodeConstructor m_ctor;

        /// <summary>
        /// Each bus symbol becomes a private, non-virtual RuntimeBus field named by its CodeName.
        /// No initialiser is generated here.
        /// </summary>
        public void CreateBusFields( IEnumerable<VariableSymbol> busVars )
        {
            foreach( VariableSymbol busVarSymbol in busVars )
            {
                var bus = new CodeMemberField( typeof( RuntimeBus ), busVarSymbol.CodeName )
                {
                    Attributes = MemberAttributes.Private | MemberAttributes.Final
                };

                Class.Members.Add( bus );
            }
        }

        public void CreateConfigFields( Scope scope )
        {
            // Only variables flagged IsConfig get a field; other scope variables are ignored.
            foreach (VariableSymbol configVar in scope.Variables.Where(x => x.IsConfig))
            {
                Type type = configVar.GetCodeType();
                // The field is typed by the CLR type's short Name, for example "Int32" rather than
                // "System.Int32".
                CodeTypeMember field = MakeReadOnlyField(type.Name, configVar.CodeName);

                Class.Members.Add(field);

                // add an assignment to ctor
                // fieldname = Circuit.ConfigValues.Get<type>(boardName, deviceRef, "fieldname");
                CodeAssignStatement fieldAssign = new CodeAssignStatement(
                    new CodeFieldReferenceExpression(ThisExpression, configVar.CodeName),
                    new CodeMethodInvokeExpression(
                        new CodeMethodReferenceExpression(
                            new CodePropertyReferenceExpression(new CodeFieldReferenceExpression(ThisExpression, "Circuit"), "ConfigValues"),
                            "Get",
                            new CodeTypeReference(type.Name)),
                        new CodeVariableReferenceExpression("boardName"),
                        new CodeVariableReferenceExpression("deviceRef"),
                        new CodePrimitiveExpression(configVar.CodeName)));
                // A config symbol with CodeName "clk" of type Int32 yields this.clk =
                // this.Circuit.ConfigValues.Get<Int32>(boardName, deviceRef, "clk"), run after the
                // Circuit assignment.
                m_ctor.Statements.Add(fieldAssign);
            }
        }

        private static CodeAssignStatement InitialiseField( string fieldName, string variableToAssign )
        {
            return new CodeAssignStatement(
                new CodeFieldReferenceExpression( ThisExpression, fieldName ),
                new CodeVariableReferenceExpression( variableToAssign ) );
        }

        /// <summary>
        /// Invoke a method on the circuit field in this device object.
        /// </summary>
        public override CodeMethodInvokeExpression InvokeCircuitMethod( string methodName, params CodeExpression[] args )
        {
            // The target is the device's circuit reference from GetDeviceCircuitReference rather
            // than a plain local.
            return new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(
                        GetDeviceCircuitReference(),
                        methodName ),
                    args );
        }

        /// <summary>
        /// Invoke a method on the circuit field in this device object, redirecting existing method call.
        /// </summary>
        public override CodeMethodInvokeExpression InvokeCircuitMethod( CodeMethodInvokeExpression invoke )
        {
            // The existing call's target must be a field reference, or the cast throws. Only that
            // field's target object is replaced, so the same invoke object is changed in place and
            // returned.
            var fieldRef = (CodeFieldReferenceExpression)invoke.Method.TargetObject;
            fieldRef.TargetObject = GetDeviceCircuitReference();
            return invoke;
        }

        public override string ToString()
        {
            // Used to tell device generators apart from circuit generators in diagnostic output.
            return MainFilename + " [Device]";
        }
    }
}
