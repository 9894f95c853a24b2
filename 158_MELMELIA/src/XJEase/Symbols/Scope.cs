/*
 * Builds a tree of nested scopes for one program, each created from a start location that carries
 * the main file name plus an innermost included file and line. Each scope owns the functions,
 * variables and busses declared at its own Visibility level, and records call sites, variable
 * references and file uses. Adds whose visibility is below this scope's Level climb through Parent
 * until they reach the scope of equal level. Name lookups search this scope and then its
 * ancestors, while FindScopeForLocation descends through Children by file and line range. The line
 * ranges only work once Close has set EndLine.
 */
using MELMELIA.Common;
using MELMELIA.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MELMELIA.XJEase.Symbols
{
	internal class Scope
	{
		/// <summary>
		/// Functions are grouped by name, so one name can hold several symbols; TryGetValue yields
		/// the whole group.
		/// </summary>
		private readonly FunctionCollection m_functions = new FunctionCollection();
		private readonly Dictionary<string, VariableSymbol> m_variables = new Dictionary<string, VariableSymbol>();
		/// <summary>
		/// These lists are only created on first record; the public properties check
		/// IsValueCreated, so reading an empty scope never allocates.
		/// </summary>
		private readonly Lazy<List<FunctionCallSite>> m_functionCalls = new Lazy<List<FunctionCallSite>>(() => new List<FunctionCallSite>());
		private readonly Lazy<List<VariableReference>> m_variableReferences = new Lazy<List<VariableReference>>(() => new List<VariableReference>());
		private readonly Lazy<List<string>> m_fileUses = new Lazy<List<string>>(() => new List<string>());
		/// <summary>
		/// Stays null until AddBusses reaches this scope, which happens only when Level is
		/// Internal.
		/// </summary>
		private Dictionary<string, VariableSymbol> m_busses;

		public string MainFilename { get; }
		public string Filename { get; }
		public int StartLine { get; }
		public int EndLine { get; private set; }
		public Visibility Level { get; }
		public Scope Parent { get; internal set; }
		public ScopeType Type { get; }
		public List<Scope> Children { get; } = new List<Scope>(0);

		/// <summary>
		/// Yields this scope first, then every descendant depth first in Children order.
		/// </summary>
		public IEnumerable<Scope> Scopes
		{
			get
			{
				yield return this;
				foreach (var scope in Children.SelectMany(c => c.Scopes))
					yield return scope;
			}
		}
		public IEnumerable<FunctionSymbol> Functions => m_functions;
		public IEnumerable<VariableSymbol> Variables => m_variables.Values;
		public IEnumerable<VariableSymbol> Busses => m_busses?.Values ?? Enumerable.Empty<VariableSymbol>();
		public IEnumerable<FunctionCallSite> FunctionCalls =>
			m_functionCalls.IsValueCreated ? m_functionCalls.Value : Enumerable.Empty<FunctionCallSite>();
		public IEnumerable<VariableReference> VariableReferences =>
			m_variableReferences.IsValueCreated ? m_variableReferences.Value : Enumerable.Empty<VariableReference>();
		public IEnumerable<string> FileUses =>
			m_fileUses.IsValueCreated ? m_fileUses.Value : Enumerable.Empty<string>();

		/// <summary>
		/// MainFilename comes from the outer location, while Filename and StartLine come from the
		/// innermost sub-location. EndLine stays 0 until Close is called.
		/// </summary>
		public Scope(FileLocation startLocation, Visibility level, Scope parent, ScopeType type)
		{
			MainFilename = startLocation.FileName;
			var innermost = startLocation.Innermost;
			Filename = innermost.FileName;
			StartLine = (int) innermost.LineNumber;
			Level = level;
			Parent = parent;
			Type = type;
		}

		/// <summary>
		/// True only when the level and type match and the file names and start line equal what the
		/// constructor would derive from startLocation; file names are compared with
		/// PathUtils.PathsEqual.
		/// </summary>
		public bool IsMatch(FileLocation startLocation, Visibility level, ScopeType type)
		{
			if (Level != level)
				return false;
			if (!PathUtils.PathsEqual(MainFilename, startLocation.FileName))
				return false;
			var innermost = startLocation.Innermost;
			if (!PathUtils.PathsEqual(Filename, innermost.FileName))
				return false;
			if (StartLine != (int) innermost.LineNumber)
				return false;
			if (Type != type)
				return false;
			return true;
		}

		/// <summary>
		/// Until this is called, EndLine is 0, so MatchCodeLocation can only match this scope by
		/// line when StartLine is also 0.
		/// </summary>
		public void Close(int endLine)
		{
			EndLine = endLine;
		}

		/// <summary>
		/// A function whose visibility is lower than Level is handed to Parent, repeatedly, until a
		/// scope with the same level stores it. A higher visibility throws.
		/// </summary>
		public void AddFunction(FunctionSymbol function)
		{
			if (function.Visibility > Level)
				throw new ArgumentException($"Can't add function with visibility {function.Visibility} to {Level} scope",
					nameof(function));
			if (function.Visibility == Level)
				m_functions.Add(function);
			else
				Parent.AddFunction(function);
		}

		public void RemoveFunction(FunctionSymbol function)
		{
			if (function.Visibility > Level)
				throw new ArgumentException($"Can't remove function with visibility {function.Visibility} from {Level} scope",
					nameof(function));
			if (function.Visibility == Level)
				m_functions.Remove(function);
			else
				Parent.RemoveFunction(function);
		}

		public void AddVariable(VariableSymbol variable)
		{
			if (variable.Visibility > Level)
				throw new ArgumentException($"Can't add variable with visibility {variable.Visibility} to {Level} scope",
					nameof(variable));
			if (variable.Visibility == Level)
				m_variables.Add(variable.Name, variable);
			else
				Parent.AddVariable(variable);
		}

		/// <summary>
		/// Only an Internal scope stores busses. Deeper scopes forward to Parent, and shallower
		/// ones throw. A duplicate bus name throws from Dictionary.Add.
		/// </summary>
		public void AddBusses(IEnumerable<VariableSymbol> busses)
		{
			if (Level < Visibility.Internal)
				throw new InvalidOperationException("Function calls can only be added to INTERNAL scopes");
			if (Level > Visibility.Internal)
				Parent.AddBusses(busses);
			else
			{
				if (m_busses == null)
					m_busses = new Dictionary<string, VariableSymbol>();
				foreach (var bus in busses)
					m_busses.Add(bus.Name, bus);
			}
		}

		/// <summary>
		/// Takes the first child that matches and recurses into it, so the result is the deepest
		/// matching scope, or this one if no child matches.
		/// </summary>
		public Scope FindScopeForLocation(FileLocation location)
		{
			var child = Children.Find(s => s.MatchCodeLocation(location));
			return child?.FindScopeForLocation(location) ?? this;
		}

		/// <summary>
		/// Within one scope a function wins over a variable of the same name, and only the first
		/// function of the group is returned. Otherwise the search moves to the ancestors, giving
		/// null at the root.
		/// </summary>
		public Symbol FindSymbol(string name)
		{
			if (m_functions.TryGetValue(name, out var matchedFunctions))
				return matchedFunctions.First();
			if (m_variables.TryGetValue(name, out var matchedVariable))
				return matchedVariable;
			return Parent?.FindSymbol(name);
		}

		public IEnumerable<FunctionSymbol> FindFunction(string name)
		{
			if (m_functions.TryGetValue(name, out var matched))
				return matched;
			return Parent?.FindFunction(name) ?? Enumerable.Empty<FunctionSymbol>();
		}

		public VariableSymbol FindVariable(string name)
		{
			if (m_variables.TryGetValue(name, out var matched))
				return matched;
			return Parent?.FindVariable(name);
		}

		/// <summary>
		/// Busses live only at the Internal level: deeper scopes defer to Parent, and shallower
		/// ones have none.
		/// </summary>
		public VariableSymbol FindBus(string name)
		{
			if (Level < Visibility.Internal)
				return null;
			if (Level > Visibility.Internal)
				return Parent.FindBus(name);
			if (m_busses == null)
				return null;
			m_busses.TryGetValue(name, out var matched);
			return matched;
		}

		/// <summary>
		/// Unlike FindFunction, this looks only in the one ancestor whose level equals level and
		/// does not fall back to other levels. A level deeper than this scope gives an empty
		/// result.
		/// </summary>
		public IEnumerable<FunctionSymbol> GetFunction(string name, Visibility level)
		{
			if (level > Level)
				return Enumerable.Empty<FunctionSymbol>();
			if (level == Level)
				return GetFunctionFromThisScope(name);
			if (Parent == null)
				return null;
			return Parent.GetFunction(name, level);
		}

		public VariableSymbol GetVariable(string name, Visibility level)
		{
			if (level > Level)
				return null;
			if (level == Level)
				return GetVariableFromThisScope(name);
			if (Parent == null)
				return null;
			return Parent.GetVariable(name, level);
		}

		/// <summary>
		/// Call sites are stored only in the Local-level scope, and deeper scopes forward them
		/// upward.
		/// </summary>
		public void RecordFunctionCall(FunctionCallSite call)
		{
			if (Level < Visibility.Local)
				throw new InvalidOperationException("Function calls can only be added to LOCAL scopes");
			if (Level > Visibility.Local)
				Parent.RecordFunctionCall(call);
			else
				m_functionCalls.Value.Add(call);
		}

		/// <summary>
		/// Unlike calls, references are kept in whichever scope records them, whatever its level.
		/// </summary>
		public void RecordVariableReference(VariableSymbol symbol, int lineNumber)
		{
			m_variableReferences.Value.Add(new VariableReference(symbol, lineNumber));
		}

		public void RecordFileUse(string filename)
		{
			m_fileUses.Value.Add(filename);
		}

		/// <summary>
		/// Returns this scope or the nearest ancestor whose Level equals visibility. It returns
		/// null when no ancestor has that level or when the level is deeper than this one.
		/// </summary>
		public Scope GetAncestorScope(Visibility visibility)
		{
			if (visibility > Level)
				return null;
			return EnumerateUp().FirstOrDefault(sc => sc.Level == visibility);
		}

		public IEnumerable<Scope> EnumerateUp()
		{
			for (var scope = this; scope != null; scope = scope.Parent)
				yield return scope;
		}

		/// <summary>
		/// Each scope reached is yielded, but its children are visited only while its Level is
		/// below downTo.
		/// </summary>
		public IEnumerable<Scope> EnumerateDown(Visibility downTo = Visibility.Function)
		{
			yield return this;
			if (Level < downTo)
				foreach (var child in Children.SelectMany(c => c.EnumerateDown(downTo)))
					yield return child;
		}

		/// <summary>
		/// Scopes at Function level or deeper also show their line range, for example "(10-20)".
		/// </summary>
		public override string ToString()
		{
			var filename = MainFilename == Filename ? MainFilename : $"{MainFilename}: {Filename}";
			if (Level >= Visibility.Function)
				return $"{filename}({StartLine}-{EndLine}) ({Level})";
			return $"{filename} ({Level})";
		}

		/// <summary>
		/// The location must belong to the same main file. When this scope sits in the main file
		/// itself, a location pointing into an included file matches only an Internal scope.
		/// </summary>
		private bool MatchCodeLocation(FileLocation location)
		{
			if (!PathUtils.PathsEqual(location.FileName, MainFilename))
				return false;
			if (Filename == MainFilename)
			{
				if (location.HasSubLocation)
					return Level == Visibility.Internal;
				else
					return StartLine == 0 || (StartLine <= location.LineNumber && location.LineNumber <= EndLine);
			}
			else
			{
				// For a scope inside an included file, only a location whose sub-location names
				// that file and falls in the line range matches.
				if (location.HasSubLocation)
				{
					var loc2 = location.SubLocation;
					return PathUtils.PathsEqual(loc2.FileName, Filename)
						&& (StartLine == 0 || (StartLine <= loc2.LineNumber && loc2.LineNumber <= EndLine));
				}
				else
					return false;
			}
		}

		private IEnumerable<FunctionSymbol> GetFunctionFromThisScope(string name)
		{
			m_functions.TryGetValue(name, out var funcs);
			return funcs ?? Enumerable.Empty<FunctionSymbol>();
		}

		private VariableSymbol GetVariableFromThisScope(string name)
		{
			m_variables.TryGetValue( name, out var result);
			return result;
		}
	}
}
