using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Runner;
using MELMELIA.Collections;
using MELMELIA.XJEase.Engine;

namespace MELMELIA.XJEase.Symbols
{
	/// <summary>
	/// Wrapper around a portion of a project's compiled symbol table which allows for consumer-appropriate querying
	/// of the project symbols.
	/// </summary>
	public partial class SymbolTableQuery : ISymbolTableQuery, ITestFunctions
	{
		private readonly Project m_project;
		private readonly SymbolTable m_symbols;
		private readonly TestDeviceCollection m_testDevices;
		private readonly MultiValueDictionary<NCComponent, DeviceCompileState> m_variantDevices;

		internal SymbolTableQuery(Project project, SymbolTable symbols, TestDeviceCollection testDevices, MultiValueDictionary<NCComponent, DeviceCompileState> variantDevices)
		{
			m_project = project;
			m_symbols = symbols;
			m_testDevices = testDevices;
			m_variantDevices = variantDevices;
		}

		/// <summary>
		/// Accesses non-constant global symbols in the XJEase script.
		/// </summary>
		public IEnumerable<VariableSymbol> GlobalVariables => m_symbols.GlobalScope.Variables.Where(v => m_typeCheck(v) && !m_constantCheck(v) && !m_builtinReadonlyCheck(v));

		/// <summary>
		/// DEPRECATED. This member is only included for backwards compatability with non-symbol code.
		/// </summary>
		public IEnumerable<VariableSymbol> GlobalVariablesIncludeBuiltinReadonly => m_symbols.GlobalScope.Variables.Where(v => m_typeCheck(v) && !m_constantCheck(v));

		/// <summary>
		/// All global symbols made in device files designated for device-code access.
		/// </summary>
		public IEnumerable<DeviceVariableSymbol> DeviceFileGlobals
		{
			get
			{
				List<DeviceFile> allFiles = m_project.DeviceFiles.Concat(m_project.GetAllVariantTestDevices().Select(td => td.DeviceFile)).Distinct().ToList();
				// Each global belongs to one device file, so it is matched to that file by full
				// path. First throws if no project or variant device file has that path. Every
				// device and variant device of the file gets its own symbol.
				return GetDeviceFileGlobalSymbols().SelectMany(sym => CreateAllDeviceSymbolsForSymbol(allFiles.First(f => f.FullPath == sym.Location.FileName), sym));
			}
		}

		/// <summary>
		/// Creates all device-specific symbols from a given symbol for a device file.
		/// </summary>
		internal static IEnumerable<DeviceVariableSymbol> CreateAllDeviceSymbolsForSymbol(DeviceFile file, VariableSymbol sym)
		{
			return file.Devices.Concat(file.VariantDevices).Distinct().Select(device => new DeviceVariableSymbol(sym, device));
		}

		private IEnumerable<VariableSymbol> GetDeviceFileGlobalSymbols()
		{
			return m_symbols.GlobalScope.Children
				.Where(s => s.Type == ScopeType.Device)
				.SelectMany(s => s.Variables)
				.Where(v => m_typeCheck(v) && m_deviceAccessCheck(v));
		}

		/// <summary>
		/// Gets all globals both device-independent and device-specific.
		/// </summary>
		public IEnumerable<DeviceVariableSymbol> AllGlobals => GlobalVariables.Select(g => new DeviceVariableSymbol(g, null)).Concat(DeviceFileGlobals);

		/// <summary>
		/// Checks to see whether a test function exists in the script.
		/// </summary>
		/// <param name="testFunction">The function to check.</param>
		/// <param name="location">An output containing the location that the function is declared in.</param>
		/// <param name="parameterCount">An output containing the number of parameters that the function is declared with.</param>
		/// <returns>True if the function is declared in the script, else false.</returns>
		public bool TestFunctionExists(RunnerTestFunction testFunction, out FileLocation location, out int parameterCount)
		{
			var symbol = ResolveTestFunction(testFunction);

			if (symbol == null)
			{
				location = FileLocation.Empty;
				parameterCount = 0;
				return false;
			}

			location = symbol.Location;
			parameterCount = symbol.Inputs.Count;
			return true;
		}

