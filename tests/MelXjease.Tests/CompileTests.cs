using System;
using System.CodeDom;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase;
using MELMELIA.XJEase.Compilation;
using MELMELIA.XJEase.Compilation.ExternalApi;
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
    }
}
