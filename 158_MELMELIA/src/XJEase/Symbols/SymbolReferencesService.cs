/*
 * Answers navigation queries over a SymbolTable. It resolves a name at a location through scope
 * lookup, lists every reference to a function or variable, and maps a call statement to the
 * matching function in a device file. The two reference indexes are built from all scopes'
 * recorded call sites and variable references on first use. After that they are kept and never
 * rebuilt.
 */
using MELMELIA.Common;
using MELMELIA.ProjectClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.XJEase.Symbols
{
	internal class SymbolReferencesService : ISymbolReferencesService
	{
		private readonly Project m_project;
		private readonly SymbolTable m_symbols;
		private MultiValueDictionary<FunctionSymbol, ReferenceLocation> m_functionCallIndex;
		private MultiValueDictionary<VariableSymbol, ReferenceLocation> m_variableIndex;

		public SymbolReferencesService(Project project, SymbolTable symbols)
		{
			m_project = project;
			m_symbols = symbols;
		}

		public Symbol ResolveSymbol(string text, FileLocation location)
		{
			var scope = m_symbols.FindScopeForLocation(location);
			return scope.FindSymbol(text);
		}

		/// <summary>
		/// The declaration location always comes first, tagged with the type of the scope that
		/// contains it, followed by the distinct recorded references. Symbols that are neither
		/// functions nor variables yield only their declaration.
		/// </summary>
		public IEnumerable<ReferenceLocation> FindAllReferences(Symbol symbol)
		{
			var scopeType = m_symbols.FindScopeForLocation(symbol.Location).Type;
			return symbol switch
			{
				FunctionSymbol fs => FindAllReferences(fs).Prepend(new ReferenceLocation { Location = symbol.Location, ScopeType = scopeType }),
				VariableSymbol vs => FindAllReferences(vs).Prepend(new ReferenceLocation { Location = symbol.Location, ScopeType = scopeType }),
				_ => new[] { new ReferenceLocation { Location = symbol.Location, ScopeType = scopeType } }
			};
		}

		private IEnumerable<ReferenceLocation> FindAllReferences(FunctionSymbol symbol)
		{
			if (m_functionCallIndex == null)
				m_functionCallIndex = CreateFunctionIndex();
			// Distinct drops entries repeated in the index.
			return m_functionCallIndex[symbol].Distinct();
		}

		private IEnumerable<ReferenceLocation> FindAllReferences(VariableSymbol symbol)
		{
			if (m_variableIndex == null)
				m_variableIndex = CreateVariableIndex();
			return m_variableIndex[symbol].Distinct();
		}

		public FileLocation ResolveCallStatement(FileLocation location, string functionName)
		{
			var activeScope = m_symbols.FindScopeForLocation(location)
				.GetAncestorScope(Visibility.Local);
			if (activeScope is null)
				return FileLocation.Empty;
			var sourceLineNumber = (int)location.Innermost.LineNumber;
			var callSite = activeScope.FunctionCalls
				.Where(c => c.Device != null && (functionName == null || c.FunctionName == functionName))
				.Select(c => (c, Math.Abs(c.Location.Innermost.LineNumber - sourceLineNumber)))
				.OrderBy(x => x.Item2)
				.FirstOrDefault().c;
			if (callSite == null)
				return FileLocation.Empty;
			// The call's device is matched against the project's test devices to find their device
			// file.
			var device = m_project.TestDevices.FirstOrDefault(d => d.NCComponent.Equals(callSite.Device))?.DeviceFile;
			if (device == null)
				return FileLocation.Empty;
			var deviceScope = m_symbols.FindDeviceFileScope(device);
			if (deviceScope == null)
				return FileLocation.Empty;
			// With no name given, the chosen call site's own function name is looked up in the
			// device scope.
			functionName ??= callSite.FunctionName;
			var deviceFunction = deviceScope.FindFunction(functionName).FirstOrDefault();
			return deviceFunction?.Location ?? FileLocation.Empty;
		}

		private MultiValueDictionary<FunctionSymbol, ReferenceLocation> CreateFunctionIndex()
		{
			// Call sites whose resolution state is Unresolved are left out, so each indexed site has
			// a Target.
			var callSites = m_symbols.Scopes
				.SelectMany(sc => sc.FunctionCalls.Select(fc => (fc, new ReferenceLocation { Location = fc.Location, ScopeType = sc.Type })))
				.Where(c => c.fc.ResolvedState != FunctionCallSite.State.Unresolved);
			var index = new MultiValueDictionary<FunctionSymbol, ReferenceLocation>();
			foreach (var (fc, r) in callSites)
			{
				var target = fc.Target;
				index.Add(target, r);
			}

			return index;
		}

		/// <summary>
		/// Each recorded reference becomes one index entry under its variable symbol, with its
		/// location built by ToReferenceLocation.
		/// </summary>
		private MultiValueDictionary<VariableSymbol, ReferenceLocation> CreateVariableIndex()
		{
			var varRefs = m_symbols.Scopes
				.SelectMany(sc => sc.VariableReferences, (sc, @ref) => (@ref.Symbol, loc: ToReferenceLocation(sc, @ref)));
			var index = new MultiValueDictionary<VariableSymbol, ReferenceLocation>();
			foreach (var (vr, r) in varRefs)
			{
				index.Add(vr, r);
			}

			return index;
		}

		internal static ReferenceLocation ToReferenceLocation(Scope scope, VariableReference @ref)
		{
			var userLoc = new FileLocation(scope.Filename, (uint)@ref.LineNumber);
			if (scope.Filename != scope.MainFilename)
			{
				return new ReferenceLocation
				{
					Location = new FileLocation(scope.MainFilename).WithSubLocation(in userLoc),
					ScopeType = scope.Type
				};
			}
			else
			{
				return new ReferenceLocation { Location = userLoc, ScopeType = scope.Type };
			}
		}
	}
}