		/// <summary>
		/// Validates the number and types of arguments passed to a test function.
		/// </summary>
		/// <param name="testFunction">The test function being used.</param>
		/// <param name="arguments">The actual arguments to the call.</param>
		/// <returns>An enumerator of any errors identified while validating the call.</returns>
		public IEnumerable<Error> ValidateArguments(RunnerTestFunction testFunction, IList<TestFunctionArgument> arguments)
		{
			var foundFunction = ResolveTestFunction(testFunction);

			// An unresolved function gives no errors here. Whether the function exists is checked
			// through TestFunctionExists.
			if (foundFunction == null)
				yield break;

			// A count mismatch stops here, so the per-parameter loop below never indexes past the
			// end of arguments.
			if (foundFunction.Inputs.Count != arguments.Count)
			{ 
				var error = FormattableMessage.Construct(
					$"Incorrect number of arguments to test function '{foundFunction.Name}'. ",
					$"The function has {foundFunction.Inputs.Count} parameter{SymbolTableQuery.Pluralize(foundFunction.Inputs.Count)}, ",
					$"but {arguments.Count} argument{SymbolTableQuery.Pluralize(arguments.Count)} provided.");

				yield return new Error(error);
				yield break;
			}

			// Each mismatched parameter gives its own error, so one call can yield several.
			// Positions in the message start at 1.
			for (int i = 0; i < foundFunction.Inputs.Count; i++)
			{
				var argType = arguments[i].Type.ToXJEaseType();
				var paramType = foundFunction.Inputs[i].Type;
				if (argType != paramType)
				{
					var error = FormattableMessage.Construct(
						$"Incorrect argument type for parameter {i + 1} of test function '{foundFunction.Name}'. ",
						$"Parameter is of type {paramType.GetOutputFormat()}, but the argument provided is of type {argType.GetOutputFormat()}.");

					yield return new Error(error);
				}
			}
		}

		/// <summary>
		/// Gets all functions in a given scene that are accessible from a source location assuming that this location
		/// is valid for some subroutine call or definition.
		/// </summary>
		/// <param name="location">The location to query for.</param>
		/// <returns>The list of accessible functions.</returns>
		public IEnumerable<FunctionSymbol> GetAccessibleFunctions(FileLocation location)
		{
			var scene = m_symbols.FindScopeForLocation(location);
			var accessibleFunctions = scene.EnumerateUp().SelectMany(sc => sc.Functions);

			// Global scene is guaranteed to be hit multiple times, so filter out duplicates.
			return accessibleFunctions.Distinct(FunctionSymbolNameComparer);
		}

		/// <summary>
		/// Gets all variables in a given scene that are accessible from a source location assuming that this location
		/// is valid for some subroutine call or definition.
		/// </summary>
		/// <param name="location">The location to query for.</param>
		/// <returns>The list of accessible variables.</returns>
		public IEnumerable<VariableSymbol> GetAccessibleVariables(FileLocation location)
		{
			// Global scene is guaranteed to be hit multiple times, so filter out duplicates.
			var innermostScope = m_symbols.FindScopeForLocation(location);
			var accessibleIncludes = FindAccessibleIncludes(innermostScope, location);
			var accessibleVariables = innermostScope.EnumerateUp().SelectMany((scope) => {
				   // Variables are filtered by include only in Internal scopes, and in Global
				   // scopes when the location is inside a function. A variable from an include is
				   // visible only if that file was included before the location. Other scopes give
				   // all their variables.
				   if (scope.Level == Visibility.Internal || (innermostScope.Level == Visibility.Function && scope.Level == Visibility.Global)) 
				   {
					   return scope.Variables.Where(f => f.Location.HasSubLocation ? accessibleIncludes.Contains(f.Location.SubLocation.FileName) : true);
				   }
				   else
				   {
					   return scope.Variables;
				   }
			   });
			// Names are compared ordinally and Distinct keeps the first one it meets. Walking up
			// from the innermost scope, an inner variable hides an outer one with the same name.
			return accessibleVariables.Distinct(VariableSymbolNameComparer);
		}

