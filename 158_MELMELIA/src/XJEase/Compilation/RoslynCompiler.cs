/*
 * Warms up the Roslyn C# compiler by compiling a tiny class into a temporary directory on a
 * background task. Only the first Startup call starts it.
 */
using System.Threading.Tasks;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

using MELMELIA.Common;

namespace MELMELIA.XJEase.Compilation
{
    static class RoslynCompiler
    {
        public static void Startup()
        {
            if (m_started == false)
            {
                m_started = true;
                CompileSimpleCSharpProjectInBackground();
            }
        }

        private static void CompileSimpleCSharpProjectInBackground()
        {
            Task.Run(() =>
            {
                try
                {
                    using var tempDir = new TempDir();

                    var options = new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary);
                    var parseOptions = CSharpParseOptions.Default;

                    // References only the core library that holds System.Object, which is enough
                    // for the sample class.
                    var referencePath = typeof(object).Assembly.Location;
                    var reference = MetadataReference.CreateFromFile(referencePath);

                    string sourceCode = @"public class FooClass { public string Execute() { return ""output!"";}}";
                    var syntaxTree = CSharpSyntaxTree.ParseText(sourceCode, parseOptions, "startup.cs");

                    var compilation = CSharpCompilation.Create(
                        "test.dll", new[] { syntaxTree }, new[] { reference }, options);

                    // The emit result is not examined, and the output goes only to the temporary
                    // directory. Any exception is caught and ignored, so it never reaches the
                    // caller.
                    var emitResult = compilation.Emit(tempDir.GetPath("test.dll"));
                }
                catch
                {
                }
            });
        }

        static bool m_started = false;
    }
}
