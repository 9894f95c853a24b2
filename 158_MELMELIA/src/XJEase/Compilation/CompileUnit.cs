/*
 * Gathers generated CodeDom classes into one "Generated" namespace and compiles them, together
 * with generated literal values and resources, into an assembly with Roslyn. Compile renders the
 * CodeDom to C# through WriteCode and parses that text and the literals text into two syntax
 * trees. It references framework, MELMELIA and external API assemblies, then emits to the path of
 * a CompiledAssembly, which it disposes if anything fails. WriteCode can pass the rendered lines
 * through a chain of observable stages that reformat them and add debug annotations. On failure,
 * diagnostics go to the error output and can be dumped to a file. Subscribers to
 * InternalCompilerError also get callbacks that write the code and the diagnostics to a stream.
 */
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.Emit;
using Microsoft.CodeAnalysis.Text;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MELMELIA.Common;
using MELMELIA.Hwif;
using MELMELIA.IO;
using MELMELIA.XJEase.Compilation.ExternalApi;

namespace MELMELIA.XJEase.Compilation
{
	internal class CompileUnit : IDisposable
	{
		/// <summary>
		/// Global switch read by DumpCsharpCode; while it is enabled, dumping happens whatever the
		/// instance setting is.
		/// </summary>
		static readonly BooleanSwitch m_dumpCsharpSwitch = DiagnosticSwitches.Get("dumpCsharp", "Force dumping of generated C# code");
		private readonly CodeCompileUnit m_compileUnit;
		private readonly string          m_melmeliaDllLocation;
		private readonly string          m_projectFileName;
		/// <summary>
		/// Loaded DLLs in this list become extern alias lines in the source and aliased metadata
		/// references, so both must use the same alias.
		/// </summary>
		private readonly ExternalApis    m_externalApis;

		private bool m_dumpCsharp;
		private bool m_isDisposed;

		/// <summary>
		/// True if either the instance flag or the global switch is set, so setting false cannot
		/// turn off a dump forced by the switch.
		/// </summary>
		public bool DumpCsharpCode
		{
			get => m_dumpCsharp || m_dumpCsharpSwitch.Enabled;
			set => m_dumpCsharp = value;
		}

		/// <summary>
		/// Passed as debugFormat to WriteCode when the source for compilation is generated, so
		/// compiled lines get the annotator and debug formatter stages.
		/// </summary>
		public bool EnableDebugging { get; set; }

		public event EventHandler<InternalCompilerErrorEventArgs> InternalCompilerError;

		public CodeNamespace Namespace { get; }

		public RootIoContext IoContext { get; }

		/// <summary>
		/// Names handed out by GetDeviceClassName, used to keep them unique; AddClass does not
		/// record names here.
		/// </summary>
		private readonly HashSet<string> m_deviceClassNames = new HashSet<string>();

		public LiteralValues LiteralValues { get; } = new LiteralValues();
		public LiteralResources LiteralResources { get; } = new LiteralResources();

		public readonly Dictionary<string, string> ProjectPathCache = new Dictionary<string, string>();

		public static readonly string[] FrameworkLinkAssemblies = { "mscorlib.dll", "System.dll", "System.Core.dll" };
		/// <summary>
		/// Resolved against m_melmeliaDllLocation, while the framework list is resolved against the
		/// runtime directory.
		/// </summary>
		static readonly string[] MelmeliaLinkAssembles = { "common.dll", "commoncs.dll", "runtime.dll", "hwif.dll", "pinmap.dll", "xjease.dll" };