		/// <summary>
		/// Finds all files that are included (either directly or indirectly) at a given location
		/// </summary>
		/// <param name="innermostScope">The innermost scope covering the location</param>
		/// <param name="location">The location to find accessible includes for</param>
		/// <returns>A HashSet containing all files included (either directly or indirectly) at the given location. The HashSet comparer ignores case and is aware of unix and windows file separators.</returns>
		private HashSet<string> FindAccessibleIncludes(Scope innermostScope, FileLocation location)
		{
			// The set compares paths with PathUtils.PathComparer, so Contains matches whatever
			// path form it accepts.
			var foundIncludes = new HashSet<string>(PathUtils.PathComparer);
			// Only the nearest Internal scope above the location is used for the include walk.
			var internalScope = innermostScope.EnumerateUp().FirstOrDefault(sc => sc.Level == Visibility.Internal);

			// add nothing to the list if we're not in a function
			if (internalScope == null) { return foundIncludes; }
			
			// add all children scopes until we reach the same line as where we currently are - children will always be ordered by location, so this works
			foreach (var childScope in internalScope.Children)
			{
				// internal functions can be performed by calling files too
				if (!PathUtils.PathsEqual(childScope.MainFilename,childScope.Filename))
				{
					foundIncludes.Add(childScope.Filename);
				}
				// Without a sub-location, only the first child scope is taken into account.
				if (!location.HasSubLocation) { break; }
				// Children are in source order, so the walk stops at the file that holds the
				// location. That file is still added to the set.
				if (PathUtils.PathsEqual(location.SubLocation.FileName, childScope.Filename)) { break; }
			}
			return foundIncludes;
		}

		/// <summary>
		/// Finds a bus declared in a device file scene that corresponds to the given name.
		/// </summary>
		/// <param name="busName">The bus name to search for.</param>
		/// <param name="deviceFileLocation">The location of the device file scene to search for the bus in.</param>
		/// <returns>The corresponding bus name. Null if not found</returns>
		public VariableSymbol FindBus(string busName, FileLocation deviceFileLocation)
		{
			var deviceFileScene = m_symbols.FindScopeForLocation(deviceFileLocation);
			// If no scope covers the location, the result is null rather than an exception.
			return deviceFileScene?.FindBus(busName);
		}

		/// <summary>
		/// Gets all functions in a given file, excluding builtin functions other than testlists.
		/// </summary>
		/// <param name="filename">The file containing the functions to retrieve.</param>
		/// <returns>The functions in the given file.</returns>
		public IEnumerable<FunctionSymbol> GetFunctions(string filename)
		{
			// Builtin functions other than testlists are left out, and so are functions below
			// Local visibility.
			return GetFunctions(filename, Visibility.Local).Where(f => {
				var builtin = f as BuiltinFunctionSymbol;
				return builtin == null || builtin.IsTestListFunction;
			});
		}

		/// <summary>
		/// Gets all potential test functions in a given file as xjease function properties. Does not include the testlists.
		/// NOTE: the required expect and options group names are resolved as part of this enumeration.
		/// </summary>
		/// <param name="filename">The file containing the functions to retrieve.</param>
		/// <returns>The potential test functions in the given file.</returns>
		public IEnumerable<XJEaseFunctionProperties> GetPotentialTestFunctions(string filename)
		{
			// The search goes down to Function visibility, so functions in nested scopes of the
			// file are included as well.
			var accessibleFunctions = GetFunctions(filename, Visibility.Function);
			return accessibleFunctions.Where(f => f.PotentialTestFunction).Select(f => {
				// A filename is stored only when the function name alone would be ambiguous across
				// a device's variants.
				var requiresFilename = RequiresFilenameToResolve(f, filename) ? filename : null;
				return new XJEaseFunctionProperties(f.Name, f.IsTaggedTestFunction, f.IsDefault, f.TaggedGroupName, f.TaggedDescription, f.TaggedDevices, requiresFilename);
			});
		}

		/// <summary>
		/// All functions in the main device file that are also TRST functions.
		/// </summary>
		public IEnumerable<FunctionSymbol> TrstFunctions => GetFunctions(m_symbols.GlobalScope.MainFilename, Visibility.Internal).Where(f => f.IsTrstFunction);

		/// <summary>
		/// All functions in the main device file that are also post test functions.
		/// </summary>
		public IEnumerable<string> PostFunctionFunctions => GetFunctions(m_symbols.GlobalScope.MainFilename, Visibility.Internal).Where(f => f.IsPostTestFunction).Select(f => f.Name);

