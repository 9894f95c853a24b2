/*
 * Builds the tree model for the custom cell dialog and the set of SQLite data adapters that move
 * the library tables between the database and in-memory DataTables. CustomCellInfo reads two
 * controller tables: definition rows pair each cell type with package paths, and cell type rows
 * record, per device, which package path was picked for a cell type. Each requested cell type
 * becomes a root node whose leaves are the package paths, with the picked one flagged.
 * DatabaseAdapters creates one adapter per table in its constructor, keeps them in a list for
 * enumeration and in a dictionary for lookup by table name, and disposes them together. No
 * connection is attached to any command here, so one has to be set before Fill or Update can run
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Collections.Generic;
using MELMELIA.Collections;
using MELMELIA.Controls;
using MELMELIA.Controls.Trees.Model;
using MELMELIA.Controls.TreeModel;
using MELMELIA.Common;

namespace MELMELIA.BsdlLibrary.Controllers 
{
	/// <summary>
	/// Tree model for the custom cell dialog, rebuilt from the controller's DataTables on every
	/// Retrieve call.
	/// </summary>
	class CustomCellInfo : ICustomCellInfoModel
	{
		IBsdlLibraryController m_libControl;
		/// <summary>
		/// Result of the latest Retrieve; it is replaced, not appended to, on each call.
		/// </summary>
		List<ITreeModel> m_cellInfo;

		public CustomCellInfo(IBsdlLibraryController control)
		{
			m_libControl = control;
		}

		/// <summary>
		/// After Retrieve, true only when every requested cell type has at least one selection row
		/// for the device; an empty cellDefs leaves it true.
		/// </summary>
		public bool SelectionsMade { get; private set; }

		/// <summary>
		/// Example: cellDefs ["A","B"] and device 7, definition rows A→x.pkg and A→y.pkg, and one
		/// selection row (7, A, X.PKG). The result is root A with leaves x.pkg (flagged, since the
		/// match ignores case) and y.pkg, plus root B with no leaves. B has no selection, so
		/// SelectionsMade ends false.
		/// </summary>
		public IEnumerable<ITreeModel> Retrieve(IEnumerable<string> cellDefs, long deviceId)
		{
			m_cellInfo = new List<ITreeModel>();

            // Starts true and is cleared by any cell type without a selection, so one missing
            // selection is enough to make it false for the whole call.
            SelectionsMade = true;

            foreach (var cellDefinition in cellDefs)
			{
                MultiLevelTree root = new MultiLevelTree(cellDefinition);

				// Every definition row whose trimmed CellType equals the requested name, each
				// giving one leaf; the requested name itself is not trimmed, so padding in
				// cellDefs prevents any match.
				var cellRows = from cd in m_libControl.CustomCellTypeDefinitionTable.Select<string>("CellType", cd => cd.Trim() == cellDefinition)
							   select cd;

				// Package paths chosen by this device for the cell type; rows marked deleted are
				// skipped first because reading a field of a deleted DataRow throws.
				var definitions = m_libControl.CustomCellTypesTable.AsEnumerable()
                                                                   .Where(defs => defs.RowState != DataRowState.Deleted)
                                                                   .Where(defs => defs.Field<long>("DeviceID") == deviceId)
                                                                   .Where(defs => defs.Field<string>("CellType").Trim() == cellDefinition)
                                                                   .Select(defs => defs.Field<string>("PackagePath"));

				// Materialised once so the query is not re-run by Any and again by First for every
				// leaf.
				var selectedDefinition = definitions.ToList();
				bool anySelections = selectedDefinition.Any();

				foreach (var cellDataRow in cellRows)
				{
					string packageFilePath = cellDataRow["PackagePath"].ToString();
					TreeLeaf definition = new TreeLeaf(packageFilePath);

					if (anySelections)
					{
						// Only the first selection row is compared, ignoring case, so only leaves
						// whose path equals that path get flagged.
						if (String.Equals(selectedDefinition.First(), packageFilePath, StringComparison.OrdinalIgnoreCase))
						{
							definition.Flagged = true;
						}
					}
					root.AddChild(definition);
				}

				if (!anySelections)
                    SelectionsMade = false;

                m_cellInfo.Add(root);
			}

			return m_cellInfo;
		}
	}

    /// <summary>
    /// Owns one SQLiteDataAdapter per library table, reachable by property, by table name through
    /// Get, or by enumerating them all.
    /// </summary>
    public class DatabaseAdapters : IEnumerable<SQLiteDataAdapter>, IDisposable
    {
        public SQLiteDataAdapter VersionAdapter { get; private set; }

        public SQLiteDataAdapter ManufacturerAdapter { get; private set; }

        public SQLiteDataAdapter HierarchyAdapter { get; private set; }

        public SQLiteDataAdapter DeviceAdapter { get; private set; }

        public SQLiteDataAdapter DeviceHierarchiesAdapter { get; private set; }

        public SQLiteDataAdapter CustomCellTypesAdapter { get; private set; }
        
        public SQLiteDataAdapter CustomCellTypeDefinitionsAdapter { get; private set; }
                
        private bool m_isDisposed;

        /// <summary>
        /// Holds the adapters in construction order: Version, Manufacturer, Hierarchy, Device,
        /// CustomCellTypes, CustomCellTypeDefinitions. Enumeration and Dispose follow this order.
        /// </summary>
        private List<SQLiteDataAdapter> m_adapters = new List<SQLiteDataAdapter>();

        /// <summary>
        /// Keys are the exact table names, compared case-sensitively; adding the same name twice
        /// would throw, so each builder method runs only once.
        /// </summary>
        private Dictionary<string, SQLiteDataAdapter> m_adapterByTableName = new Dictionary<string, SQLiteDataAdapter>();

        /// <summary>
        /// Each builder sets its property and registers the adapter in both collections before the
        /// next one runs.
        /// </summary>
        public DatabaseAdapters()
        {
            Version();
            Manufacturer();
            Hierarchy();
            Device();
            CustomCellTypes();
            CustomCellTypeDefinitions();
        }

        /// <summary>
        /// Throws KeyNotFoundException for any name not registered in the constructor, e.g.
        /// "device" instead of "Device".
        /// </summary>
        public SQLiteDataAdapter Get(string name)
        {
            return m_adapterByTableName[name];
        }

        private void Version()
        {
            // AddWithKey makes Fill also load primary key information, so a second Fill into the
            // same table merges rows by key instead of appending duplicates.
            VersionAdapter = new SQLiteDataAdapter
            {
                MissingSchemaAction = MissingSchemaAction.AddWithKey
            };

            VersionAdapter.SelectCommand = new SQLiteCommand(string.Format("SELECT * FROM `{0}`", "Version"));
            // There is no WHERE clause, so the update writes @vers into the Version column of
            // every row of the table.
            VersionAdapter.UpdateCommand = new SQLiteCommand(string.Format("UPDATE `{0}` SET [{1}] = @vers", "Version", "Version"));
            VersionAdapter.UpdateCommand.Parameters.Add(new SQLiteParameter("@vers", DbType.String, 50, "Version"));

            m_adapters.Add(VersionAdapter);
            m_adapterByTableName.Add("Version", VersionAdapter);
        }

        private void Manufacturer()
        {
            ManufacturerAdapter = new SQLiteDataAdapter
            {
                MissingSchemaAction = MissingSchemaAction.AddWithKey
            };

            // Only a select command is set, so this adapter serves Fill; Update has no command for
            // added, changed or deleted Manufacturer rows.
            ManufacturerAdapter.SelectCommand = new SQLiteCommand(string.Format("SELECT * FROM {0}", "Manufacturer"));

            m_adapters.Add(ManufacturerAdapter);
            m_adapterByTableName.Add("Manufacturer", ManufacturerAdapter);
        }

        private void Hierarchy()
        {
            HierarchyAdapter = new SQLiteDataAdapter
            {
                MissingSchemaAction = MissingSchemaAction.AddWithKey
            };

            // Rows come back sorted by HierarchyID, so the filled table holds them in ascending id
            // order.
            HierarchyAdapter.SelectCommand = new SQLiteCommand(string.Format("SELECT * FROM {0} ORDER BY `{1}` ASC", "Hierarchy", "HierarchyID"));
            // The VALUES list is positional, so its order must match the column order in
            // BsdlLibrarySchema.HierarchyColumns; each parameter takes its value from the named
            // source column of the DataRow.
            HierarchyAdapter.InsertCommand = new SQLiteCommand(BuildInsertString("Hierarchy", BsdlLibrarySchema.HierarchyColumns) 
                + "VALUES(@com, @hid, @hlev, @hpos, @name, @par, @url)");

            HierarchyAdapter.InsertCommand.Parameters.AddRange(new SQLiteParameter[] 
            {
                new SQLiteParameter("@com", DbType.String, 255, "Comments"),
                new SQLiteParameter("@hid", DbType.Int64, 10, "HierarchyID"),
                new SQLiteParameter("@hlev", DbType.Int32, 10, "HierarchyLevel"),
                new SQLiteParameter("@hpos", DbType.Int32, 10, "HierarchyPosition"),
                new SQLiteParameter("@name", DbType.String, 50, "Name"),
                new SQLiteParameter("@par", DbType.Int64, 10, "Parent"),
                new SQLiteParameter("@url", DbType.String, 100, "URL"),
            });

            // Deletes by HierarchyID alone.
            HierarchyAdapter.DeleteCommand = new SQLiteCommand(string.Format("DELETE FROM `{0}` WHERE ([{1}] = @hid)", "Hierarchy", "HierarchyID"));
            HierarchyAdapter.DeleteCommand.Parameters.Add(new SQLiteParameter("@hid", DbType.Int64, 10, "HierarchyID"));

            // HierarchyID is the WHERE key and is not itself written, so an update rewrites every
            // other column of the matching row.
            string commandString = "UPDATE `{0}` SET [{1}] = @com, [{2}]= @hlev, [{3}] = @hpos, [{4}] = @name, [{5}] = @par, [{6}] = @url WHERE [{7}] = @hid";
            
            HierarchyAdapter.UpdateCommand = new SQLiteCommand(string.Format(commandString, 
                "Hierarchy",
                "Comments",
                "HierarchyLevel",
                "HierarchyPosition",
                "Name",
                "Parent",
                "URL",
                "HierarchyID"));
            
            HierarchyAdapter.UpdateCommand.Parameters.AddRange(new SQLiteParameter[] 
            {
                new SQLiteParameter("@com", DbType.String, 255, "Comments"),
                new SQLiteParameter("@hlev", DbType.Int32, 10, "HierarchyLevel"),
                new SQLiteParameter("@hpos", DbType.Int32, 10, "HierarchyPosition"),
                new SQLiteParameter("@name", DbType.String, 50, "Name"),
                new SQLiteParameter("@par", DbType.Int64, 10, "Parent"),
                new SQLiteParameter("@url", DbType.String, 100, "URL"),
                new SQLiteParameter("@hid", DbType.Int64, 10, "HierarchyID")
            });

            m_adapters.Add(HierarchyAdapter);
            m_adapterByTableName.Add("Hierarchy", HierarchyAdapter);
        }

        private void Device()
        {
            DeviceAdapter = new SQLiteDataAdapter
            {
                MissingSchemaAction = MissingSchemaAction.AddWithKey
            };

            DeviceAdapter.SelectCommand = new SQLiteCommand(string.Format("SELECT * FROM `{0}`", "Device"));
            // The same positional rule as for Hierarchy applies: the ten VALUES must line up with
            // BsdlLibrarySchema.DeviceColumns.
            DeviceAdapter.InsertCommand = new SQLiteCommand(BuildInsertString("Device", BsdlLibrarySchema.DeviceColumns) 
                + "VALUES(@did, @catid, @devt, @id, @man, @mask, @pins, @path, @relp, @revn)");

            // IDCode, Mask and RevisionNumber are sent as unsigned 32-bit values.
            DeviceAdapter.InsertCommand.Parameters.AddRange(new SQLiteParameter[] 
            {
                new SQLiteParameter("@did", DbType.Int64, 50, "DeviceID"),
                new SQLiteParameter("@catid", DbType.Int64, 50, "CategoryID"),
                new SQLiteParameter("@devt", DbType.String, 50, "DeviceType"),
                new SQLiteParameter("@id", DbType.UInt32, 20, "IDCode"),
                new SQLiteParameter("@man", DbType.String, 50, "Manufacturer"),
                new SQLiteParameter("@mask", DbType.UInt32, 20, "Mask"),
                new SQLiteParameter("@pins", DbType.Int32, 10, "NoPins"),
                new SQLiteParameter("@path", DbType.String, 250, "Path"),
                new SQLiteParameter("@relp", DbType.String, 250, "RelativePath"),
                new SQLiteParameter("@revn", DbType.UInt32, 50, "RevisionNumber")
            });

            // The embedded line break and tabs are only whitespace to SQLite and do not change the
            // statement.
            string commandString = "UPDATE `{0}` SET [{1}] = @catid, [{2}]= @devt, [{3}] = @id, [{4}] = @man, [{5}] = @mask, [{6}] = @pins,\r\n\t\t\t\t[{7}] = @path, [{8}] = @relp, [{9}] = @revn WHERE [{10}] = @did";
            
            DeviceAdapter.UpdateCommand = new SQLiteCommand(string.Format(commandString,
                "Device",
                "CategoryID",
                "DeviceType",
                "IDCode",
                "Manufacturer",
                "Mask",
                "NoPins",
                "Path",
                "RelativePath",
                "RevisionNumber",
                "DeviceID"));
            
            DeviceAdapter.UpdateCommand.Parameters.AddRange(new SQLiteParameter[] 
            {                
                new SQLiteParameter("@catid", DbType.Int64, 50, "CategoryID"),
                new SQLiteParameter("@devt", DbType.String, 50, "DeviceType"),
                new SQLiteParameter("@id", DbType.UInt32, 20, "IDCode"),
                new SQLiteParameter("@man", DbType.String, 50, "Manufacturer"),
                new SQLiteParameter("@mask", DbType.UInt32, 20, "Mask"),
                new SQLiteParameter("@pins", DbType.Int32, 10, "NoPins"),
                new SQLiteParameter("@path", DbType.String, 250, "Path"),
                new SQLiteParameter("@relp", DbType.String, 250, "RelativePath"),
                new SQLiteParameter("@revn", DbType.UInt32, 50, "RevisionNumber"),
                new SQLiteParameter("@did", DbType.Int64, 50, "DeviceID")
            });

            // Deletes by DeviceID alone.
            DeviceAdapter.DeleteCommand = new SQLiteCommand(string.Format("DELETE FROM `{0}` WHERE ([{1}] = @devid)", "Device", "DeviceID"));
            DeviceAdapter.DeleteCommand.Parameters.Add(new SQLiteParameter("@devid", DbType.Int32, 10, "DeviceID"));

            m_adapters.Add(DeviceAdapter);
            m_adapterByTableName.Add("Device", DeviceAdapter);
        }

        private void CustomCellTypes()
        {
            CustomCellTypesAdapter = new SQLiteDataAdapter
            {
                MissingSchemaAction = MissingSchemaAction.AddWithKey
            };

            // The three VALUES must follow the order of BsdlLibrarySchema.CustomCellTypeColumns.
            CustomCellTypesAdapter.InsertCommand = new SQLiteCommand(BuildInsertString("CustomCellTypes", BsdlLibrarySchema.CustomCellTypeColumns) 
                + "VALUES(@devid, @path, @cell)");

            CustomCellTypesAdapter.InsertCommand.Parameters.AddRange(new SQLiteParameter[]
            {
                new SQLiteParameter("@devid", DbType.Int64, 10, "DeviceID"),
                new SQLiteParameter("@path", DbType.String, 255, "PackagePath"),
                new SQLiteParameter("@cell", DbType.String, 255, "CellType")
            });

            CustomCellTypesAdapter.SelectCommand = new SQLiteCommand(string.Format("SELECT * FROM `{0}`", "CustomCellTypes"));

            // Matches on DeviceID and CellType only, so deleting one row removes every row for
            // that device and cell type, whatever its PackagePath.
            CustomCellTypesAdapter.DeleteCommand = new SQLiteCommand(string.Format("DELETE FROM `{0}` WHERE ([{1}] = @devid) AND ([{2}] = @celltype)",
                "CustomCellTypes", "DeviceID", "CellType"));

            CustomCellTypesAdapter.DeleteCommand.Parameters.AddRange(new SQLiteParameter[]
            {
                new SQLiteParameter("@devid", DbType.Int64, 10, "DeviceID"),
                new SQLiteParameter("@celltype", DbType.String, 255, "CellType")
            });

            // Only CellType is rewritten; DeviceID and PackagePath identify the row.
            CustomCellTypesAdapter.UpdateCommand = new SQLiteCommand(string.Format("UPDATE `{0}` SET [{1}] = @cell WHERE [{2}] = @devid AND [{3}] = @pfp",
                "CustomCellTypes", "CellType", "DeviceID", "PackagePath"));

            CustomCellTypesAdapter.UpdateCommand.Parameters.AddRange(new SQLiteParameter[]
            {
                new SQLiteParameter("@cell", DbType.String, 255, "CellType"),
                new SQLiteParameter("@devid", DbType.Int32, 10, "DeviceID"),
                new SQLiteParameter("@pfp", DbType.String, 255, "PackagePath")
            });

            m_adapters.Add(CustomCellTypesAdapter);
            m_adapterByTableName.Add("CustomCellTypes", CustomCellTypesAdapter);
        }

        private void CustomCellTypeDefinitions()
        {
            CustomCellTypeDefinitionsAdapter = new SQLiteDataAdapter
            {
                MissingSchemaAction = MissingSchemaAction.AddWithKey
            };

            // The two VALUES must follow the order of
            // BsdlLibrarySchema.CustomCellTypeDefinitionsColumns.
            CustomCellTypeDefinitionsAdapter.InsertCommand = new SQLiteCommand(BuildInsertString("CustomCellTypeDefinitions", BsdlLibrarySchema.CustomCellTypeDefinitionsColumns) 
                + "VALUES(@ctype, @path)");

            CustomCellTypeDefinitionsAdapter.InsertCommand.Parameters.AddRange(new SQLiteParameter[]
            {
                new SQLiteParameter("@ctype", DbType.String, 255, "CellType"),
                new SQLiteParameter("@path", DbType.String, 255, "PackagePath")
            });

            CustomCellTypeDefinitionsAdapter.SelectCommand = new SQLiteCommand(string.Format("SELECT * FROM `{0}`", "CustomCellTypeDefinitions"));

            // Removes every definition row of the cell type at once, across all package paths.
            CustomCellTypeDefinitionsAdapter.DeleteCommand = new SQLiteCommand(
                string.Format("DELETE FROM `{0}` WHERE ([{1}] = @ctype)", "CustomCellTypeDefinitions", "CellType"));

            CustomCellTypeDefinitionsAdapter.DeleteCommand.Parameters.Add(new SQLiteParameter("@ctype", DbType.String, 50, "CellType"));
            
            m_adapters.Add(CustomCellTypeDefinitionsAdapter);
            m_adapterByTableName.Add("CustomCellTypeDefinitions", CustomCellTypeDefinitionsAdapter);
        }

        /// <summary>
        /// For ("T", "A", "B") this gives "INSERT OR IGNORE INTO T ([A],[B]) ". With OR IGNORE,
        /// SQLite skips a row that would break a constraint such as a unique key instead of failing
        /// the statement. The trailing space lets callers append the VALUES clause directly.
        /// </summary>
        private string BuildInsertString(string tableName, params string[] columns)
        {
            return "INSERT OR IGNORE INTO " + tableName + " ([" + columns.StringJoin("],[") + "]) ";
        }

        /// <summary>
        /// Yields the adapters in construction order.
        /// </summary>
        public IEnumerator<SQLiteDataAdapter> GetEnumerator()
        {
            return m_adapters.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Disposes each non-null adapter. The flag is set even when disposing is false, so any
        /// later call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                foreach (SQLiteDataAdapter adapter in m_adapters)                                    
                    if (adapter != null)
                        adapter.Dispose();                
            }

            m_isDisposed = true;
        }   
    }
}