		public CompileUnit(RootIoContext ioContext, string projectFileName, ExternalApis externalApis)
		{
			this.IoContext = ioContext;

			m_projectFileName = projectFileName;
			m_externalApis = externalApis;
			// Every generated class sees these imports, including the FileLocation and DriveValue
			// using-aliases.
			this.Namespace = new CodeNamespace( "Generated" );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "System.Collections.Generic" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "System.Linq" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "MELMELIA.Common.XJInteger" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "MELMELIA.Hwif" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "MELMELIA.XJEase.Runtime" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "MELMELIA.XJEase.Target" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "FileLocation = MELMELIA.Common.FileLocation" ) );
			this.Namespace.Imports.Add( new CodeNamespaceImport( "DriveValue = MELMELIA.Common.DriveValue" ) );
			
			m_compileUnit = new CodeCompileUnit();
			m_compileUnit.Namespaces.Add( this.Namespace );

			// Reference paths for the MELMELIA libraries are resolved against this directory when
			// compiling.
			m_melmeliaDllLocation = Melmelia.BinDir;
		}

#region IDisposable Implementation

		public void Dispose()
		{
			Dispose( true );
		}

		protected virtual void Dispose( bool disposing )
		{
			// Only the literal resources hold disposable state; the flag is set even when
			// disposing is false, so a later call releases nothing.
			if ( !m_isDisposed && disposing )
			{
				this.LiteralResources.Dispose();
			}

			m_isDisposed = true;
		}