		/// <summary>
		/// All post testing functions in the script.
		/// </summary>
		public IEnumerable<string> PostTestingFunctions => PostFunctionFunctions;

		/// <summary>
		/// All test functions declared in the script. This contains both builtin/circuit test functions as well as test functions
		/// declared in device files.
		/// </summary>
		public IEnumerable<RunnerTestFunction> AvailableTestFunctions
		{
			get
			{
				foreach (RunnerTestFunction function in GetAllTestFunctions())
				{
					// Each function is resolved against the project just before it is yielded. The
					// work is repeated on every enumeration.
					function.Resolve(m_project);
					yield return function;
				}
			}
		}

		/// <summary>
		/// This query will always resolve variants as part of it. Prefer this method over the <see cref="ITestFunctions"/> version of this method,
		/// which didn't have the capability to handle variant logic.
		/// </summary>
		/// <param name="testFunction">The test function to lookup.</param>
		/// <returns>The matching function's function symbol.</returns>
		public FunctionSymbol ResolveTestFunction(RunnerTestFunction testFunction)
		{
			// The visitor picks the lookup by kind: a circuit function is found in global scope, a
			// device function in its device's files, variants included. Any other kind leaves the
			// result at its default.
			var visitor = new FuncRunnerTestFunctionVisitor<FunctionSymbol>(FindCircuitTestFunction, FindDeviceTestFunction);
			testFunction.Visit(visitor);
			return visitor.Result;
		}

		/// <summary>
		/// Determines whether or not a given test function requires a filename to resolve correctly, or
		/// whether it resolves unambiguously from anywhere within the script.
		/// </summary>
		/// <param name="function">The function to check.</param>
		/// <returns>True if a filename is required (because there are multiple definitions with the same name),
		/// or false if resolution is unambiguous (because the function is unique).</returns>
		public bool RequiresFilenameToResolve(RunnerTestFunction function)
		{
			var dtf = function as DeviceTestFunction;

			if (dtf == null)
				return false;

			// True only when more than one compile state of the component defines a potential test
			// function with this name. An unresolved device has no states, so the count is zero
			// and this returns false.
			return FindDeviceCompileStates(dtf.Device).Count(x => FindMatchingTestFunctionSymbol(x.Device.DeviceFile, dtf.Function) != null) > 1;
		}

		/// <remarks>
		/// V1xj: In 1.x device files were directly linked with device names. This is no longer the case and both can be freely renamed.
		/// Since we don't have a way to identify the individual device instance under test for a particular device type, for the time
		/// being we check only the filename in question to determine availability of the relevant function and disregard variant devices
		/// if present.
		/// </remarks>
		private bool FilenameMatches(DeviceCompileState state, string filename)
		{
			return PathUtils.PathsEqual(state.Device.Filename.ProjectFileName, filename);
		}

		/// <summary>
		/// Gets all files which testing functions are defined in.
		/// </summary>
		/// <returns>The files containing test functions.</returns>
		public IEnumerable<string> GetSuggestedFiles()
		{
			return GetSuggestedFilesInScopes(m_symbols.GlobalScope.EnumerateDown(Visibility.Function));
		}

		/// <summary>
		/// Gets all files which testing functions are defined in, filtered by a device name.
		/// </summary>
		/// <param name="deviceFileName">The device name to filter by.</param>
		/// <returns>The files containing test functions.</returns>
		public IEnumerable<string> GetSuggestedFilesForDevice(string deviceFileName)
		{
			var childScopes = m_symbols
				.GlobalScope
				.EnumerateDown(Visibility.Function)
				.Where(sc => PathUtils.PathsEqual(sc.MainFilename, deviceFileName));

			return GetSuggestedFilesInScopes(childScopes);
		}

		private IEnumerable<string> GetSuggestedFilesInScopes(IEnumerable<Scope> scopes)
		{
			return scopes.SelectMany(scope => scope.FileUses);
		}

		private FunctionSymbol FindCircuitTestFunction(CircuitTestFunction testFunction)
		{
			// Only a potential test function visible at Global level is accepted. The first match
			// is taken.
			return m_symbols.GetFunction(testFunction.Function, Visibility.Global).FirstOrDefault(t => t.PotentialTestFunction);
		}

