/*
 * Declares the COM contract for a database library document, extending IDatabaseLibDocument and
 * called over IUnknown in vtable slot order. Most members act on a table chosen by Int32 index,
 * which GetTableIndex finds from a name, with GetTableCount giving the number of tables. They read
 * field, key, parameter and library names, and build connection, command and filter strings. Other
 * members drive export to a database or from an IntLib, count records and validate SQL, and
 * several pass extra results back through by-ref BSTR or one-byte boolean arguments.
 */
#pragma warning disable 1591

namespace RT_Workspace
{
	using System;
	using RT_CommonInterfaces;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The Guid is the interface ID used to query the native document. Slot order is binding, so
	/// members can only be appended at the end.
	/// </summary>
	[Guid("7FBFDB22-A92A-4A18-8F91-8E02CF52D0FA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), ComVisible(true)]
	public interface ISVNDatabaseLibDocument : IDatabaseLibDocument
	{
		/// <summary>
		/// The three ref arguments are in/out: the native side can overwrite the model path name,
		/// the model ref name and the one-byte flag, and the caller reads them after the call
		/// returns.
		/// </summary>
		void GetModelFieldNamesAt(Int32 argnIndex, Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argModelType, [MarshalAs(UnmanagedType.BStr)] ref String argModelPathName, [MarshalAs(UnmanagedType.BStr)] ref String argModelRefName, [MarshalAs(UnmanagedType.I1)] ref Boolean argOrcadModel);

		void InitialiseExportToDatabase([MarshalAs(UnmanagedType.BStr)] String argDatabaseFileName);

		void FinaliseExportFromDatabase();

		void DisposeIfNotShowing();

		void GetOrcadLibraryDetails([MarshalAs(UnmanagedType.BStr)] String argParseString, [MarshalAs(UnmanagedType.BStr)] ref String argLibRef, [MarshalAs(UnmanagedType.BStr)] ref String argLibPath);

		[return: MarshalAs(UnmanagedType.BStr)]
		String ExportNewRecordFromIntLib([MarshalAs(UnmanagedType.BStr)] String argTableName, [MarshalAs(UnmanagedType.BStr)] String argFieldParameters);

		[return: MarshalAs(UnmanagedType.BStr)]
		String InitialiseExportFromIntLib([MarshalAs(UnmanagedType.BStr)] String argTableName);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetConnectionString();

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetCommandString(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argFilterText, [MarshalAs(UnmanagedType.BStr)] String argSQLWhereClause);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetFilterText(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argFilterColumnNames, [MarshalAs(UnmanagedType.BStr)] String argFilterValue);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetParametersForComponent(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argComponentKeys);

		Int32 GetTableCount();

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetFileName();

		Int32 GetKeyFieldCount(Int32 argTableIndex);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetKeyField([MarshalAs(UnmanagedType.I1)] Boolean argParameterName, Int32 argTableIndex, Int32 argKeyIndex);

		/// <summary>
		/// Returns the field name and also writes a flag back through the by-ref one-byte boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetLibraryRefFieldName(Int32 argTableIndex, [MarshalAs(UnmanagedType.I1)] ref Boolean argOrcadLibrary);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetLibraryPathFieldName(Int32 argTableIndex);

		Int32 GetFieldCount(Int32 argTableIndex);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetTableNameAt(Int32 argnIndex);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetFieldNameAt(Int32 argTableIndex, Int32 argFieldIndex);

		Int32 GetTableIndex([MarshalAs(UnmanagedType.BStr)] String argTableName);

		[return: MarshalAs(UnmanagedType.I1)]
		Boolean TableEnabled(Int32 argnIndex);

		/// <summary>
		/// Even if it is never called, this member holds a vtable slot, and removing it would shift
		/// every later member onto the wrong native method.
		/// </summary>
		void DoNotUse_DocumentObject_22();

		/// <summary>
		/// The count is the return value, while any error text comes back separately through the
		/// by-ref BSTR argument.
		/// </summary>
		Int32 GetItemCount([MarshalAs(UnmanagedType.BStr)] String argCommand, [MarshalAs(UnmanagedType.BStr)] ref String argnError);

		[return: MarshalAs(UnmanagedType.I1)]
		Boolean TableContainsColumn(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argColumnName);

		[return: MarshalAs(UnmanagedType.I1)]
		Boolean IsValidSQLStatementForTable([MarshalAs(UnmanagedType.BStr)] String argTableName, [MarshalAs(UnmanagedType.BStr)] String argQuery);

		Int32 LoadAllRecordsLimit();

		[return: MarshalAs(UnmanagedType.BStr)]
		String ValidateSQLQuery([MarshalAs(UnmanagedType.BStr)] String argSqlQuery);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetDatafilePath([MarshalAs(UnmanagedType.BStr)] String argName, [MarshalAs(UnmanagedType.BStr)] String argType, [MarshalAs(UnmanagedType.BStr)] String argTableName, [MarshalAs(UnmanagedType.BStr)] String argComponentKeys);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetSchLibPathForComponent(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argComponentKeys);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetSchLibRefForComponent(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argComponentKeys);

		[return: MarshalAs(UnmanagedType.I1)]
		Boolean IsParameterDatabaseKey(Int32 argTableIndex, [MarshalAs(UnmanagedType.BStr)] String argParameterName);

		/// <summary>
		/// This member holds its slot just as DoNotUse_DocumentObject_22 does, so it must stay in
		/// place.
		/// </summary>
		void DoNotUse_ObjectAddress_32();

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetLibrarySearchPath();

		/// <summary>
		/// This member also keeps its slot position and must not be removed.
		/// </summary>
		void DoNotUse_GetSearchSubDirectories_34();

		/// <summary>
		/// No MarshalAs is given here, so the runtime's default char marshaling applies to the
		/// result.
		/// </summary>
		Char OrcadDelimiter();

		void SetConnectionString([MarshalAs(UnmanagedType.BStr)] String argConnectionString);

		void ClearDatabaseTypeFields();

		void CreateTableInDatabase([MarshalAs(UnmanagedType.BStr)] String argTableName, [MarshalAs(UnmanagedType.BStr)] String argPrimaryKeyColumnName);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetParameterNameAt(Int32 argTableIndex, Int32 argFieldIndex);

		/// <summary>
		/// Results are written into the IStrings collection the caller supplies rather than
		/// returned.
		/// </summary>
		void GetAllComponentKeys(Int32 argTableIndex, [MarshalAs(UnmanagedType.Interface)] IStrings argResults);

		[return: MarshalAs(UnmanagedType.BStr)]
		String GetDesignParameterName(Int32 argTableIndex, [In, MarshalAs(UnmanagedType.BStr)] String argFieldName);

		/// <summary>
		/// This is the last slot of the interface, so new members go after it.
		/// </summary>
		[return: MarshalAs(UnmanagedType.BStr)]
		String GetRepositoryURL();
	}
}
