namespace MELMELIA.DeveloperCommon.BusinessLayer.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.IO;
	using System.Drawing;

	using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
	using MELMELIA.IO;
	using MELMELIA.ProjectClasses;
	using MELMELIA.AppsCommon;
	using MELMELIA.Library;
	using MELMELIA.Collections;
	using MELMELIA.ProjectClasses.Parser;
	using MELMELIA.AppsCommon.QueryProject;
	using MELMELIA.Controls.GridModel;
	using MELMELIA.ProjectClasses.Classification;
	using MELMELIA.Common;

	using Autofac;

	[Lifetime(Lifetime.Singleton)]
	public class ConfigureConnectDeviceController : IConfigureConnectDeviceController
	{
		readonly IQueryDeviceController m_queryDevice;
		readonly ILibraryQueryService m_queryLibrary;
		readonly IDefinitionFromLibraryController m_libraryDefinition;
		readonly RootIoContext m_projectIo;
		readonly IPassiveDeviceCategorisationSuggester m_passiveSuggester;

		public ConfigureConnectDeviceController(RootIoContext projectIo,
												IQueryDeviceController queryDevice,
												IDefinitionFromLibraryController libraryDefinition,
												IPassiveDeviceCategorisationSuggester passiveSuggester,
												ILibraryQueryService queryLibrary)
		{
			m_projectIo = projectIo;
			m_queryDevice = queryDevice;
			m_libraryDefinition = libraryDefinition;
			m_passiveSuggester = passiveSuggester;
			m_queryLibrary = queryLibrary;
		}

		/// <summary>
		/// Gets a list of LibraryFile objects filtered by the devices selected and sorted alphabetically by FileName.
		/// Gets a list of all existing files that do not match with a library file sorted alphabetically by filename.
		/// Gets a list of all existing .pdd files not referenced in the project boards that is not part of a library sorted alphabetically by filename.
		/// The default library is at the top.
		///
		/// Display data row structure:
		///
		/// [header]
		/// (0) Filename    | (1) Library | (2) Description
		/// [separator]
		/// [library data]
		/// (0) Filename    | (1) Library | (2) Description
		///
		/// [separator]
		///
		/// [existing file data]
		/// [existing file data]
		/// </summary>
		/// <param name="devicesToConfigure">List of devices set to configure.</param>
		/// <returns>The list of rows split by library files and local .pdd files</returns>
		public IEnumerable<IEnumerable<IGridCell>> GetSuggestedFiles(IEnumerable<DeviceDescriptor> devicesToConfigure)
		{
			// Rows are produced lazily, so the devices, boards and library are queried when the
			// caller enumerates, not when this method is called.
			yield return new List<IGridCell>
				{
					new GridCellColumnHeader { Text = "File" },
					new GridCellColumnHeader { Text = "Library" },
					new GridCellColumnHeader { Text = "Description" }
				};

			// Get a list of all library files that match with the connected devices
			List<LibraryFile> libraryFiles = devicesToConfigure.SelectMany(d => m_passiveSuggester.GetPassiveSuggestions(d, false)).Distinct(LibraryFileEqualityComparer.Instance).OrderBy(lf => lf.FileName).ToList();

			foreach (LibraryFile libraryFile in libraryFiles)
			{
				yield return GetLibraryFileRow(libraryFile);
			}

			// Files used by several boards collapse to one row. The case-insensitive key means
			// "A.pdd" and "a.pdd" give a single row, keeping the first seen; the order is only
			// applied after that step.
			var existingFiles = m_queryDevice.AllBoards
											.SelectMany(board => board.PDDConnections)
											.Select(pddInfo => new { File = pddInfo.Filename, Description = pddInfo.PDDFile.Description })
											.DistinctBy(connection => connection.File.ProjectFileName.ToUpperInvariant())
											.OrderBy(connection => connection.File.ProjectFileName);

			// Shared by both loops below so that at most one separator is emitted, before
			// whichever existing or unreferenced file row comes first. It is cleared even when no
			// library rows exist, and then no separator is shown at all.
			bool addSeparator = true;
			foreach (var usedFile in existingFiles)
			{
				// Is the file part of a library but has different checksums
				if (m_queryDevice.AllBoards.Any(b => b.ReferencesLibraryFile(usedFile.File, out Guid _)) &&
					libraryFiles.Any(lf => PathUtils.PathsEqual(lf.FileName, Path.GetFileName(usedFile.File.FileName))))
				{
					bool? value = m_libraryDefinition.CompareCheckSumToLibrary(usedFile.File);
					if (value != null && value.Value == true)
					{
						continue;
					}
				}

				// Add a separator if this is the first existing file found
				if (libraryFiles.Count > 0 && addSeparator)
				{
					yield return GetSeparatorRow();
				}
				addSeparator = false;

				yield return GetExistingFileRow(usedFile.File, usedFile.Description);
			}

			IOrderedEnumerable<ExtraPddInfo> unreferencedFiles = m_queryDevice.AllUnusedPDDFiles.OrderBy(info => info.Filename);
			foreach (ExtraPddInfo info in unreferencedFiles)
			{
				if (libraryFiles.Count > 0 && addSeparator)
				{
					yield return GetSeparatorRow();
				}
				addSeparator = false;
				// Each unreferenced file is parsed for its description as the rows are enumerated,
				// so enumerating the result again parses the files again.
				MelmeliaFile file = m_projectIo.CreateFile(info.Filename, MelmeliaFileType.Pdd);
				PddParser parser = new PddParser();
				string description = parser.Parse(file).Description;
				yield return GetExistingFileRow(file, description);
			}
		}

		/// <summary>
		/// Gets a suggested device note string from a given set of DeviceDescriptors.
		/// </summary>
		/// <param name="devicesToConfigure">The set of DeviceDescriptors to get a suggested note string from.</param>
		/// <returns>Returns a suggested note string. Empty string if no note could be suggested.</returns>
		public string GetDeviceNote(IEnumerable<DeviceDescriptor> devicesToConfigure)
		{
			if (devicesToConfigure.Any())
			{
				// The first device's note is the candidate even if it is empty; later devices with
				// an empty note never cancel it, but any differing non-empty note does. So notes
				// "A", "", "A" give "A", while "", "B" gives "" because the empty first note
				// differs from "B".
				string note = m_queryDevice.DeviceNote(devicesToConfigure.First());
				foreach (DeviceDescriptor device in devicesToConfigure.Skip(1))
				{
					string deviceNote = m_queryDevice.DeviceNote(device);
					if (!String.IsNullOrEmpty(deviceNote) && !note.Equals(deviceNote))
					{
						return "";
					}
				}

				return note;
			}

			return "";
		}

		/// <summary>
		/// Determines if warnings should be shown i.e. at least one device has noWarn not set to true.
		/// </summary>
		/// <param name="devicesToConfigure">The set of ConnectPDDDeviceDescriptors to determine if warnings should be shown.</param>
		/// <returns>Returns true if at least one device has noWarn not set to true.</returns>
		public bool GetShowWarnings(IEnumerable<ConnectPDDDeviceDescriptor> devicesToConfigure)
		{
			// An empty set gives false, so warnings are off when no device is selected.
			return devicesToConfigure.Any(d => !d.NoWarn);
		}

		/// <summary>
		/// Gets MelmeliaFile of the common melmelia or pdd file from existing files in a given set of ConnectPDDDeviceDescriptors.
		/// </summary>
		/// <param name="devicesToConfigure">The set of ConnectPDDDeviceDescriptors to determine if a common melmelia or pdd file already exists.</param>
		/// <returns>Returns an MelmeliaFile object of a common melmelia or pdd file from existing files. Null if not all devices in the given set have the same existing melmelia or pdd file.</returns>
		public MelmeliaFile GetCommonMelmeliaFile(IEnumerable<ConnectPDDDeviceDescriptor> devicesToConfigure)
		{
			// No existing files
			if (devicesToConfigure == null || !devicesToConfigure.Any())
			{
				return null;
			}

			// Only use an existing file if it exists in the project and not one from library
			if (!devicesToConfigure.Any(d => d.GetFileOrigin(m_queryDevice) == AssignedFileSettingsDescriptor.FileOrigin.Library))
			{
				MelmeliaFile firstFile = devicesToConfigure.First().Filename;
				// All files are the same melmelia or pdd file
				if (!devicesToConfigure.Skip(1).Any(d => !PathUtils.PathsEqual(d.Filename.ProjectFileName, firstFile.ProjectFileName)))
				{
					return firstFile;
				}
				else
				{
					// Files are not the same
					return null;
				}
			}
			else
			{
				// At least one of the existing files is from a library
				return null;
			}
		}

		/// <summary>
		/// Gets a LibraryFile of the common library melmelia or pdd file from existing files in a given set of ConnectPDDDeviceDescriptors.
		/// </summary>
		/// <param name="devicesToConfigure">The set of ConnectPDDDeviceDescriptors to determine if a common library melmelia or pdd file already exists.</param>
		/// <returns>Returns a LibraryFile object of a common library melmelia or pdd file from existing files. Null if not all devices in the given set have the same existing library melmelia or pdd file.</returns>
		public LibraryFile GetCommonLibraryFile(IEnumerable<ConnectPDDDeviceDescriptor> devicesToConfigure)
		{
			// No existing files
			if (devicesToConfigure == null || !devicesToConfigure.Any() || devicesToConfigure.Any(d => !(d.GetFileOrigin(this.m_queryDevice) == AssignedFileSettingsDescriptor.FileOrigin.Library)))
			{
				return null;
			}

			ConnectPDDDeviceDescriptor firstFile = devicesToConfigure.First();
			// Not all files are the same library melmelia or pdd file
			if (devicesToConfigure.Skip(1).Any(d => !MatchesFirstFile(d)))
			{
				return null;
			}

			// GetFile reports an unknown file through a NullLibraryFile object rather than null;
			// it is turned into null here so callers see the same result as a mismatch.
			LibraryFile referencedFile = this.m_queryLibrary.GetLibraryById(firstFile.LibraryId).GetFile(firstFile.Filename);
			if (referencedFile is NullLibraryFile)
			{
				return null;
			}

			return referencedFile;

			bool MatchesFirstFile(ConnectPDDDeviceDescriptor device)
			{
				// Both the file name, ignoring case, and the library id must match, since
				// different libraries may hold files of the same name.
				bool fileNameMatch = device.Filename.FileName.Equals(firstFile.Filename.FileName, StringComparison.OrdinalIgnoreCase);
				bool libraryMatch = device.LibraryId == firstFile.LibraryId;

				return fileNameMatch && libraryMatch;
			}
		}

		/// <summary>
		/// Gets row of existing melmelia or pdd file in GridCell format.
		/// </summary>
		/// <param name="file">The existing melmelia or pdd file to get the data row for.</param>
		/// <param name="description">The description of the existing melmelia or pdd file.</param>
		/// <returns>The IGridCell representation for adding to a GridControlDataSource.</returns>
		public IEnumerable<IGridCell> GetExistingFileRow(MelmeliaFile file, string description)
		{
			GridCellTextBox filenameCell = new GridCellTextBox
			{
				Text = file.ProjectFileName,
				ReadOnly = true,
				Tag = file
			};

			GridCellTextBox libraryCell = new GridCellTextBox
			{
				Text = "",
				ReadOnly = true
			};

			GridCellTextBox descriptionCell = new GridCellTextBox
			{
				Text = description,
				ReadOnly = true
			};

			// Color red if not found
			if (!File.Exists(m_projectIo.GetFullPath(file.ProjectFileName)))
			{
				filenameCell.ForeColor = descriptionCell.ForeColor = libraryCell.ForeColor = Color.Red;
			}

			yield return filenameCell;
			yield return libraryCell;
			yield return descriptionCell;
		}

		/// <summary>
		/// Gets row of library melmelia or pdd file in GridCell format.
		/// </summary>
		/// <param name="libraryFile">The library melmelia or pdd file to get the data row for.</param>
		/// <returns>The IGridCell representation for adding to a GridControlDataSource.</returns>
		public IEnumerable<IGridCell> GetLibraryFileRow(LibraryFile libraryFile)
		{
			yield return new GridCellTextBox
			{
				Text = libraryFile.FileName,
				ReadOnly = true,
				Tag = libraryFile
			};
			yield return new GridCellTextBox
			{
				Text = this.m_queryLibrary.GetLibraryById(libraryFile.LibraryId).Name,
				ReadOnly = true
			};
			yield return new GridCellTextBox
			{
				Text = libraryFile.Description,
				ReadOnly = true
			};
		}

		IEnumerable<IGridCell> GetSeparatorRow()
		{
			// A single cell spanning all three columns acts as the whole row; being unselectable
			// stops the user from choosing it as a file.
			yield return new GridCellTextBox
			{
				Text = "",
				ColumnSpan = 3,
				BackColor = SystemColors.Control,
				ReadOnly = true,
				Unselectable = true
			};
		}

		/// <summary>
		/// Gets the description of a pdd file from the given filepath.
		/// </summary>
		/// <param name="path">Filepath of the pdd file to get the description of.</param>
		/// <returns>Returns the description of the given file, empty string if it is not a valid pdd file.</returns>
		public string GetPDDDescription(string path)
		{
			PddParser parser = new PddParser();
			PDDFile pddFile = parser.Parse(this.m_projectIo.CreateFile(path, MelmeliaFileType.Pdd));
			return pddFile.Description;
		}
	}
}