		private IEnumerable<DeviceCompileState> FindDeviceCompileStates(DeviceRef deviceRef)
		{
			// An unresolved reference gives no states, so the lookup finds nothing instead of
			// reading NCComponent.
			if (!deviceRef.Resolved)
				return Enumerable.Empty<DeviceCompileState>();

			return GetStatesForDevice(deviceRef);
		}

		private FunctionSymbol FindDeviceTestFunction(DeviceTestFunction testFunction)
		{
			// States are tried in the order GetStatesForDevice gives, and the first state whose
			// file defines a matching potential test function wins.
			foreach (DeviceCompileState state in FindDeviceCompileStates(testFunction.Device))
			{
				DeviceFile file = state.Device.DeviceFile;

				// A state with no device file has nothing to search, so it is skipped rather than
				// ending the search.
				if (file == null)
					continue;

				// An empty Filename means any state may match. Otherwise only the state whose
				// device file path equals it is used, as the remarks on FilenameMatches explain.
				if (!string.IsNullOrEmpty(testFunction.Filename) && !FilenameMatches(state, testFunction.Filename))
					continue;

				var symbolOrNull = FindMatchingTestFunctionSymbol(file, testFunction.Function);

				if (symbolOrNull != null)
					return symbolOrNull;
			}

			return null;
		}

		private FunctionSymbol FindMatchingTestFunctionSymbol(DeviceFile file, string functionName)
		{
			if (file == null)
				return null;

			var deviceFileSceneOrNull = m_symbols.FindDeviceFileScope(file);

			if (deviceFileSceneOrNull == null)
				return null;

			// Only the device file's own scope is searched, down to Internal visibility.
			return deviceFileSceneOrNull.GetFunction(functionName, Visibility.Internal).FirstOrDefault(t => t.PotentialTestFunction);
		}

		private IEnumerable<DeviceCompileState> GetStatesForDevice(DeviceRef deviceRef)
		{
			return GetStatesForDevice(deviceRef.NCComponent);
		}

		/// <summary>
		/// The plain test device comes first and its variants after it. Lookups that take the first
		/// match therefore prefer the plain device.
		/// </summary>
		private IEnumerable<DeviceCompileState> GetStatesForDevice(NCComponent component)
		{
			DeviceCompileState deviceState = m_testDevices.GetDevice(component);

			if (deviceState != null)
				yield return deviceState;

			// The indexer is read as the component's list of variant states, possibly empty.
			foreach (DeviceCompileState variantDeviceState in m_variantDevices[component])
				yield return variantDeviceState;
		}

		private IEnumerable<FunctionSymbol> GetFunctions(string filename, Visibility downTo)
		{
			return m_symbols
				.GlobalScope
				.EnumerateDown(downTo)
				.Where(scope => PathUtils.PathsEqual(scope.MainFilename, filename))
				.SelectMany(scope => scope.Functions, (scope, function) => function);
		}

		private IEnumerable<RunnerTestFunction> GetAllTestFunctions()
		{
			List<BuiltinTestFunction> builtinFunctions = BuiltinTestFunction.All.ToList();

			// XJEase functions which are not testlists and not builtin all become circuit test functions
			IEnumerable<CircuitTestFunction> circuitFunctions = GetPotentialTestFunctions(m_project.FileName)
				.Where(functionInfo => !builtinFunctions.Any(f => f.Function == functionInfo.Name))
				.Select(functionInfo => functionInfo.ToCircuitTestFunction());

			// Device test functions can either come from actual devices in the preamble, or from variant testdevices. We need to
			// resolve both possibilities
			IEnumerable<TestDevice> allDevices = m_project.GetAllVariantTestDevices().Distinct(DeepEqualityComparer<TestDevice>.Default);

			// Functions come from each preamble test device's own device file.
			IEnumerable<DeviceTestFunction> deviceFunctions1 =
				from testDevice in m_project.TestDevices
				let devRef = testDevice.ToDeviceRef()
				from functionInfo in GetPotentialTestFunctions(testDevice.DeviceFile.FileName.ProjectFileName)
				select functionInfo.ToDeviceTestFunction(devRef);

			IEnumerable<DeviceTestFunction> deviceFunctions2 =
				from device in allDevices
				let devRef = device.ToDeviceRef()
				from functionInfo in GetPotentialTestFunctions(device.DeviceFile.FileName.ProjectFileName)
				select functionInfo.ToDeviceTestFunction(devRef);

			// The order is builtins, circuit functions, preamble device functions, then variant
			// device functions. The last two are not deduplicated against each other.
			return builtinFunctions
				.OfType<RunnerTestFunction>()
				.Concat(circuitFunctions)
				.Concat(deviceFunctions1)
				.Concat(deviceFunctions2);
		}

