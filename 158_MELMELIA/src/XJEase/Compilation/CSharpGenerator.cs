/*
 * Renders single CodeDom expressions or statements as C# text into a TextWriter. It uses shared
 * formatting options (block braces, tab indents, blank lines between members), which CompileUnit
 * also uses when it renders whole compile units.
 */
using System.CodeDom.Compiler;
using System.IO;

namespace MELMELIA.XJEase.Compilation
{
	internal static class CSharpGenerator
	{
		public static readonly CodeGeneratorOptions CodeOptions = new CodeGeneratorOptions
		{
			BracingStyle = "Block",
			BlankLinesBetweenMembers = true,
			IndentString = "\t",
		};

		public static void WriteExpression(System.CodeDom.CodeExpression expression, TextWriter output)
		{
			// A fresh C# provider is created and disposed on every call, so no provider state
			// carries over between calls.
			using ( CodeDomProvider provider = CodeDomProvider.CreateProvider( "CSharp" ) )
			{
				provider.GenerateCodeFromExpression( expression, output, CodeOptions );
			}
		}

		public static void WriteStatement(System.CodeDom.CodeStatement stmt, TextWriter output)
		{
			using ( CodeDomProvider provider = CodeDomProvider.CreateProvider( "CSharp" ) )
			{
				provider.GenerateCodeFromStatement( stmt, output, CodeOptions );
			}
		}
	}
}
