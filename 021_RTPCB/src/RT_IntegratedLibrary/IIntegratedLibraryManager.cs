/*
 * Defines a COM contract that native code can call into, built on IUnknown, for working with
 * integrated, database and installed libraries. Its members follow four patterns. Path-keyed
 * queries return BSTR strings. Count methods pair with index-taking accessors for enumeration.
 * Browse methods fill caller-supplied StringBuilder buffers in place. Lookups keyed by a
 * TLibIdentifierKind, an identifier and a design item ID report success as a one-byte bool and
 * return results through out or ref BSTR parameters. No state or call order is enforced by the
 * declaration itself, except that callers enumerate by taking a count and then querying each
 * index.
 */
namespace RT_IntegratedLibrary
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.Text;
	using Microsoft.Win32;
	using RT_Library;

	/// <summary>
	/// ComVisible exposes the interface to COM, and InterfaceIsIUnknown gives it a plain vtable
	/// with no IDispatch. Slots follow IUnknown's three methods in declaration order, so inserting,
	/// removing or reordering members, or changing any signature, shifts the slots and breaks
	/// native callers built against this layout. Late-bound callers cannot invoke members by name.
	/// Under COM rules the Guid is the interface identity and must change whenever the layout
	/// changes.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("728C6C7F-6086-4A6C-9390-999A191E261F")]
	public interface IIntegratedLibraryManager
	{
		/// <summary>
		/// The project crosses as a COM interface pointer. argInstall is marshaled as I1, a single
		/// byte, so a native caller must pass a one-byte boolean rather than a four-byte BOOL.
		/// </summary>
		void CreateIntegratedLibrary([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IProject argProject, [MarshalAs(UnmanagedType.BStr)] string argnOutputPath, [MarshalAs(UnmanagedType.I1)] bool argInstall);
		void ExtractSources([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
		/// <summary>
		/// Takes the same library path as ExtractSources plus an explicit destination string.
		/// </summary>
		void ExtractSourcesToPath([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] string argDestinationPath);
		void InstallLibrary([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
		void UninstallLibrary([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
		void AddRemoveLibraries();
		/// <summary>
		/// A BStr return is allocated by the callee and owned by the caller, so a native caller
		/// frees it with SysFreeString. Every string-returning member below follows the same rule.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetAllParametersFromSourceLib([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
		[return: MarshalAs(UnmanagedType.BStr)]
		string ExtractSourcesToDatabaseLib([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.Interface)] RT_Workspace.IDatabaseLibDocument argDatabaseLib, [MarshalAs(UnmanagedType.BStr)] string argnAbsoluteOutputPath, [MarshalAs(UnmanagedType.BStr)] string argRelativeOutputPath);
		/// <summary>
		/// The ref BStr parameter is in/out: the caller passes a valid BSTR or null, the marshaler
		/// may free it and hand back a new one, and the caller frees whatever it receives.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentLocation([MarshalAs(UnmanagedType.BStr)] string argLibraryName, [MarshalAs(UnmanagedType.BStr)] string argComponentName, [MarshalAs(UnmanagedType.BStr)] ref string argFoundInLibraryPath);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentLocationFromDatabase([MarshalAs(UnmanagedType.BStr)] string argLibraryName, [MarshalAs(UnmanagedType.BStr)] string argTableName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseKeys, [MarshalAs(UnmanagedType.BStr)] ref string argFoundInLibraryPath);
		/// <summary>
		/// Uses argDatafileIndex together with model and component keys, so one call selects a
		/// single datafile by index rather than returning a list.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentDatafileLocation(int argDatafileIndex, [MarshalAs(UnmanagedType.BStr)] string argModelName, [MarshalAs(UnmanagedType.BStr)] string argModelType, [MarshalAs(UnmanagedType.BStr)] string argComponentName, [MarshalAs(UnmanagedType.BStr)] string argComponentLibraryName, [MarshalAs(UnmanagedType.BStr)] ref string argFoundInLibraryPath);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDatabaseDatafileLocation(int argDatafileIndex, [MarshalAs(UnmanagedType.BStr)] string argModelName, [MarshalAs(UnmanagedType.BStr)] string argModelType, [MarshalAs(UnmanagedType.BStr)] string argComponentKeys, [MarshalAs(UnmanagedType.BStr)] string argTableName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseLibraryName, [MarshalAs(UnmanagedType.BStr)] ref string argFoundInLibraryPath);
		/// <summary>
		/// argForComponentInstance is a one-byte I1 here. The same-named parameter of
		/// BrowseForDatafile is a four-byte Bool, so the two must not be treated as interchangeable
		/// at the binary level.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindDatafileInStandardLibs([MarshalAs(UnmanagedType.BStr)] string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr)] string argDatafileType, [MarshalAs(UnmanagedType.BStr)] string argDatafileLocation, [MarshalAs(UnmanagedType.I1)] bool argForComponentInstance, [MarshalAs(UnmanagedType.BStr)] ref string argFoundInLibraryPath);
		/// <summary>
		/// Pairs with ModelName below. Both take the same component name, library name and model
		/// type, and ModelName adds an index, so callers get the count first and then ask for each
		/// name.
		/// </summary>
		int ModelCount([MarshalAs(UnmanagedType.BStr)] string argComponentName, [MarshalAs(UnmanagedType.BStr)] string argComponentLibraryName, [MarshalAs(UnmanagedType.BStr)] string argModelType);
		[return: MarshalAs(UnmanagedType.BStr)]
		string ModelName([MarshalAs(UnmanagedType.BStr)] string argComponentName, [MarshalAs(UnmanagedType.BStr)] string argComponentLibraryName, [MarshalAs(UnmanagedType.BStr)] string argModelType, int argnIndex);
		/// <summary>
		/// Each StringBuilder crosses as a caller-allocated LPWStr buffer. Its contents are copied
		/// in, the callee writes into it, and the text is copied back. The buffer's capacity limits
		/// what can be returned, so callers must size every buffer for the longest expected result.
		/// These are not BSTRs, so nothing here is freed by the callee.
		/// </summary>
		void BrowseForComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibReference, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSCHLibraryPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelLib, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelType);
		/// <summary>
		/// Takes the same six buffers as BrowseForComponent plus two more for a database table and
		/// keys.
		/// </summary>
		void BrowseForComponentCheckDBLibs([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibReference, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSCHLibraryPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelLib, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelType, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatabaseTable, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatabaseKeys);
		/// <summary>
		/// argPartID is a four-byte integer passed by reference, so it carries a value in and can
		/// carry a changed value back.
		/// </summary>
		void BrowseForComponentAndPart([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibReference, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSCHLibraryPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelLib, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelType, ref int argPartID);
		void BrowseForComponentAndPartCheckDBLibs([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibReference, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSCHLibraryPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argSelModelLib, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelType, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatabaseTableName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argDatabaseKeys, ref int argPartID);
		/// <summary>
		/// argForComponentInstance is marshaled as UnmanagedType.Bool, a four-byte Win32 BOOL,
		/// unlike the one-byte I1 booleans used elsewhere in this interface.
		/// </summary>
		void BrowseForDatafile([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelName, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argModelType, [MarshalAs(UnmanagedType.Bool)] bool argForComponentInstance);
		/// <summary>
		/// Returns a one-byte bool and writes into three caller-sized buffers, so buffer capacity
		/// again bounds what comes back.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool PlaceLibraryComponent([MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibReference, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argLibraryPath, [MarshalAs(UnmanagedType.LPWStr)] StringBuilder argParameters);
		/// <summary>
		/// A count/accessor pair: InstalledLibraryCount gives the number of entries and
		/// InstalledLibraryPath takes an index into them.
		/// </summary>
		int InstalledLibraryCount();
		[return: MarshalAs(UnmanagedType.BStr)]
		string InstalledLibraryPath(int argnIndex);
		void MakeCurrentProject([MarshalAs(UnmanagedType.Interface)] RT_Workspace.IProject argProject);
		/// <summary>
		/// AvailableLibraryCount is shared by two index accessors, AvailableLibraryPath and
		/// AvailableLibraryType, which take the same index argument.
		/// </summary>
		int AvailableLibraryCount();
		[return: MarshalAs(UnmanagedType.BStr)]
		string AvailableLibraryPath(int argLibraryIndex);
		/// <summary>
		/// TLibraryType crosses as the underlying integer of the enum, so its numeric values are
		/// part of the binary contract.
		/// </summary>
		TLibraryType AvailableLibraryType(int argLibraryIndex);
		/// <summary>
		/// The next members form a nested enumeration keyed by library path. GetComponentCount
		/// bounds the component index, GetModelCount bounds a model index within one component, and
		/// GetDatafileEntityCount bounds a datafile index within one model. Each deeper call
		/// repeats all the outer keys.
		/// </summary>
		int GetComponentCount([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
		[return: MarshalAs(UnmanagedType.I1)]
		bool ComponentHasModelOfType([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, [MarshalAs(UnmanagedType.BStr)] string argModelType);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentName([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex);
		int GetModelCount([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex);
		/// <summary>
		/// Returns a COM interface pointer. The caller receives a reference it must release when
		/// done.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IModelType GetModelType([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argModelIndex);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetModelName([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argModelIndex);
		/// <summary>
		/// Takes the same path, component index and model index that GetModelName and GetModelType
		/// take, so the three can be called together for one model.
		/// </summary>
		int GetDatafileEntityCount([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argModelIndex);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDatafilePath([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argModelIndex, int argDatafileIndex);
		/// <summary>
		/// Returns a database library document as an interface pointer found by path, with the
		/// usual COM reference release by the caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		RT_Workspace.IDatabaseLibDocument GetAvailableDBLibDocAtPath([MarshalAs(UnmanagedType.BStr)] string argLibraryPath);
		/// <summary>
		/// Three methods take the same library, table and keys triple, so one component from a
		/// database table can be queried for parameters, a schematic library path and a reference
		/// in turn.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParametersForDBComponent([MarshalAs(UnmanagedType.BStr)] string argLibraryName, [MarshalAs(UnmanagedType.BStr)] string argTableName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseKeys);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSchLibPathForDBComponent([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] string argTableName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseKeys);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetSchLibRefForDBComponent([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] string argTableName, [MarshalAs(UnmanagedType.BStr)] string argDatabaseKeys);
		/// <summary>
		/// Takes both the keys text and the delimiter as arguments, so the separator is chosen by
		/// the caller rather than fixed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string ParseDatabaseKeys([MarshalAs(UnmanagedType.BStr)] string argKeys, [MarshalAs(UnmanagedType.BStr)] string argDelimiter);
		[return: MarshalAs(UnmanagedType.I1)]
		bool IsParameterDatabaseKey([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] string argDatabaseTableName, [MarshalAs(UnmanagedType.BStr)] string argParameterName);
		void UpdateCachedFileIfNecessary([MarshalAs(UnmanagedType.BStr)] string argCachedLibraryPath);
		/// <summary>
		/// Returns success as a one-byte bool and the file name through an in/out BSTR, which the
		/// caller frees afterward.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetCachedFullFilePathFromExplicitFileName([MarshalAs(UnmanagedType.BStr)] string argRepositoryURL, [MarshalAs(UnmanagedType.BStr)] string argExplicitFileName, [MarshalAs(UnmanagedType.BStr)] ref string argCachedFileName);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetWorkingFileNameFromCacheFileName([MarshalAs(UnmanagedType.BStr)] string argCacheFileName);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetFirstLibraryFullPathForLibRef([MarshalAs(UnmanagedType.BStr)] string argDirectory, [MarshalAs(UnmanagedType.BStr)] string argLibRef, [MarshalAs(UnmanagedType.BStr)] string argExtension);
		/// <summary>
		/// A third nested enumeration under a component: GetParameterCount bounds the index that
		/// GetParameterName and GetParameterValue take.
		/// </summary>
		int GetParameterCount([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParameterName([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argParameterIndex);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetParameterValue([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argParameterIndex);
		/// <summary>
		/// From here most lookups take the triple of TLibIdentifierKind, identifier and design item
		/// ID. The In attribute marks those strings as input only, so the marshaler does not copy
		/// them back.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetComponentPlacementParameters(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID);
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindComponentLibraryPath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID);
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindComponentDisplayPath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID);
		/// <summary>
		/// The Out BStr parameters are written only by the callee. A managed implementation must
		/// assign both before returning, and a native caller frees both strings.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool FindComponentSymbol(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolLibraryPath, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolReference);
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindModelLibraryPath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID, [MarshalAs(UnmanagedType.BStr), In] string argModelName, [MarshalAs(UnmanagedType.BStr), In] string argModelType);
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindDatafileEntitySourceLibraryPath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType);
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindDatafileEntityLibraryPath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType);
		/// <summary>
		/// Returns a one-byte success flag along with two out strings, a library path and a table
		/// name, for the same identifier triple.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool FindLibraryInformation(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argLibraryPath, [MarshalAs(UnmanagedType.BStr), Out] out string argDBTableName);
		/// <summary>
		/// Mixes the three directions. The ref strings and argPartID seed the call and may come
		/// back changed, the out strings are produced fresh, and argModelType is input only.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseComponent(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDesignItemID, ref int argPartID, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolReference, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolLibraryPath, [MarshalAs(UnmanagedType.BStr)] ref string argModelName, [MarshalAs(UnmanagedType.BStr), In] string argModelType, [MarshalAs(UnmanagedType.BStr), Out] out string argModelLibraryPath);
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseSymbol(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolReference, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolLibraryPath);
		/// <summary>
		/// The identifier, design item ID and model name are ref and may be replaced by the call.
		/// The model type is input only, and the library path comes back through an out parameter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseModel(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDesignItemID, [MarshalAs(UnmanagedType.BStr)] ref string argModelName, [MarshalAs(UnmanagedType.BStr), In] string argModelType, [MarshalAs(UnmanagedType.BStr), Out] out string argModelLibraryPath);
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseDatafileEntity(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType, [MarshalAs(UnmanagedType.BStr), Out] out string argDatafilePath);
		/// <summary>
		/// argUseIntAndDBLibrary is a one-byte I1 flag.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseDatafileEntityInDatafile(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType, [MarshalAs(UnmanagedType.BStr), Out] out string argDatafilePath, [MarshalAs(UnmanagedType.I1)] bool argUseIntAndDBLibrary);
		/// <summary>
		/// argDatafileModelType is a four-byte integer in/out. argUseIntAndDBLibrary and
		/// argGenericLibrary are separate one-byte flags.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseSimModel(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr)] ref string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDatafileEntityName, ref int argDatafileModelType, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType, [MarshalAs(UnmanagedType.BStr), Out] out string argDatafilePath, [MarshalAs(UnmanagedType.I1)] bool argUseIntAndDBLibrary, [MarshalAs(UnmanagedType.I1)] bool argGenericLibrary);
		/// <summary>
		/// Two path lookups take the same five inputs, including the one-byte argUseIntAndDBLibrary
		/// flag, and return a BSTR the caller frees.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindDatafileEntitySourceDatafilePath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType, [MarshalAs(UnmanagedType.I1)] bool argUseIntAndDBLibrary);
		[return: MarshalAs(UnmanagedType.BStr)]
		string FindDatafileEntityDatafilePath(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDatafileEntityName, [MarshalAs(UnmanagedType.BStr), In] string argDatafileType, [MarshalAs(UnmanagedType.I1)] bool argUseIntAndDBLibrary);
		/// <summary>
		/// Here the identifier is input only while the design item ID is ref. A third out string
		/// carries revision status alongside the symbol reference and path.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool BrowseSymbolRevision(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr)] ref string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolReference, [MarshalAs(UnmanagedType.BStr), Out] out string argSymbolLibraryPath, [MarshalAs(UnmanagedType.BStr), Out] out string argRevisionStatus);
		/// <summary>
		/// The enum is marked In but passes by value either way. The list comes back as one out
		/// BSTR, not as an array.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool GetOrderedRevisionList([In] TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argCommaTextList);
		/// <summary>
		/// Returns the device sheet path through an out BSTR, with a one-byte flag reporting
		/// success.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool FindComponentDesignItemDeviceSheet(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argDeviceSheetPath);
		/// <summary>
		/// Takes the same library path, component index and model index as GetModelType and
		/// GetModelName, and returns an IModel interface pointer that the caller releases.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Interface)]
		IModel GetModel([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, int argComponentIndex, int argModelIndex);
		/// <summary>
		/// Produces two strings: the returned BSTR and argParameters, which C# out marshals as
		/// output only. The caller frees both.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string ExtractSourcesToDesignItemManager([MarshalAs(UnmanagedType.BStr)] string argLibraryPath, [MarshalAs(UnmanagedType.BStr)] string argDestinationPath, [MarshalAs(UnmanagedType.BStr)] out string argParameters);
		/// <summary>
		/// Every argument is input only and the result is a single BSTR.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetDatabaseModelFullLibPath([MarshalAs(UnmanagedType.BStr), In] string argDatabaseLibraryPath, [MarshalAs(UnmanagedType.BStr), In] string argLibPath, [MarshalAs(UnmanagedType.BStr), In] string argModelName, [MarshalAs(UnmanagedType.BStr), In] string argModelType);
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetLifeCycleState(TLibIdentifierKind argLibIdentifierKind, [MarshalAs(UnmanagedType.BStr), In] string argLibraryIdentifier, [MarshalAs(UnmanagedType.BStr), In] string argDesignItemID);
		/// <summary>
		/// Its two outputs share their names with the identifier and design item ID inputs of the
		/// triple-keyed lookups above. Both out strings are allocated by the callee and freed by
		/// the caller.
		/// </summary>
		[return: MarshalAs(UnmanagedType.I1)]
		bool FindDeviceSheetByFileName([MarshalAs(UnmanagedType.BStr), In] string argFileName, [MarshalAs(UnmanagedType.BStr), Out] out string argDesignItemID, [MarshalAs(UnmanagedType.BStr), Out] out string argLibraryIdentifier);
	}
}