		private bool RequiresFilenameToResolve(FunctionSymbol symbol, string filename)
		{
			// With no variant devices, each component has at most one compile state, so a name
			// cannot resolve in two ways.
			if (m_variantDevices.Count == 0)
			{
				return false;
			}

			// These are the components with a plain or variant device built from this file.
			// Distinct stops one component from being checked twice.
			IEnumerable<NCComponent> componentsWithMatchingDevices = m_testDevices.Where(td => FilenameMatches(td, filename)).Select(x => x.Component)
				.Concat(m_variantDevices.Where(list => list.Any(vds => FilenameMatches(vds, filename))).Select(s => s.Key))
				.Distinct();

			// Filename is needed only when a component with a device from this file also has
			// another state, from a different file, that defines a test function of the same name.
			// Then the name alone would resolve to whichever state comes first.
			return componentsWithMatchingDevices.Any(duf => GetStatesForDevice(duf).Any(state => !FilenameMatches(state, filename) && FindMatchingTestFunctionSymbol(state.Device.DeviceFile, symbol.Name) != null));
		}

		/// <summary>
		/// Gets the common test function properties from a particular test function definition, resolving
		/// the function as part of the operation. The resolution adheres to the compiled rules (i.e. it
		/// will find the device model which corresponds to the revision to test rather than the first one
		/// defined). This is an expensive operation, so is best avoided where possible.
		/// </summary>
		/// <param name="testFunction">The test function to resolve.</param>
		/// <returns>The results of the resolution.</returns>
		public XJEaseFunctionProperties GetTaggedProperties(RunnerTestFunction testFunction)
		{
			var functionOrNull = ResolveTestFunction(testFunction);

			// An unresolved function gives default(XJEaseFunctionProperties).
			if (functionOrNull == null)
				return default;

			// The filename is always null here, whatever RequiresFilenameToResolve would say.
			return new XJEaseFunctionProperties(functionOrNull.Name, functionOrNull.IsTaggedTestFunction, functionOrNull.IsDefault, functionOrNull.TaggedGroupName, functionOrNull.TaggedDescription, functionOrNull.TaggedDevices, null);
		}

		/// <summary>
		/// Utility method. For use in getting the grammatical pluralization of a string.
		/// </summary>
		internal static string Pluralize(int count)
		{
			// For example, 1 gives "", while 0 and 2 give "s".
			return count == 1 ? "" : "s";
		}

		static readonly IEqualityComparer<FunctionSymbol> FunctionSymbolNameComparer = DerivedEqualityComparer.Create<FunctionSymbol, string>(sym => sym.Name, StringComparer.Ordinal);
		static readonly IEqualityComparer<VariableSymbol> VariableSymbolNameComparer = DerivedEqualityComparer.Create<VariableSymbol, string>(sym => sym.Name, StringComparer.Ordinal);

		/// <summary>
		/// Only integer and string variables are listed as globals.
		/// </summary>
		static readonly Predicate<VariableSymbol> m_typeCheck = v => v.Type == ExpressionType.Integer || v.Type == ExpressionType.String;
		static readonly Predicate<VariableSymbol> m_builtinReadonlyCheck = v => v.IsBuiltIn && v.IsReadOnly;
		static readonly Predicate<VariableSymbol> m_constantCheck = v => v.IsConstant;
		/// <summary>
		/// A device-file global is exposed to device code only when it is both assignable and
		/// device-public.
		/// </summary>
		static readonly Predicate<VariableSymbol> m_deviceAccessCheck = v => v.IsAssignable && v.IsDevicePublic;
	}
}
