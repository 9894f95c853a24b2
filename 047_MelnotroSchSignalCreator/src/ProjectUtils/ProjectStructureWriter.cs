/*
 * Writes a project-structure text file whose path is the project file path with "Structure"
 * appended. Write walks the hierarchy breadth-first from the top schematic. It emits one
 * TopLevelDocument record, then SheetSymbol records for each sheet symbol leading to a child, then
 * NoMainPathDocument records sorted by file name. Each record is one line of key=value entries
 * separated by '|', gathered in a StringBuilder and written to the file in one call at the end. An
 * instance lives only for a single call of the static Write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melnotro.Sch.Base.Utils;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.ProjectUtils;
using Melnotro.Sch.SignalCreator.Project;
using FileHelper = Melnotro.Sch.Base.Utils.FileHelper;

namespace Melnotro.Sch.SignalCreator.ProjectUtils
{
	public class ProjectStructureWriter
	{
		/// <summary>
		/// Keys written before '=' in each entry; their text appears in the output file, so
		/// changing one changes the file format.
		/// </summary>
		private static class ProjectStructureFields
		{
			public const string Record = "Record";
			public const string SourceDocument = "SourceDocument";
			public const string Designator = "Designator";
			public const string SchDesignator = "SchDesignator";
			public const string FileName = "FileName";
			public const string SheetNumber = "SheetNumber";
			public const string SymbolType = "SymbolType";
			public const string RawFileName = "RawFileName";
			public const string DesignItemId = "DesignItemId";
			public const string SourceLibraryName = "SourceLibraryName";
			public const string ObjectKind = "ObjectKind";
			public const string RevisionGuid = "RevisionGUID";
			public const string ItemGuid = "ItemGUID";
			public const string VaultGuid = "VaultGUID";
		}

		/// <summary>
		/// Values written for the Record key, which is always the first entry of a line.
		/// </summary>
		private static class ProjectStructureRecords
		{
			public const string TopLevelDocument = "TopLevelDocument";
			public const string SheetSymbol = "SheetSymbol";
			public const string NoMainPathDocument = "NoMainPathDocument";
		}

		private readonly ProjectStructure projectStructure;
		private readonly Core.Interfaces.ISchematicsCollection schematics;
		private readonly string projectStructureFilePath;

		/// <summary>
		/// Created at the start of Write; AppendEntry uses it, so the Append methods only work
		/// after Write has set it.
		/// </summary>
		private StringBuilder stringBuilder;

		private ProjectStructureWriter(ProjectStructure projectStructure, Core.Interfaces.ISchematicsCollection schematics,
				string projectFilePath)
		{
			this.projectStructure = projectStructure;
			this.schematics = schematics;
			// A "Free Documents" project is rejected before any file path is built.
			if (Melnotro.Sch.Core.ProjectUtils.ProjectUtils.IsFreeDocumentsProject(projectFilePath))
			{
				throw new ArgumentException("ProjectStructureWriter can't be created for \"Free Documents\" project.");
			}
			// For example, "Proj.ext" becomes "Proj.extStructure" in the same folder.
			projectStructureFilePath = projectFilePath + "Structure";
		}

		public static void Write(ProjectStructure projectStructure, Core.Interfaces.ISchematicsCollection schematics,
				string projectFilePath)
		{
			new ProjectStructureWriter(projectStructure, schematics, projectFilePath).Write();
		}

		private void Write()
		{
			// If the top schematic cannot be resolved, nothing is written, not even an empty file.
			SchematicData topSchematic = schematics.Get(projectStructure.TopSchematicId);
			if (topSchematic == null)
			{
				return;
			}

			stringBuilder = new StringBuilder();
			AppendTopLevelDocumentRecord(topSchematic);

			// The HashSet makes sure each schematic is queued once, even when several sheet
			// symbols or a cycle lead back to it.
			var schematicsToProcess = new Queue<SchematicData>();
			schematicsToProcess.Enqueue(topSchematic);
			var processedSchematicsIDs = new HashSet<Layer2Id> { topSchematic.Id };
			while (schematicsToProcess.Count != 0)
			{
				SchematicData parentSchematic = schematicsToProcess.Dequeue();

				// Reset for each parent, so a sheet symbol with several child infos, as a
				// multi-sheet symbol has, gets records only once. Its children are still all
				// queued, because enqueuing happens before this check.
				var processedParentSheetSymbolIDs = new HashSet<Layer2Id>();
				// ignoreScope is true, so the structure is written whatever the flatten mode.
				IReadOnlyList<SchematicEntryInfo> childInfos = projectStructure.GetSchematicChildSchematicsInfos(parentSchematic.Id, true);
				foreach (SchematicEntryInfo childInfo in childInfos)
				{
					Layer2Id childId = childInfo.ChildSchematicId;
					SchematicData childSchematic = schematics.Get(childId);
					// A child missing from the collection is neither queued nor recorded.
					if (childSchematic == null)
					{
						continue;
					}

					if (processedSchematicsIDs.Add(childId))
					{
						schematicsToProcess.Enqueue(childSchematic);
					}

					Layer2Id parentSheetSymbolId = childInfo.ParentSheetSymbolId;
					if (!processedParentSheetSymbolIDs.Add(parentSheetSymbolId))
					{
						continue;
					}

					SheetSymbol parentSheetSymbol = parentSchematic.GetObject<SheetSymbol>(parentSheetSymbolId);
					if (parentSheetSymbol == null)
					{
						continue;
					}

					string sheetNumber;
					// A multi-sheet symbol lists the sheet numbers of all its targets. Otherwise
					// the child's own number is used, left blank for a device sheet.
					if (parentSheetSymbol.IsMultiSheetSymbol())
					{
						sheetNumber = GetSheetNumberFromMultiSheetSymbol(parentSheetSymbol);
					}
					else
					{
						sheetNumber = childSchematic.IsDeviceSheet ? string.Empty : childSchematic.GetSheetNumber();
					}
					// Index 0 holds the file name and index 1 the raw file name.
					var fileNameAndRawFileName = GetFileNameAndRawFileNameFromSheetSymbol(parentSheetSymbol, childSchematic);
					if (childInfo.ComesFromRepeatSheetSymbol)
					{
						// Each name produced from the repeat designator gets its own record with
						// that name as Designator. SchDesignator still holds the symbol's own
						// designator, and every record shares the file names and sheet number.
						var repeatedDesignators = Core.Model.RepeatsNames.Create(parentSheetSymbol.GetDesignator()).GetNames();
						foreach (string repeatedDesignator in repeatedDesignators)
						{
							AppendSheetSymbolRecord(parentSheetSymbol, parentSchematic.GetFileName(), repeatedDesignator,
									fileNameAndRawFileName[0], sheetNumber, fileNameAndRawFileName[1]);
						}
					}
					else
					{
						AppendSheetSymbolRecord(parentSheetSymbol, parentSchematic.GetFileName(), parentSheetSymbol.GetDesignator(),
								fileNameAndRawFileName[0], sheetNumber, fileNameAndRawFileName[1]);
					}
				}
			}

			// Output order comes from the comparator on file names, not from the order of
			// NoMainPathSchematicsIds.
			IEnumerable<SchematicData> noMainPathSchematics =
					projectStructure.GetNoMainPathSchematics(schematics).OrderBy(sch => sch.GetFileName(),
							AlphaNumericComparatorFast.Instance);

			foreach (SchematicData noMainPathSchematic in noMainPathSchematics)
			{
				// These records name the top schematic's file as their source document.
				AppendNoMainPathDocumentRecord(noMainPathSchematic, topSchematic.GetFileName());
			}

			FileHelper.WriteAllText(projectStructureFilePath, stringBuilder.ToString(), true);
		}

		/// <summary>
		/// Sheet numbers are taken in the order of the symbol's schematic names and joined with
		/// ';'. An unresolved or device sheet gives an empty slot, so three names whose second is a
		/// device sheet give "1;;3".
		/// </summary>
		private string GetSheetNumberFromMultiSheetSymbol(SheetSymbol multiSheetSymbol)
		{
			var childNames = multiSheetSymbol.GetSymbolSchematicNames();
			var sheetNumbers = new string[childNames.Count];
			for (int i = 0; i < childNames.Count; i++)
			{
				SchematicData childSchematicData = schematics.Get(childNames[i]);
				if (childSchematicData != null && !childSchematicData.IsDeviceSheet)
				{
					sheetNumbers[i] = childSchematicData.GetSheetNumber();
				}
				else
				{
					sheetNumbers[i] = string.Empty;
				}
			}
			return string.Join(";", sheetNumbers);
		}

		/// <summary>
		/// A multi-sheet symbol puts its raw file name in both slots. A symbol with a valid type
		/// gives the child's resolved file name and the symbol's raw name. An invalid symbol type
		/// puts the child's file name in both slots.
		/// </summary>
		private string[] GetFileNameAndRawFileNameFromSheetSymbol(SheetSymbol sheetSymbol, SchematicData childSchematic)
		{
			var result = new string[2];
			if (sheetSymbol.IsMultiSheetSymbol())
			{
				result[0] = result[1] = sheetSymbol.GetSymbolSchematicFileNameRaw();
			}
			else
			{
				bool doesSymbolPointToAValidFile = sheetSymbol.SchData.GetSymbolType() != Rt_Schematic.TSheetSymbolType.sstInvalid;
				if (doesSymbolPointToAValidFile)
				{
					result[0] = childSchematic.GetFileName();
					result[1] = sheetSymbol.GetSymbolSchematicFileNameRaw();
				}
				else
				{
					result[0] = result[1] = childSchematic.GetFileName();
				}
			}
			return result;
		}

		private void AppendTopLevelDocumentRecord(SchematicData topSchematic)
		{
			AppendEntry(ProjectStructureFields.Record, ProjectStructureRecords.TopLevelDocument);
			AppendEntry(ProjectStructureFields.FileName, topSchematic.GetFileName());
			AppendEntry(ProjectStructureFields.SheetNumber, topSchematic.GetSheetNumber(), isRecordLastEntry: true);
		}

		private void AppendSheetSymbolRecord(SheetSymbol sheetSymbol, string sourceDocument, string designator, string fileName,
				string sheetNumber, string rawFileName)
		{
			var sheetSymbolData = sheetSymbol.SchData;
			AppendEntry(ProjectStructureFields.Record, ProjectStructureRecords.SheetSymbol);
			AppendEntry(ProjectStructureFields.SourceDocument, sourceDocument);
			AppendEntry(ProjectStructureFields.Designator, designator);
			AppendEntry(ProjectStructureFields.SchDesignator, sheetSymbol.GetDesignator());
			AppendEntry(ProjectStructureFields.FileName, fileName);
			AppendEntry(ProjectStructureFields.SheetNumber, sheetNumber);
			// The symbol type is written as its string from the constant table, indexed by the
			// type value.
			AppendEntry(ProjectStructureFields.SymbolType, Rt_Schematic.Consts.cSheetSymbolTypeStrings[sheetSymbolData.GetSymbolType()]);
			AppendEntry(ProjectStructureFields.RawFileName, rawFileName);
			AppendEntry(ProjectStructureFields.DesignItemId, sheetSymbolData.GetDesignItemId());
			AppendEntry(ProjectStructureFields.SourceLibraryName, sheetSymbolData.GetSourceLibraryName());
			// Every SheetSymbol record gets the same ObjectKind, the managed-sheet workspace
			// object id as a string.
			AppendEntry(ProjectStructureFields.ObjectKind,
					Melnotro.Sch.Base.Utils.BasicTypes.GetWorkspaceObjectIdEnumAsString(RT_Workspace.TWorkspaceObjectId.eWorkspaceObjectId_ManagedSheet));
			AppendEntry(ProjectStructureFields.RevisionGuid, sheetSymbolData.GetRevisionGUID());
			AppendEntry(ProjectStructureFields.ItemGuid, sheetSymbolData.GetItemGUID());
			AppendEntry(ProjectStructureFields.VaultGuid, sheetSymbolData.GetVaultGUID(), isRecordLastEntry: true);
		}

		private void AppendNoMainPathDocumentRecord(SchematicData noMainPathSchematic, string sourceDocument)
		{
			AppendEntry(ProjectStructureFields.Record, ProjectStructureRecords.NoMainPathDocument);
			AppendEntry(ProjectStructureFields.SourceDocument, sourceDocument);
			AppendEntry(ProjectStructureFields.FileName, noMainPathSchematic.GetFileName());
			AppendEntry(ProjectStructureFields.SheetNumber, noMainPathSchematic.GetSheetNumber(), isRecordLastEntry: true);
		}

		/// <summary>
		/// A null or empty value becomes a single space, so AppendEntry("SheetNumber", "") writes
		/// "SheetNumber= |". The last entry of a record ends the line instead of adding '|', so no
		/// line ends with a separator.
		/// </summary>
		private void AppendEntry(string key, string value, bool isRecordLastEntry = false)
		{
			if (string.IsNullOrEmpty(value))
			{
				value = " ";
			}

			stringBuilder.Append(key);
			stringBuilder.Append('=');
			stringBuilder.Append(value);
			if (isRecordLastEntry)
			{
				stringBuilder.AppendLine();
			}
			else
			{
				stringBuilder.Append('|');
			}
		}
	}
}
