using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Symbols
{

	/// <summary>
	/// Interface from code environment to XJEase compiler/interpreter.
	/// </summary>
	public interface ISymbolTable : ITestFunctions
	{
		/// <summary>The set of global variables.</summary>
		[NotNull]
		IEnumerable<VariableSymbol> GlobalVariables { get; }

		/// <summary>The set of XJEase functions accessible from a given set of input files. Static
		/// functions in defineFile are ignored.</summary>
		[NotNull]
		IEnumerable<FunctionSymbol> GetAccessibleFunctions(String mainFile, String defineFile);

		/// <summary>The set of functions reachable from a specific source file.</summary>
		[NotNull]
		IEnumerable<FunctionSymbol> GetFunctions(String filename);

		/// <summary>The set of Trst functions.</summary>
		[NotNull]
		IEnumerable<FunctionSymbol> GetTrstFunctions();
	}
}
