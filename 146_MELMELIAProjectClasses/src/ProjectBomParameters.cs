using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
	/// <summary>
	/// Class to contain parameters/settings/data associated with a BOM file for the project.
	/// </summary>
	[XmlType("BOM")]
	public class ProjectBomParameters : FutureProofSerializationBase
	{
		/// <summary>
		/// Get or set the path of the BOM file for this board.
		/// </summary>
		[DefaultValue("")]
		public String Path
		{
			// The getter always returns empty, so this value is never written back out; the setter
			// only carries an old stored path into a BomFile source.
			get { return string.Empty; }
			set
			{
				// A null or empty path adds no source, so a missing element leaves the sources as
				// they are.
				if (!string.IsNullOrEmpty(value))
				{
					AddSource(new BomSource(value, BomSourceType.BomFile));
				}
			}
		}

		/// <summary>
		/// Get or set the type of the BOM file for this board.
		/// </summary>
		[XmlIgnore]
		public BomFileType BomType { get; set; }

		/// <summary>
		/// Get or set a string representation of <see cref="BomType"/>
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), XmlElement("DataType"), DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string DataType
		{
			// Delimited is written as "Delimiters" and the setter reads that spelling back, so the
			// stored text round-trips; every other type uses its enum name.
			get { return BomType == BomFileType.Delimited ? "Delimiters" : BomType.ToString(); }
			set
			{
				if (String.Equals(value, "delimiters", StringComparison.InvariantCultureIgnoreCase))
				{
					BomType = BomFileType.Delimited;
				}
				else if (Enum.TryParse(value, ignoreCase: true, out BomFileType type))
				{
					BomType = type;
				}
				else
				{
					// Text that neither matches "delimiters" nor parses as a BomFileType falls
					// back to Csv, so a stored value never fails to load.
					BomType = BomFileType.Csv;
				}
			}
		}

		/// <summary>
		/// Get or set the character(s) used as column delimiters when parsing BOM files.
		/// </summary>
		public char[] ColumnDelimiters
		{
			get { return m_columnDelimiters; }
			// Null is stored as an empty array, so readers can enumerate this without a null
			// check.
			set { m_columnDelimiters = value ?? new char[0]; }
		}
		private char[] m_columnDelimiters = new char[0];

		/// <summary>
		/// Get or set whether consecutive column delimiter characters count as single or multiple column breaks when 
		/// parsing column data.
		/// </summary>
		public bool ConsecDelimiters { get; set; }

		/// <summary>
		/// Get or set the character(s) used a device reference delimiters when parsing Bom files.
		/// Two or more device reference, e.g. R1,R3 or C2|C4|C6, can be specified as a unit within a BOM file. This is done by using the
		/// characters configured here to delimit those device references.
		/// </summary>
		public char[] DevRefDelimiters
		{
			get { return m_devRefDelimiters; }
			// Null is stored as an empty array, as with ColumnDelimiters.
			set { m_devRefDelimiters = value ?? new char[0]; }
		}
		private char[] m_devRefDelimiters = new char[0];

		/// <summary>
		/// Get the source used for the current BOM import.
		/// Returns <see cref="BomSource.NullSource"/> if no BOM import has been done.
		/// </summary>
		[XmlIgnore]
		public BomSource CurrentBomFileSource => GetSourceOfType(BomSourceType.BomFile);

		/// <summary>
		/// Get the source used for the current netlist import.
		/// Returns <see cref="BomSource.NullSource"/> if no netlist import has been done.
		/// </summary>
		[XmlIgnore]
		public BomSource CurrentNetlistSource => GetSourceOfType(BomSourceType.Netlist);

		/// <summary>
		/// Old BOM setting imported where <see cref="BomFieldParameter"/> has yet to be implemented
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DefaultValue(-1)]
		public int RefIndex { get { return -1; } set { ImportOldValue(value, BomField.Reference); } }
		/// <summary>
		/// Old BOM setting imported where <see cref="BomFieldParameter"/> has yet to be implemented
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DefaultValue(-1)]
		public int DescIndex { get { return -1; } set { ImportOldValue(value, BomField.Description); } }
		/// <summary>
		/// Old BOM setting imported where <see cref="BomFieldParameter"/> has yet to be implemented
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DefaultValue(-1)]
		public int ValueIndex { get { return -1; } set { ImportOldValue(value, BomField.Value); } }
		/// <summary>
		/// Old BOM setting imported where <see cref="BomFieldParameter"/> has yet to be implemented
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DefaultValue(-1)]
		public int UnfittedIndex { get { return -1; } set { ImportOldValue(value, BomField.Unfitted); } }
		/// <summary>
		/// Old BOM setting imported where <see cref="BomFieldParameter"/> has yet to be implemented
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DefaultValue(-1)]
		public int FootprintIndex { get { return -1; } set { ImportOldValue(value, BomField.Footprint); } }
		/// <summary>
		/// Old BOM setting imported where <see cref="BomFieldParameter"/> has yet to be implemented
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), DefaultValue(-1)]
		public int PartNumberIndex { get { return -1; } set { ImportOldValue(value, BomField.PartNumber); } }

		/// <summary>
		/// Get or set whether to determine Device Value and Description values from a combined entry in the 
		/// Description column of the BOM file.
		/// 
		/// When this is set to true, the Description column will be split on the colon character. e.g. 
		/// Xilinx, XC7K_FFG676_V1, Rev C4, RoHS: XC7K160T-1FFG676C (black circle note) + XC7K_FFG676_V1, rev C4, TH st-up, Rohs, direct sold from Xilinx, no ECN allowed
		/// 
		/// Would become:
		/// 
		/// Device Value: Xilinx, XC7K_FFG676_V1, Rev C4, RoHS 
		/// Device Description: XC7K160T-1FFG676C (black circle note) + XC7K_FFG676_V1, rev C4, TH st-up, Rohs, direct sold from Xilinx, no ECN allowed
		/// 
		/// When set to false, the import process will expect the Device Value and Device Description to be separate columns in the BOM file.
		/// </summary>
		[DefaultValue(false)]
		public bool ExtractFromDesc
		{
			get
			{
				// The getter always returns false; the real value is kept on the current BOM file
				// source.
				return false;
			}
			set
			{
				// CurrentBomFileSource returns NullSource rather than null when no BomFile source
				// exists, so this test passes and the value is then written onto NullSource.
				if (CurrentBomFileSource != null)
				{
					CurrentBomFileSource.ExtractFromDesc = value;
				}
			}
		}

		/// <summary>
		/// Start import on which line of a BOM file?
		/// </summary>
		public int StartLine { get; set; } = 1;

		public List<int> Splitters { get; set; } = new List<int>();

		/// <summary>
		/// Get or set whether a fresh BOM import will be automatically done following each fresh netlist import.
		/// </summary>
		[DefaultValue(true)]
		public bool AutoNetlistBomImport { get; set; } = true;

		/// <summary>
		/// The BOM field parameters stored for each BOM source.
		/// </summary>
		public SerializableDictionary<BomSource, SerializableList<BomFieldParameter>> AllBomFieldParameters =
			new SerializableDictionary<BomSource, SerializableList<BomFieldParameter>>();

		public ProjectBomParameters() { }

		public ProjectBomParameters Clone()
		{
			// MemberwiseClone shares the delimiter arrays and the Splitters list with this
			// instance; only the parameter dictionary is rebuilt below.
			var clone = MemberwiseClone() as ProjectBomParameters;

			var allBfps = new SerializableDictionary<BomSource, SerializableList<BomFieldParameter>>();
			foreach (var kvp in AllBomFieldParameters)
			{
				// Keys stay the same BomSource objects, while each BomFieldParameter is copied, so
				// editing a field value on the clone leaves this instance unchanged.
				allBfps.Add(kvp.Key, new SerializableList<BomFieldParameter>(kvp.Value.Select(p => new BomFieldParameter(p))));
			}
			clone.AllBomFieldParameters = allBfps;

			return clone;
		}

		public override bool Equals(object obj)
		{
			return DeepEquals(obj as ProjectBomParameters);
		}

		public bool DeepEquals(ProjectBomParameters other)
		{
			if (other == null)
			{
				return false;
			}

			if (BomType != other.BomType)
			{
				return false;
			}

			if (ConsecDelimiters != other.ConsecDelimiters)
			{
				return false;
			}

			// DataType is derived from BomType, so this check adds nothing once the BomType check
			// above has passed.
			if (DataType != other.DataType)
			{
				return false;
			}

			if (AutoNetlistBomImport != other.AutoNetlistBomImport)
			{
				return false;
			}

			if (StartLine != other.StartLine)
			{
				return false;
			}

			// Set comparison, so order is ignored: delimiters ",;" equal ";,".
			if (!Splitters.IsSameSet(other.Splitters))
			{
				return false;
			}

			if (!ColumnDelimiters.IsSameSet(other.ColumnDelimiters))
			{
				return false;
			}

			if (!DevRefDelimiters.IsSameSet(other.DevRefDelimiters))
			{
				return false;
			}

			// Same key set first, so the loop below only needs to look one way.
			if (!AllBomFieldParameters.Keys.IsSameSet(other.AllBomFieldParameters.Keys))
			{
				return false;
			}

			foreach (KeyValuePair<BomSource, SerializableList<BomFieldParameter>> kvp in AllBomFieldParameters)
			{
				if (!other.AllBomFieldParameters.TryGetValue(kvp.Key, out SerializableList<BomFieldParameter> otherValue))
				{
					return false;
				}

				if (!kvp.Value.IsSameSet(otherValue))
				{
					return false;
				}
			}

			return true;
		}

		public override int GetHashCode()
		{
			// This hashes the list, array and dictionary references, not their contents, while
			// DeepEquals compares contents; two equal instances can hash differently.
			return (BomType.GetHashCode() ^
				DataType.GetHashCode() ^
				StartLine.GetHashCode() ^
				Splitters.GetHashCode() ^
				ColumnDelimiters.GetHashCode() ^
				DevRefDelimiters.GetHashCode() ^
				AllBomFieldParameters.GetHashCode());
		}

		public override string ToString()
		{
			// A missing BOM file source, or one with an empty path, prints "(null)".
			return string.IsNullOrEmpty(CurrentBomFileSource?.FilePath) ? "(null)" : $"{CurrentBomFileSource.FilePath} ({BomType})";
		}

		/// <summary>
		/// Get whether there is any BOM information present.
		/// </summary>
		public bool HasBomInformation()
		{
			// A source with no parameters does not count, so sources added by AddSource alone give
			// false.
			return
				AllBomFieldParameters.Any(kvp => kvp.Value.Count > 0);
		}

		#region BomFieldParameters-related methods

		/// <summary>
		/// Gets a parameter value for the passed <see cref="BomSource"/> and <see cref="BomField"/>, or null if no
		/// parameter has previously been set for the passed combination.
		/// Passing <see cref="BomSource.NullSource"/> or null source parameters are valid and will always return null.
		/// </summary>
		/// <returns>The value of the parameter if it has been previously set by the user.
		/// Null if no parameter found for the passed parameters</returns>
		public string GetParameterValue(BomSource source, BomField field)
		{
			// A null source returns null before the lookup, since a dictionary lookup would throw
			// on a null key.
			if (source != null && AllBomFieldParameters.TryGetValue(source, out SerializableList<BomFieldParameter> parameters))
			{
				// Only the first match is returned; SetParameter keeps at most one entry per
				// field.
				return parameters.FirstOrDefault(fp => fp.Field.Equals(field))?.Value;
			}
			return null;
		}

		/// <summary>
		/// Get the <see cref="BomFieldParameter"/>s of the passed <see cref="BomField"/> from all <see cref="BomSource"/>s
		/// </summary>
		/// <returns>Collection of <see cref="BomFieldParameter"/>s of the passed <see cref="BomField"/> from all <see cref="BomSource"/>s</returns>
		public IEnumerable<BomFieldParameter> GetParameters(BomField field)
		{
			return AllBomFieldParameters.Values.SelectMany(v => v.Where(bfp => bfp.Field.Equals(field)));
		}

		/// <summary>
		/// Get the <see cref="BomFieldParameter"/> for the passed <see cref="BomSource"/>
		/// </summary>
		/// <param name="source"></param>
		/// <returns>Collection of <see cref="BomFieldParameter"/>s from the passed <see cref="BomSource"/>.
		/// Empty collection if no <see cref="BomFieldParameter"/> data</returns>
		public IEnumerable<BomFieldParameter> GetParameters(BomSource source)
		{
			if (source != null && AllBomFieldParameters.TryGetValue(source, out SerializableList<BomFieldParameter> parameters))
			{
				return parameters;
			}
			return Enumerable.Empty<BomFieldParameter>();
		}

		/// <summary>
		/// Adds (if an equivalent source doesn't already exist) and sets the passed parameter for the passed source
		/// </summary>
		public void SetParameter(BomSource source, BomField field, string data)
		{
			AddSource(source);
			// Any existing entry for the field is removed first, so each source holds one value
			// per field.
			AllBomFieldParameters[source].RemoveAll(p => p.Field.Equals(field));
			AllBomFieldParameters[source].Add(new BomFieldParameter(field, data));
		}

		/// <summary>
		/// Remove the stored parameter for the passed source and field pair 
		/// </summary>
		public void ClearParameter(BomSource source, BomField field)
		{
			// There is no null check on source here, unlike GetParameterValue.
			if (AllBomFieldParameters.TryGetValue(source, out SerializableList<BomFieldParameter> parameters))
			{
				parameters.RemoveAll(f => f.Field.Equals(field));
				// When the last field is cleared, the source itself is removed as well.
				if (parameters.Count == 0)
				{
					// this will allow the dictionary to accept a new source try as part of the next SetParameter call, as otherwise
					// the BomFieldParameter will never get cleared when the dictionary is rewritten to the project
					AllBomFieldParameters.Remove(source);
				}
			}
		}

		/// <summary>
		/// Resets all user parameter data including <see cref="ExtractFromDesc"/>
		/// </summary>
		public void ResetAllParameters()
		{
			AllBomFieldParameters.Clear();
			// This goes through the ExtractFromDesc setter, so it is written onto the current BOM
			// file source. Because the dictionary was just cleared, that source is NullSource at
			// this point.
			ExtractFromDesc = true;
		}

		/// <summary>
		/// Resets all user parameters for the given source
		/// </summary>
		/// <param name="source"></param>
		public void ResetParameters(BomSource source)
		{
			if (source != null && AllBomFieldParameters.ContainsKey(source))
			{
				// The source stays as a key with an empty list, so CurrentBomFileSource and
				// CurrentNetlistSource still find it.
				AllBomFieldParameters[source] = new SerializableList<BomFieldParameter>();
			}
		}

		/// <summary>
		/// Resets all user parameters for the given type
		/// </summary>
		/// <param name="type"></param>
		public void ResetParameters(BomSourceType type)
		{
			// The keys are copied to a list first, because assigning to the dictionary while
			// enumerating its keys would throw.
			foreach (var key in AllBomFieldParameters.Keys.ToList())
			{
				if (key.Type == type)
				{
					AllBomFieldParameters[key] = new SerializableList<BomFieldParameter>();
				}
			}
		}

		/// <summary>
		/// Explicitly add a source if it doesn't already exist
		/// </summary>
		/// <returns>True if the source is added, false if it already exists.</returns>
		public bool AddSource(BomSource source)
		{
			// NullSource is compared by reference, so an equal but separate instance would still
			// be added.
			if (AllBomFieldParameters.ContainsKey(source) || ReferenceEquals(source, BomSource.NullSource))
			{
				return false;
			}

			AllBomFieldParameters[source] = new SerializableList<BomFieldParameter>();
			// Runs after the add, so the new netlist source is excluded by the !Equals test and
			// only an older netlist entry is removed. This keeps at most one netlist source.
			RemoveOldSourceIfNewNetlist(source);
			return true;
		}

		/// <summary>
		/// Remove the passed <see cref="BomSource"/>, if the source exists.
		/// </summary>
		/// <returns>True if the source was successfully removed, otherwise false</returns>
		public bool RemoveSource(BomSource source)
		{
			if (source == null)
			{
				return false;
			}
			return AllBomFieldParameters.Remove(source);
		}

		/// <summary>
		/// Changes the path of the current netlist source to the given path.
		/// </summary>
		/// <returns>True if the source's path has been updated, false if no current netlist source was found.</returns>
		/// <exception cref="ArgumentException">Thrown if newPath is null or empty</exception>
		public bool UpdateCurrentNetlistSourcePath(string newPath)
		{
			if (string.IsNullOrEmpty(newPath))
			{
				throw new ArgumentException("newPath cannot be null or empty");
			}
			var netlistSource = CurrentNetlistSource;
			// Only a real netlist source is updated; NullSource gives false.
			if (!ReferenceEquals(netlistSource, BomSource.NullSource))
			{
				// The parameter list is taken before removal, so it survives and is moved onto the
				// new key.
				SerializableList<BomFieldParameter> parameters = AllBomFieldParameters[netlistSource];
				RemoveSource(netlistSource);
				// The key is replaced rather than edited, since changing a key's path in place
				// could leave it under the wrong hash in the dictionary.
				var newSource = new BomSource(newPath, BomSourceType.Netlist) { ExtractFromDesc = netlistSource.ExtractFromDesc };
				AllBomFieldParameters[newSource] = parameters;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Makes all the source file paths for the project relative
		/// </summary>
		public void MakeAllSourceFilePathsRelative(IIoContext context)
		{
			// Keys are rebuilt with new paths, so the contents are copied out before clearing; the
			// parameter lists themselves are reused, not copied.
			var originalBfps = AllBomFieldParameters.ToDictionary();
			AllBomFieldParameters.Clear();

			foreach (var (source, fieldParameters) in originalBfps)
			{
				var newSource = new BomSource(context.GetPathRelativeToProject(source.FilePath), source.Type) { ExtractFromDesc = source.ExtractFromDesc };
				// Indexer assignment, so if two sources map to the same relative path the later
				// one wins.
				AllBomFieldParameters[newSource] = fieldParameters;
			}
		}

		/// <summary>
		/// Import old netlist process BOM parameters
		/// </summary>
		private void ImportOldValue(int index, BomField field)
		{
			// During XML load this depends on Path having already created the BomFile source. A
			// negative index, the -1 default, means no old setting to carry over.
			if (index < 0 || CurrentBomFileSource.Equals(BomSource.NullSource))
			{
				return;
			}

			SetParameter(CurrentBomFileSource, field, index.ToString());
		}

		/// <summary>
		/// Remove an old @Netlist BomSource if the connection name changes.
		/// </summary>
		private void RemoveOldSourceIfNewNetlist(BomSource newSource)
		{
			// If we are adding something that isn't a Netlist then leave the dictionary intact for now
			if (newSource.Type != BomSourceType.Netlist)
			{
				return;
			}

			// Remove the @Netlist source that existed before
			BomSource oldNetlistSource = AllBomFieldParameters.Keys.FirstOrDefault(bs => bs.Type == BomSourceType.Netlist && !bs.Equals(newSource));
			// When no older netlist source exists this passes null, which RemoveSource turns into
			// false.
			RemoveSource(oldNetlistSource);
		}

		/// <summary>
		/// Get the source for the given <see cref="BomSourceType"/>, or <see cref="BomSource.NullSource"/> if there's no source of that type added to parameters
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		private BomSource GetSourceOfType(BomSourceType type)
		{
			// The first key of the type wins; the dictionary order decides which one that is.
			return AllBomFieldParameters.Keys.FirstOrDefault(k => k.Type == type) ?? BomSource.NullSource;
		}
		#endregion

	}
}
