using System;
using System.CodeDom;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.ExternalApi;
using MELMELIA.XJEase.Compilation.Parser;
using MELMELIA.XJEase.Symbols;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;

namespace MelXjease.Tests
{
    public class CompileTests : IDisposable
    {
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "melxjease-" + Guid.NewGuid().ToString("N"));

        public CompileTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
        }

        /// <summary>The circuit class of a compiled test, as the code generator emits it: one test function adding two literals.</summary>
        internal static CodeTypeDeclaration GeneratedCircuit(string functionBody)
        {
            var circuit = new CodeTypeDeclaration("Circuit") { IsClass = true, TypeAttributes = TypeAttributes.Public };
            circuit.BaseTypes.Add("CircuitBase");
            var ctor = new CodeConstructor { Attributes = MemberAttributes.Public };
            ctor.Parameters.Add(new CodeParameterDeclarationExpression("CircuitBaseArgs", "args"));
            ctor.BaseConstructorArgs.Add(new CodeArgumentReferenceExpression("args"));
            circuit.Members.Add(ctor);
            var function = new CodeMemberMethod { Name = "Sum", Attributes = MemberAttributes.Public | MemberAttributes.Final, ReturnType = new CodeTypeReference("IntValue") };
            function.Statements.Add(new CodeSnippetStatement(functionBody));
            circuit.Members.Add(function);
            return circuit;
        }

        internal static CompiledAssembly Compile(string dir, string projectFile, CodeTypeDeclaration circuit, Action<InternalCompilerErrorEventArgs> onError = null)
        {
            var io = new BaseIoContext(dir);
            using (var project = new Project(io, projectFile))
            using (var apis = new ExternalApis(project))
            using (var unit = new CompileUnit(io, projectFile, apis))
            {
                unit.AddClass(circuit);
                if (onError != null)
                    unit.InternalCompilerError += (s, e) => onError(e);
                return unit.Compile(CancellationToken.None);
            }
        }

        [Fact]
        public void CompilesAGeneratedCircuitIntoAnAssembly()
        {
            using (var compiled = Compile(m_dir, "sum.xjp", GeneratedCircuit("return new IntValue(2u) + new IntValue(3u);")))
            {
                Assert.True(File.Exists(compiled.AssemblyPath));
                var assembly = Assembly.LoadFrom(compiled.AssemblyPath);
                var circuitType = assembly.GetType("Generated.Circuit");
                Assert.Equal("CircuitBase", circuitType.BaseType.Name);
                Assert.NotNull(circuitType.GetMethod("Sum"));
            }
        }

        [Fact]
        public void ACompileErrorIsReportedAndNoAssemblyIsMade()
        {
            InternalCompilerErrorEventArgs reported = null;
            var e = Assert.Throws<XJEaseException>(() => Compile(m_dir, "error.xjp", GeneratedCircuit("return undefinedName;"), a => reported = a));
            Assert.Equal("Internal error. Unable to compile output assembly.", e.Message);
            Assert.NotNull(reported);
        }

        [Fact]
        public void TheBuiltinFunctionsAreCreatedInTheGlobalScope()
        {
            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "builtins.xjp"))
            using (var apis = new ExternalApis(project))
            using (var unit = new CompileUnit(io, "builtins.xjp", apis))
            {
                var symbols = new SymbolTable(project);
                symbols.CreateBuiltins(new CircuitCodeGenerator(symbols, unit, "builtins.xj"));
                Assert.Equal(Visibility.Global, symbols.FindFunction("FCLOSE").Single().Visibility);
            }
        }

        private void BuildLibrary(string name, string source, params string[] references)
        {
            var library = CSharpCompilation.Create(name, new[] { CSharpSyntaxTree.ParseText(source) },
                new[] { typeof(object).Assembly.Location }.Concat(references.Select(r => Path.Combine(m_dir, r + ".dll")))
                    .Select(r => Microsoft.CodeAnalysis.MetadataReference.CreateFromFile(r)),
                new CSharpCompilationOptions(Microsoft.CodeAnalysis.OutputKind.DynamicallyLinkedLibrary));
            Assert.True(library.Emit(Path.Combine(m_dir, name + ".dll")).Success);
        }

        [Fact]
        public void TwoExternalApisThatUseEachOtherAreBothLoaded()
        {
            BuildLibrary("First", "public static class First { public static int One() { return 1; } }");
            BuildLibrary("Second", "public static class Second { public static int Two() { return First.One() + 1; } }", "First");
            BuildLibrary("First", "public static class First { public static int One() { return 1; } public static int Three() { return Second.Two() + 1; } }", "Second");

            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "api.xjp"))
            using (var apis = new ExternalApis(project))
            {
                ExternalApiDetails first = apis.FindDll(FileLocation.Empty, io, "First.dll");
                Assert.Contains(first.Dependencies, d => Path.GetFileName(d.LoadPath) == "Second.dll");
                Assert.Single(apis.DllList, d => Path.GetFileName(d.LoadPath) == "First.dll");
                Assert.Single(apis.DllList, d => Path.GetFileName(d.LoadPath) == "Second.dll");
            }
        }

        [Fact]
        public void AnExternalApiMethodWhoseTypesDoNotFitTheDeclarationIsACompileError()
        {
            BuildLibrary("api", "using System.Collections.Generic; public static class Api { " +
                "public static string Name(int x) { return null; } public static void Take(List<string[]> x) { } }");

            var io = new BaseIoContext(m_dir);
            using (var project = new Project(io, "api.xjp"))
            using (var apis = new ExternalApis(project))
            {
                ExternalApiDetails dll = apis.FindDll(FileLocation.Empty, io, "api.dll");
                // INT n = Name(INT x): the method returns a string.
                var name = new FunctionDefinition(new FunctionSymbol("Name", inputs: new[] { VariableSymbolFactory.MakeInt("x") }, outputs: new[] { VariableSymbolFactory.MakeInt("n") }));
                var e = Assert.Throws<ExternalApiCompileException>(() => apis.Validate(name, dll, "Api.Name"));
                Assert.Equal("Can not convert between XJEase type INT and external API type System.String.", e.Message);
                // Take(STRING[] x): a list of arrays is not supported.
                var take = new FunctionDefinition(new FunctionSymbol("Take", inputs: new[] { VariableSymbolFactory.MakeStringArray("x") }));
                Assert.Throws<ExternalApiCompileException>(() => apis.Validate(take, dll, "Api.Take"));
            }
        }
    }
}