#endregion

		/// <summary>
		/// Adds a class to the namespace.
		/// </summary>
		/// <param name="class">A device class.</param>
		public void AddClass(CodeTypeDeclaration @class)
		{
			this.Namespace.Types.Add( @class );
		}

		public void RemoveClass(CodeTypeDeclaration @class)
		{
			this.Namespace.Types.Remove( @class );
			// Dropping the name lets GetDeviceClassName hand it out again.
			m_deviceClassNames.Remove( @class.Name );
		}

		public void RemoveClass(string className)
		{
			// Only the first class with a matching name is removed; an unknown name does nothing.
			var cls = this.Namespace.Types.OfType<CodeTypeDeclaration>().FirstOrDefault( c => c.Name == className );
			if ( cls != null )
			{
				RemoveClass( cls );
			}
		}

		public string GetDeviceClassName(string filename)
		{
			string name = Path.GetFileNameWithoutExtension( filename );
			string id = CodeGenerator.EscapeIdentifierChars( name );
			// Accepts a first character that is an underscore or a letter. For example, "2wire"
			// gets "_2wire", and "counter" becomes "Counter" if escaping leaves it unchanged.
			if ( !Regex.IsMatch( id, @"^[_\p{Ll}\p{Lu}\p{Lt}]" ) )
			{
				// Is not a valid C# identifier
				id = $"_{id}";
			}
			else if ( char.IsLower( id[ 0 ] ) )
			{
				// Convert device name to upper camel case
				id = $"{char.ToUpperInvariant( id[ 0 ] )}{id.Substring( 1 )}";
			}

			// If the candidate is already taken, GetUniqueName supplies another one; the result is
			// recorded, so repeated calls for the same file return different names.
			string result = CodeGenerator.GetUniqueName( id, n => m_deviceClassNames.Contains( n ) );

			m_deviceClassNames.Add( result );

			return result;
		}

		/// <summary>
		/// Writes the generated C# code to the specified <see cref="TextWriter">TextWriter</see>.
		/// </summary>
		/// <param name="output">The output for the generated C# code.</param>
		/// <param name="fixupLines">If true original lines from the XJEase file are inserted where appropriate in the output.</param>
		/// <param name="debugFormat">Indicates whether lines have to be in a special format to support debugging.</param>
		public void WriteCode( TextWriter output, bool fixupLines = true, bool debugFormat = false)
		{
			if (fixupLines | debugFormat)
			{
				using ( var formatter = new ObservableTextWriter() )
				{
					// Stages are chained onto the formatter and subscribed to output before
					// WriteCodeCore writes anything, so every written line passes through the
					// whole chain.
					IObservable<string> compiledLines = BuildPipeline( formatter );
					if ( fixupLines )
					{
						var lineFormatter = new CodeLineFormatter();
						// Line fixup runs first, and source annotation and debug formatting run
						// after it, in that order.
						compiledLines = BuildPipeline( compiledLines, lineFormatter );
					}

					if ( debugFormat )
					{
						var annotator = new CodeSourceAnnotator( this.IoContext );
						var debugFormatter = new CodeDebugFormatter();
						compiledLines = BuildPipeline( compiledLines, annotator, debugFormatter );
					}

					// Each line that leaves the last stage is written to output as its own line.
					compiledLines.Subscribe( output.WriteLine );

					WriteCodeCore( formatter );
				}
			}
			else
			{
				WriteCodeCore( output );
			}

		}

		void WriteCodeCore(TextWriter output)
		{
			using ( var provider = CodeDomProvider.CreateProvider( "CSharp" ) )
			{
				/* The aliases need to be declared before any usings */
				foreach ( ExternalApiDetails linkAssembly in
					m_externalApis.DllList.Where( d => d.IsLoaded ) )
				{
					output.WriteLine( "extern alias {0};", linkAssembly.Alias );
				}

				provider.GenerateCodeFromCompileUnit( m_compileUnit, output, CSharpGenerator.CodeOptions );
			}
		}

		/// <summary>
		/// Dumps the generated C# code to a file ending .csgen in the project directory.
		/// </summary>
		void DumpGeneratedCode()
		{
			// The dump goes next to the project file under the same name with the extension
			// replaced, and any earlier dump is overwritten.
			var path = Path.ChangeExtension( m_projectFileName, ".csgen" );
			using ( Stream stream = IoContext.Open( path, FileMode.Create, FileAccess.Write ) )
			using ( var writer = new StreamWriter( stream, Encoding.UTF8 ) )
			{
				WriteCode( writer, true, true );
			}
		}

		/// <summary>
		/// Calls to this method are removed in non-DEBUG builds. It writes the raw code without
		/// debug formatting, then the literals text between separator lines.
		/// </summary>
		[Conditional("DEBUG")]
		void DumpRawGeneratedCode()
		{
			var path = Path.ChangeExtension( m_projectFileName, ".csraw" );
			using ( Stream stream = IoContext.Open( path, FileMode.Create, FileAccess.Write ) )
			using ( var writer = new StreamWriter( stream, Encoding.UTF8 ) )
			{
				WriteCode( writer, true, false );
				writer.WriteLine();
				writer.WriteLine("// " + new string('=', 80));
				
				var literalCode = this.LiteralValues.GenerateText();
				writer.Write( literalCode );

				writer.WriteLine();
				writer.WriteLine("// " + new string('=', 80));
			}
		}

		void DumpErrors(IEnumerable<Diagnostic> diagnostics)
		{
			var path = Path.ChangeExtension( m_projectFileName, ".cserrors" );
			using ( Stream stream = IoContext.Open( path, FileMode.Create, FileAccess.Write ) )
			using ( var writer = new StreamWriter( stream, Encoding.UTF8 ) )
			{
				foreach ( Diagnostic diag in diagnostics )
				{
					writer.WriteLine( diag.ToString() );
				}
			}
		}

		private IObservable<string> BuildPipeline( IObservable<string> source
			, params ISourcePipelineStage[] blocks )
		{
			// Each stage subscribes to the current end and then becomes the new end. Source→A→B
			// returns B, and with no stages the source itself is returned.
			IObservable<string> end = source;
			foreach ( var block in blocks )
			{
				end.Subscribe( block );
				end = block;
			}

			return end;
		}

		/// <summary>
		/// Compiles the CodeDom into a dynamically loaded assembly.
		/// </summary>
		/// <returns>A compiled assembly. Dispose this to release the assembly.</returns>
		public CompiledAssembly Compile( CancellationToken cancellationToken )
		{
			cancellationToken.ThrowIfCancellationRequested();

			bool success = false;
			// Created before any work so that the success flag can dispose it on any exception,
			// including cancellation.
			var compiled = CompiledAssembly.Create( this.IoContext.GetFullPath( m_projectFileName ) );
			try
			{
				if ( DumpCsharpCode )
				{
					DumpGeneratedCode();
				}

				// A null result from Compile leaves resources null, and Emit then embeds no
				// manifest resources; otherwise each pair becomes a public resource.
				var resources = 
					this.LiteralResources.Compile()
					?.Select( i => new ResourceDescription( i.Item1, i.Item2, true ) );

				cancellationToken.ThrowIfCancellationRequested();

				string assemblyFile = compiled.AssemblyPath;
				string pdbFile = Path.DirectorySeparatorChar == '\\' ? Path.ChangeExtension( assemblyFile, ".pdb" ) : null; // the Windows PDB writer is not there off Windows
				var csharpCompilation = CSharpCompilation.Create( 
					  Path.GetFileName( assemblyFile )
					, ParseSyntaxTrees( cancellationToken )
					, this.GetReferenceAssemblies()
					, GetCompilerOptions()
				);

				cancellationToken.ThrowIfCancellationRequested();

				// Emit takes the same token, so cancellation can also stop emission.
				EmitResult result = csharpCompilation.Emit( compiled.AssemblyPath, pdbFile, cancellationToken: cancellationToken, manifestResources: resources );
				if ( !result.Success )
				{
					HandleCompilationFailure( result );

					// Diagnostics have already been reported and the event raised before this
					// exception is thrown.
					throw new XJEaseException(
						"Internal error. Unable to compile output assembly." );
				}

				success = true;
				return compiled;
			}
			finally
			{
				if ( !success )
				{
					compiled.Dispose();
				}
			}
		}

		SyntaxTree[] ParseSyntaxTrees( CancellationToken cancellationToken )
		{
			var parseOptions = GetParseOptions();

			// The main code and the literals are parsed separately; the names generated.cs and
			// literals.cs identify them in diagnostics.
			var source     = this.GenerateMainSourceText();
			var literals   = SourceText.From( this.LiteralValues.GenerateText(), Encoding.UTF8 );

			return new[]
			{
				SyntaxFactory.ParseSyntaxTree( source, parseOptions, "generated.cs", cancellationToken )
			,   SyntaxFactory.ParseSyntaxTree( literals, parseOptions, "literals.cs", cancellationToken )
			};
		}

		SourceText GenerateMainSourceText()
		{
			using ( var ms = new MemoryStream() )
			{
				// leaveOpen keeps the stream usable after disposing the writer flushes it.
				// GetBuffer avoids a copy, but only the first Length bytes are valid.
				using ( var writer = new StreamWriter( ms, Encoding.UTF8, 4096, leaveOpen: true ) )
				{
					WriteCode( writer, true, this.EnableDebugging );
				}

				return SourceText.From( ms.GetBuffer(), (int)ms.Length, Encoding.UTF8,
					canBeEmbedded: false );
			}
		}

		void HandleCompilationFailure( EmitResult result )
		{
			if ( DumpCsharpCode )
			{
				DumpErrors( result.Diagnostics );
			}

			OutputSource.Error.WriteLine( "Assembly compilation failed:" );
			foreach ( Diagnostic diag in result.Diagnostics )
			{
				OutputSource.Error.WriteLine( diag.ToString() );
			}

			RaiseIceEvent( result.Diagnostics );
		}

		void RaiseIceEvent(IEnumerable<Diagnostic> diagnostics)
		{
			// A local copy is taken, so the handler checked for null is the one that gets invoked.
			EventHandler<InternalCompilerErrorEventArgs> e = this.InternalCompilerError;
			if ( e == null ) return;

			// The first callback writes the code with line fixup and debug formatting, and the
			// second writes each diagnostic. Both go to the stream the subscriber passes in, with
			// IO exceptions wrapped by IoHelpers.
			var args = new InternalCompilerErrorEventArgs(
				f => IoHelpers.WrapIoExceptions( () =>
				{
					using ( var writer = new StreamWriter( f, append: false, encoding: Encoding.UTF8 ) )
					{
						this.WriteCode( writer, true, true );
					}
				} ),
				f => IoHelpers.WrapIoExceptions( () =>
				{
					using ( var writer = new StreamWriter( f, append: false, encoding: Encoding.UTF8 ) )
					{
						foreach ( Diagnostic diag in diagnostics )
						{
							writer.WriteLine( diag );
						}
					}
				} )
			);

			e( this, args );
		}

		private IEnumerable<MetadataReference> GetReferenceAssemblies()
		{
			return this.GetReferenceAssemblyPaths()
				.Select( f => MetadataReference.CreateFromFile( f ) )
				.Concat( this.GetExternalApiReferences() );
		}

		private IEnumerable<string> GetReferenceAssemblyPaths()
		{
			// The framework assemblies are taken from the directory of the runtime this process is
			// running on.
			string frameworkDir = System.Runtime.InteropServices.RuntimeEnvironment.GetRuntimeDirectory();
			foreach ( string assembly in FrameworkLinkAssemblies )
			{
				yield return Path.Combine( frameworkDir, assembly );
			}

			// The executing assembly is referenced too, so generated code can use its types.
			yield return Assembly.GetExecutingAssembly().Location;

			foreach ( string assembly in MelmeliaLinkAssembles )
			{
				yield return Path.Combine( m_melmeliaDllLocation, assembly );
			}
		}

		private static CSharpParseOptions GetParseOptions()
		{
			// Generated code is parsed as C# 7, and doc comments are not processed.
			return CSharpParseOptions.Default
				.WithLanguageVersion( LanguageVersion.CSharp7 )
				.WithDocumentationMode( DocumentationMode.None );
		}

		private static CSharpCompilationOptions GetCompilerOptions()
		{
			// Debug optimisation is used, and the platform follows the bitness of the current
			// process so the emitted assembly can be loaded into it.
			var options = new CSharpCompilationOptions( outputKind: OutputKind.DynamicallyLinkedLibrary );
			options = options.WithOptimizationLevel( OptimizationLevel.Debug );

			options = options.WithPlatform( Environment.Is64BitProcess
				? Platform.X64 : Platform.X86 );

			return options;
		}

		private IEnumerable<MetadataReference> GetExternalApiReferences()
		{
			var directReferences = m_externalApis.DllList
				.Where( d => d.IsLoaded )
				.Select( d => MetadataReference.CreateFromFile( d.LoadPath ).WithAliases( new[] { d.Alias } ) );

			// GAC dependencies of every API, skipping those whose file names are already in
			// FrameworkLinkAssemblies and removing duplicates, are referenced without aliases.
			var transitiveDependencies = m_externalApis.DllList
				.SelectMany( api => api.Dependencies )
				.Where( api => api.InGac && !FrameworkLinkAssemblies.Contains( Path.GetFileName( api.LoadPath ), PathUtils.PathComparer ) )
				.Distinct()
				.Select( dep => MetadataReference.CreateFromFile( dep.LoadPath ) );

			// Non-GAC dependencies are grouped so that one reference carries the aliases of every
			// API that needs it. If APIs A and B both depend on X, a single X reference gets both
			// of their aliases.
			var transative2 = m_externalApis.DllList
				.SelectMany( api => api.Dependencies.Where( d => !d.InGac ).Select( dep => (
					api, dep ) ) )
				.GroupBy( x => x.dep )
				.Select( g => MetadataReference.CreateFromFile( g.Key.LoadPath ).WithAliases( g.Select( x => x.api.Alias ) ) );

			return directReferences
				.Concat( transitiveDependencies )
				.Concat( transative2 );
		}
	}
}
