/*
 * Defines the table and column names of the SQLite library schema. It also checks and converts
 * DataSets read from old XML libraries. CheckOldSchema accepts a DataSet only when its table names
 * and each table's column names exactly match the old layout. Update then renames tables and
 * columns, drops obsolete columns and tables, and moves each device's category link from
 * DeviceHierarchies into a new CategoryID column. The column arrays here fix column order, and
 * BsdlLibraryCreator relies on that order both for CREATE TABLE and for positional inserts.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace MELMELIA.BsdlLibrary
{
	internal static class BsdlLibrarySchema
	{
		/// <summary>
		/// Lists the six tables of the new schema, in the same order BsdlLibraryCreator creates
		/// them.
		/// </summary>
		public static readonly string[] TableNames = new[]
		{
			VersionTable, ManufacturerTable, DeviceTable, HierarchyTable, CustomCellTypesTable, CustomCellTypeDefinitionsTable
		};

		public const string VersionTable = "Version";
		public const string VersionColumn = "Version";

		public static readonly string[] VersionColumns = new[] { VersionColumn };
		public static readonly System.Version CurrentVersion = new System.Version(2, 0, 0, 0);

		public const string ManufacturerTable = "Manufacturer";
		public const string BaseWebsiteColumn = "BaseWebsite";
		public const string IdentifierColumn = "Identifier";
		public const string ManufacturerColumn = "Manufacturer";

		public static readonly string[] ManufacturerColumns = new[] { BaseWebsiteColumn, IdentifierColumn, ManufacturerColumn };

		public const string DeviceTable = "Device";
		public const string DeviceIdColumn = "DeviceID";
		public const string DeviceTypeColumn = "DeviceType";
		public const string IdCodeColumn = "IDCode";
		public const string MaskColumn = "Mask";
		public const string NoPinsColumn = "NoPins";
		public const string PathColumn = "Path";
		public const string RelativePathColumn = "RelativePath";
		public const string RevisionNumberColumn = "RevisionNumber";
		public const string CategoryIdColumn = "CategoryID";

		public static readonly string[] DeviceColumns = new[]
		{
			DeviceIdColumn, CategoryIdColumn, DeviceTypeColumn, IdCodeColumn, ManufacturerColumn, MaskColumn, NoPinsColumn, PathColumn, RelativePathColumn, RevisionNumberColumn
		};

		public const string HierarchyTable = "Hierarchy";
		public const string CommentsColumn = "Comments";
		public const string HierarchyIdColumn = "HierarchyID";
		public const string HierarchyLevelColumn = "HierarchyLevel";
		public const string HierarchyPositionColumn = "HierarchyPosition";
		public const string NameColumn = "Name";
		public const string ParentColumn = "Parent";
		public const string UrlColumn = "URL";

		public static readonly string[] HierarchyColumns = new[]
		{
			CommentsColumn, HierarchyIdColumn, HierarchyLevelColumn, HierarchyPositionColumn, NameColumn, ParentColumn, UrlColumn
		};

		public const string CustomCellTypesTable = "CustomCellTypes";
		public const string CellTypeColumn = "CellType";
		public const string PackageFilePathColumn = "PackagePath";

		public static readonly string[] CustomCellTypeColumns = new[] { DeviceIdColumn, PackageFilePathColumn, CellTypeColumn };

		public const string CustomCellTypeDefinitionsTable = "CustomCellTypeDefinitions";

		public static readonly string[] CustomCellTypeDefinitionsColumns = new[] { CellTypeColumn, PackageFilePathColumn };

		/// <summary>
		/// These are the nine tables an old XML library must contain, no more and no fewer,
		/// compared case-sensitively.
		/// </summary>
		private static readonly string[] m_oldTableNames = new[]
		{
			"VERSION", ManufacturerTable, "HierarchyType", HierarchyTable,
			DeviceTable, "DeviceFootprints", "DeviceHierarchies",
			"CUSTOMCELLTYPES", "CUSTOMCELLTYPEDEFINITIONS"
		};

		/// <summary>
		/// Returns false as soon as any table fails its column check. It then requires the present
		/// table names to equal the old set in both directions, so an extra or a missing table both
		/// fail.
		/// </summary>
		public static bool CheckOldSchema(DataSet data)
		{
			var tablesPresent = new List<string>();
			foreach (DataTable t in data.Tables)
			{
				tablesPresent.Add(t.TableName);

				if (!CheckOldTable(t))
				{
					return false;
				}
			}

			if (!tablesPresent.All(name => m_oldTableNames.Contains(name, System.StringComparer.InvariantCulture)))
			{
				return false;
			}

			if (!m_oldTableNames.All(name => tablesPresent.Contains(name, System.StringComparer.InvariantCulture)))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Builds an empty DataSet with the six new-schema tables. Its columns use the DataColumn
		/// default type, since no type is passed.
		/// </summary>
		public static DataSet CreateNewDataSet()
		{
			var dataSet = new DataSet();
			dataSet.Tables.Add(CreateTable(VersionTable, VersionColumn));
			dataSet.Tables.Add(CreateTable(ManufacturerTable, ManufacturerColumns));
			dataSet.Tables.Add(CreateTable(DeviceTable, DeviceColumns));
			dataSet.Tables.Add(CreateTable(HierarchyTable, HierarchyColumns));
			dataSet.Tables.Add(CreateTable(CustomCellTypesTable, CustomCellTypeColumns));
			dataSet.Tables.Add(CreateTable(CustomCellTypeDefinitionsTable, CustomCellTypeDefinitionsColumns));
			return dataSet;
		}

		private static DataTable CreateTable(string tableName, params string[] columns)
		{
			var table = new DataTable(tableName);
			var tableColumns = new DataColumn[columns.Length];

			int i = 0;
			foreach (string column in columns)
			{
				tableColumns[i] = new DataColumn(column);
				i++;
			}

			table.Columns.AddRange(tableColumns);
			return table;
		}

		/// <summary>
		/// Returns the DataSet unchanged unless it matches the old schema. The steps run in order:
		/// table renames, then column changes, then category mapping, which needs DeviceHierarchies
		/// before it is removed. VERSION, DeviceFootprints and HierarchyType are then dropped. No
		/// Version table remains, so the version row comes only from library creation.
		/// </summary>
		public static DataSet Update(DataSet data)
		{
			if (CheckOldSchema(data))
			{
				UpdateTableNames(data);
				UpdateColumns(data);
				AddCategoriesToDeviceTable(data);

				data.Tables.Remove("VERSION");
				data.Tables.Remove("DeviceFootprints");
				data.Tables.Remove("HierarchyType");
			}
			return data;
		}

		private static void AddCategoriesToDeviceTable(DataSet data)
		{
			// SetOrdinal(1) places CategoryID second, matching DeviceColumns and the Device CREATE
			// statement for positional inserts.
			data.Tables[DeviceTable].Columns.Add(CategoryIdColumn, typeof(long)).SetOrdinal(1);

			foreach (DataRow row in data.Tables[DeviceTable].Rows)
			{
				// This is a linear scan of DeviceHierarchies for each device, and the first link
				// with the same DeviceID wins.
				DataRow catMatch = data.Tables["DeviceHierarchies"].Select().FirstOrDefault(r => (int)r[DeviceIdColumn] == (int)row[DeviceIdColumn]);
				// Devices with no link get category 2, the "Default" hierarchy node seeded by
				// BsdlLibraryCreator.
				row[CategoryIdColumn] = catMatch != null ? (int)catMatch[CategoryIdColumn] : 2L;
			}

			data.Tables.Remove("DeviceHierarchies");
		}

		/// <summary>
		/// This must run after UpdateTableNames and before AddCategoriesToDeviceTable. The removals
		/// and renames assume the exact columns checked by CheckOldTable, and a missing column
		/// would throw.
		/// </summary>
		private static void UpdateColumns(DataSet data)
		{
			data.Tables[DeviceTable].Columns.Remove("NoPinsY");
			data.Tables[HierarchyTable].Columns.Remove("Type");
			data.Tables["Manufacturer"].Columns.Remove("IDCode Binary");
			data.Tables[CustomCellTypesTable].Columns.Remove("RELATIVEPACKAGEFILEPATH");
			data.Tables[CustomCellTypeDefinitionsTable].Columns.Remove("RELATIVEPACKAGEFILEPATH");
			data.Tables[DeviceTable].Columns.Remove("PackageDescription");

			// Rename some columns for consistency with database views.
			data.Tables[CustomCellTypeDefinitionsTable].Columns["CELLTYPE"].ColumnName = CellTypeColumn;
			data.Tables[CustomCellTypeDefinitionsTable].Columns["PACKAGEFILEPATH"].ColumnName = PackageFilePathColumn;
			data.Tables[CustomCellTypesTable].Columns["CELLTYPE"].ColumnName = CellTypeColumn;
			data.Tables[CustomCellTypesTable].Columns["PACKAGEFILEPATH"].ColumnName = PackageFilePathColumn;
			data.Tables[CustomCellTypesTable].Columns["DEVICEID"].ColumnName = DeviceIdColumn;
			data.Tables[DeviceTable].Columns["Relative_Path"].ColumnName = RelativePathColumn;
			// Manufacturer's IDCode becomes Identifier, while the Device table's ID takes the name
			// IDCode. The two renames are in different tables and do not collide.
			data.Tables["Manufacturer"].Columns[IdCodeColumn].ColumnName = IdentifierColumn;
			data.Tables[DeviceTable].Columns["ID"].ColumnName = IdCodeColumn;
			data.Tables["Manufacturer"].Columns["Base Website"].ColumnName = BaseWebsiteColumn;
		}

		private static void UpdateTableNames(DataSet data)
		{
			data.Tables["Manufacturer"].TableName = ManufacturerTable;
			data.Tables[DeviceTable].TableName = DeviceTable;
			data.Tables[HierarchyTable].TableName = HierarchyTable;
			data.Tables["CUSTOMCELLTYPES"].TableName = CustomCellTypesTable;
			data.Tables["CUSTOMCELLTYPEDEFINITIONS"].TableName = CustomCellTypeDefinitionsTable;
		}

		/// <summary>
		/// Maps each old table name to its required column set. Any table name not listed fails.
		/// </summary>
		private static bool CheckOldTable(DataTable table)
		{
			switch (table.TableName)
			{
				case "VERSION":
					return CheckColumns(table, new[]
					{ VersionColumn });

				case ManufacturerTable:
					return CheckColumns(table, new[]
					{ "Base Website", IdCodeColumn, "IDCode Binary", ManufacturerColumn });

				case HierarchyTable:
					return CheckColumns(table, new[]
					{ CommentsColumn, HierarchyIdColumn, HierarchyLevelColumn, HierarchyPositionColumn, NameColumn, ParentColumn, "Type", UrlColumn });

				case "HierarchyType":
					return CheckColumns(table, new[]
					{ "ID", "Type" });

				case "DeviceHierarchies":
					return CheckColumns(table, new[] { CategoryIdColumn, DeviceIdColumn, "ManufacturerID" });

				case "DeviceFootprints":
					return CheckColumns(table, new[] { DeviceIdColumn, "Footprint", "FootprintID" });

				case DeviceTable:
					return CheckColumns(table, new[]
					{ DeviceIdColumn, DeviceTypeColumn, "ID", ManufacturerColumn, MaskColumn, NoPinsColumn,
					  "NoPinsY", "PackageDescription", PathColumn, "Relative_Path", RevisionNumberColumn});

				case "CUSTOMCELLTYPES":
					return CheckColumns(table, new[]
					{ "DEVICEID", "PACKAGEFILEPATH", "RELATIVEPACKAGEFILEPATH", "CELLTYPE" });

				case "CUSTOMCELLTYPEDEFINITIONS":
					return CheckColumns(table, new[] { "CELLTYPE", "PACKAGEFILEPATH", "RELATIVEPACKAGEFILEPATH" });
			}
			return false;
		}

		/// <summary>
		/// With equal counts and two-way containment, the names must match exactly as a set, in any
		/// order. For example, Manufacturer needs exactly Base Website, IDCode, IDCode Binary and
		/// Manufacturer.
		/// </summary>
		private static bool CheckColumns(DataTable table, params string[] expectedColumns)
		{
			if (table.Columns.Count != expectedColumns.Length)
			{
				return false;
			}

			var columnsInTable = table.Columns.OfType<DataColumn>().Select(c => c.ColumnName).ToList();

			if (!columnsInTable.All(name => expectedColumns.Contains(name, System.StringComparer.InvariantCulture)))
			{
				return false;
			}

			if (!expectedColumns.All(name => columnsInTable.Contains(name, System.StringComparer.InvariantCulture)))
			{
				return false;
			}

			return true;
		}
	}
}
