/*
 * Holds the settings for reading a bill of materials and, for each source file, which BOM fields
 * it supplies and with what data. Sources are the keys of one dictionary that maps each BomSource
 * to its list of field parameters. Only one netlist source is kept, because adding a new netlist
 * source removes the previous one. Adding, removing or resetting a source of type BomFile raises
 * BomFileSourceChanged. Clone and the constructor from the developer project info both fill the
 * dictionary through SetParameters, and DeepEquals compares every setting plus every source's
 * parameter list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.IO;
using MELMELIA.NetClasses;

namespace MELMELIA.ProjectClasses
{
    public class BomParameters : IEquatable<BomParameters>
    {
        /// <summary>
        /// True only when a source of type BomFile is registered, since CurrentBomFileSource yields
        /// BomSource.Null otherwise.
        /// </summary>
        public bool HasImportedBomFile => CurrentBomFileSource != BomSource.Null
                                          && CurrentBomFileSource.Type == BomSourceType.BomFile;

        public BomFileType BomType { get; set; }
        [DefaultValue(1)]
        public int StartLine { get; set; } = 1;
        [DefaultValue(1)]
        public int ExcelSheetCount { get; set; } = 1;
        [DefaultValue(1)]
        public int ExcelSheetNumber { get; set; } = 1;

        /// <summary>
        /// The setter turns null into an empty array, so the getter never returns null and
        /// DeepEquals can call IsSameSet on it.
        /// </summary>
        public char[] ColumnDelimiters
        {
            get => m_columnDelimiters;

            set => m_columnDelimiters = value ?? Array.Empty<char>();
        }

        [DefaultValue(false)]
        public bool MergeConsecutiveDelimiters { get; set; } = false;

        public List<int> FixedColumnWidths { get; set; } = new List<int>();

        /// <summary>
        /// Same null-to-empty rule as ColumnDelimiters.
        /// </summary>
        public char[] DeviceRefDelimiters
        {
            get => m_devRefDelimiters;

            set => m_devRefDelimiters = value ?? Array.Empty<char>();
        }

        /// <summary>
        /// The first registered source of type BomFile, or BomSource.Null when there is none.
        /// </summary>
        public BomSource CurrentBomFileSource => GetSourceOfType(BomSourceType.BomFile);

        public BomSource CurrentNetlistSource => GetSourceOfType(BomSourceType.Netlist);

        public IEnumerable<BomSource> Sources => m_assignments.Keys;

        [DefaultValue(true)]
        public bool AutoNetlistBomImport { get; set; } = true;

        [DefaultValue(SuggestUnfittedMethod.None)]
        public SuggestUnfittedMethod UnfittedSuggestionMethod { get; set; } = SuggestUnfittedMethod.None;

        /// <summary>
        /// True once any source exists, even one with an empty parameter list, or when an unfitted
        /// suggestion method other than None is chosen.
        /// </summary>
        internal bool ShouldWrite => Sources.Any() || UnfittedSuggestionMethod != SuggestUnfittedMethod.None;

        #region Events

        /// <summary>
        /// Raised only for sources of type BomFile, from AddSource, RemoveSource and
        /// ResetAllParameters; netlist changes do not raise it.
        /// </summary>
        public event EventHandler BomFileSourceChanged;

        #endregion

        #region Private variables

        /// <summary>
        /// The key set is the set of sources. A source can sit here with an empty list, which
        /// counts for Sources and ShouldWrite but not for HasBomInformation.
        /// </summary>
        private readonly Dictionary<BomSource, List<BomFieldParameter>> m_assignments
            = new Dictionary<BomSource, List<BomFieldParameter>>();

        private char[] m_columnDelimiters = Array.Empty<char>();
        private char[] m_devRefDelimiters = Array.Empty<char>();

        #endregion Private variables

        public BomParameters()
        {
        }

        /// <summary>
        /// The parameters as the developer project file stores them (the reverse of
        /// <see cref="Developer.BomInfo(BomParameters)"/>), with each source's file in the board's IO context.
        /// </summary>
        public BomParameters(Developer.BomInfo info, IIoContext boardIo)
        {
            // "Delimiters" maps to Delimited; any other text goes through case-sensitive
            // Enum.TryParse, and unparsable text falls back to default(BomFileType).
            // UnfittedSuggestionMethod is not read from info and keeps None.
            BomType = info.DataType == "Delimiters" ? BomFileType.Delimited
                : Enum.TryParse(info.DataType, out BomFileType type) ? type : default;
            StartLine = info.StartLine;
            ExcelSheetCount = info.NumSheets;
            ExcelSheetNumber = info.SheetNumber;
            ColumnDelimiters = info.ColumnDelimiters;
            MergeConsecutiveDelimiters = info.ConsecDelimiters;
            DeviceRefDelimiters = info.DevRefDelimiters;
            FixedColumnWidths = info.Splitters;
            AutoNetlistBomImport = info.AutoNetlistBomImport;

            // Each stored key becomes a BomSource resolved in the board's IO context;
            // SetParameters also runs AddSource, so a later netlist entry replaces an earlier one.
            foreach (var source in info.AllBomFieldParameters)
            {
                SetParameters(new BomSource(source.Key, boardIo), source.Value);
            }
        }

        public BomParameters Clone()
        {
            // FixedColumnWidths is copied with ToList so edits to the clone's list do not reach
            // this one, while the delimiter arrays are assigned as the same array references.
            var clone = new BomParameters
            {
                BomType = BomType,
                StartLine = StartLine,
                ExcelSheetCount = ExcelSheetCount,
                ExcelSheetNumber = ExcelSheetNumber,
                ColumnDelimiters = ColumnDelimiters,
                MergeConsecutiveDelimiters = MergeConsecutiveDelimiters,
                DeviceRefDelimiters = DeviceRefDelimiters,
                FixedColumnWidths = FixedColumnWidths.ToList(),
                AutoNetlistBomImport = AutoNetlistBomImport,
                UnfittedSuggestionMethod = UnfittedSuggestionMethod
            };

            // Each source and each of its parameters is rebuilt through its copy constructor
            // before being set on the clone.
            foreach (BomSource source in Sources)
            {
                clone.SetParameters(new BomSource(source), GetParameters(source).Select(p => new BomFieldParameter(p)));
            }

            return clone;
        }


        #region Equality, hashing and casting

        public override bool Equals(object obj)
        {
            return DeepEquals(obj as BomParameters);
        }

        public bool Equals(BomParameters other)
        {
            return DeepEquals(other);
        }

        /// <summary>
        /// Compares the scalar settings first, then the three collections with IsSameSet, then the
        /// source key sets, then each source's parameter list, returning false at the first
        /// difference. BomFileSourceChanged handlers are not compared.
        /// </summary>
        public bool DeepEquals(BomParameters other)
        {
            if (other == null)
            {
                return false;
            }

            if (BomType != other.BomType)
            {
                return false;
            }

            if (MergeConsecutiveDelimiters != other.MergeConsecutiveDelimiters)
            {
                return false;
            }

            if (AutoNetlistBomImport != other.AutoNetlistBomImport)
            {
                return false;
            }

            if (UnfittedSuggestionMethod != other.UnfittedSuggestionMethod)
            {
                return false;
            }

            if (StartLine != other.StartLine)
            {
                return false;
            }

            if (ExcelSheetCount != other.ExcelSheetCount)
            {
                return false;
            }

            if (ExcelSheetNumber != other.ExcelSheetNumber)
            {
                return false;
            }

            if (!FixedColumnWidths.IsSameSet(other.FixedColumnWidths))
            {
                return false;
            }

            if (!ColumnDelimiters.IsSameSet(other.ColumnDelimiters))
            {
                return false;
            }

            if (!DeviceRefDelimiters.IsSameSet(other.DeviceRefDelimiters))
            {
                return false;
            }

            if (!m_assignments.Keys.IsSameSet(other.m_assignments.Keys))
            {
                return false;
            }

            // With the key sets matched above, this loop compares each source's parameter list
            // against the other object's list under the same key.
            foreach (KeyValuePair<BomSource, List<BomFieldParameter>> pair in m_assignments)
            {
                if (!other.m_assignments.TryGetValue(pair.Key, out List<BomFieldParameter> otherParams))
                {
                    return false;
                }

                if (!pair.Value.IsSameSet(otherParams))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Hashes only BomType and StartLine, both of which DeepEquals requires equal, so equal
        /// objects always hash alike; objects that differ only in other settings share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(BomType, StartLine);
        }

        public override string ToString()
        {
            // Gives "(null)" when there is no BOM file source or it has no file; otherwise the
            // file followed by BomType in parentheses.
            if (CurrentBomFileSource?.File == null)
            {
                return "(null)";
            }

            return string.Format("{0} ({1})", CurrentBomFileSource.File, BomType);
        }

        #endregion Equality, hashing and casting

        /// <summary>
        /// Sources holding empty lists, as left by ResetParameters or a fresh AddSource, do not
        /// count.
        /// </summary>
        public bool HasBomInformation()
        {
            return m_assignments.Values.Any(f => f.Count > 0);
        }

        /// <summary>
        /// Returns the value of the first parameter for field in that source, or null when source
        /// is null, unregistered or lacks the field.
        /// </summary>
        public string GetParameterValue(BomSource source, BomField field)
        {
            if (source != null && m_assignments.TryGetValue(source, out List<BomFieldParameter> assignments))
            {
                BomFieldParameter match = assignments.Find(fp => fp.Field.Equals(field));

                return match?.Value;
            }

            return null;
        }

        /// <summary>
        /// Collects matches across every source, so one field may yield several parameters.
        /// </summary>
        public IEnumerable<BomFieldParameter> GetParameters(BomField field)
        {
            return m_assignments.Values.SelectMany(v => v.Where(bfp => bfp.Field.Equals(field)));
        }

        public IEnumerable<BomFieldParameter> GetParameters(BomSource source)
        {
            if (source != null && m_assignments.TryGetValue(source, out List<BomFieldParameter> assignments))
            {
                return assignments;
            }

            return Enumerable.Empty<BomFieldParameter>();
        }

        /// <summary>
        /// Falls back to BomSource.Null, not null, when no source assigns the field.
        /// </summary>
        public BomSource GetSourceForField(BomField field)
        {
            return GetSourcesForField(field).FirstOrDefault() ?? BomSource.Null;
        }

        public IEnumerable<BomSource> GetSourcesForField(BomField field)
        {
            return from kvp in m_assignments
                   where kvp.Value.Any(p => p.Field.Equals(field))
                   select kvp.Key;
        }

        /// <summary>
        /// AddSource does nothing for a registered source; RemoveAll then Add keeps at most one
        /// parameter per field in this source. Example: setting a field to "3" and then to "5"
        /// leaves one parameter holding "5".
        /// </summary>
        public void SetParameter(BomSource source, BomField field, string data)
        {
            AddSource(source);

            m_assignments[source].RemoveAll(p => p.Field.Equals(field));

            m_assignments[source].Add(new BomFieldParameter(field, data));
        }

        /// <summary>
        /// Replaces the whole list for source. AddSource registers a new source and, for a netlist
        /// source, drops the old netlist source before the list is assigned.
        /// </summary>
        public void SetParameters(BomSource source, IEnumerable<BomFieldParameter> parameters)
        {
            ResetParameters(source);

            AddSource(source);

            m_assignments[source] = parameters.ToList();
        }

        /// <summary>
        /// Unlike ResetParameters, removing the last parameter drops the source itself, and no
        /// BomFileSourceChanged is raised.
        /// </summary>
        public void ClearParameter(BomSource source, BomField field)
        {
            if (m_assignments.TryGetValue(source, out List<BomFieldParameter> param))
            {
                param.RemoveAll(f => f.Field.Equals(field));

                if (param.Count == 0)
                {
                    m_assignments.Remove(source);
                }
            }
        }

        /// <summary>
        /// Events fire for each BOM file source while it is still registered, then every source is
        /// removed.
        /// </summary>
        public void ResetAllParameters()
        {
            foreach (BomSource source in Sources)
            {
                OnSourceChanged(source);
            }

            m_assignments.Clear();
        }

        /// <summary>
        /// Keeps the source registered with an empty list; a null or unregistered source is left
        /// alone.
        /// </summary>
        public void ResetParameters(BomSource source)
        {
            if (source != null && m_assignments.ContainsKey(source))
            {
                m_assignments[source] = new List<BomFieldParameter>();
            }
        }

        public void ResetParameters(BomSourceType type)
        {
            // Sources of this type stay registered with empty lists; sources of other types are
            // untouched.
            foreach (BomSource src in m_assignments.Keys.ToList())
            {
                if (src.Type == type)
                {
                    m_assignments[src] = new List<BomFieldParameter>();
                }
            }
        }

        /// <summary>
        /// Returns false, with no event, for an already registered source or BomSource.Null. A new
        /// source starts with an empty list; a netlist source then evicts any other netlist source,
        /// and a BOM file source raises BomFileSourceChanged.
        /// </summary>
        public bool AddSource(BomSource source)
        {
            if (m_assignments.ContainsKey(source)
                || source == BomSource.Null)
            {
                return false;
            }

            m_assignments[source] = new List<BomFieldParameter>();

            RemoveOldSourceIfNewNetlist(source);

            OnSourceChanged(source);

            return true;
        }

        /// <summary>
        /// The event is raised before removal, even when source was never registered; the return
        /// value tells whether anything was removed.
        /// </summary>
        public bool RemoveSource(BomSource source)
        {
            if (source == null)
            {
                return false;
            }

            OnSourceChanged(source);

            return m_assignments.Remove(source);
        }

        /// <summary>
        /// Keeps the current netlist source's ExtractFromDescription and parameters and swaps only
        /// the file; returns false when no netlist source exists.
        /// </summary>
        public bool UpdateCurrentNetlistSourcePath(MelmeliaFile newFile)
        {
            Guard.AgainstNull(newFile, nameof(newFile));

            BomSource currentSource = CurrentNetlistSource;

            if (currentSource != BomSource.Null)
            {
                var source = new BomSource(newFile, BomSourceType.Netlist,
                    currentSource.ExtractFromDescription);

                UpdateSource(currentSource, source);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Both sources must be real and of the same type. Parameters are captured before
        /// RemoveSource because removal discards the old list, then set again under newSource; an
        /// unregistered oldSource throws ArgumentException.
        /// </summary>
        public void UpdateSource(BomSource oldSource, BomSource newSource)
        {
            if (oldSource == null || oldSource == BomSource.Null)
            {
                throw new ArgumentNullException(nameof(oldSource));
            }

            if (newSource == null || newSource == BomSource.Null)
            {
                throw new ArgumentNullException(nameof(newSource));
            }

            if (oldSource.Type != newSource.Type)
            {
                throw new InvalidOperationException("Mismatch in type of BOM sources, cannot replace source " +
                    $"of type {oldSource.Type.GetOutputFormat()} with one of type {newSource.Type.GetOutputFormat()}.");
            }

            var parameters = GetParameters(oldSource).ToList();

            if (!RemoveSource(oldSource))
            {
                throw new ArgumentException($"No source matching '{oldSource}' found in BOM parameters.");
            }

            SetParameters(newSource, parameters);
        }

        /// <summary>
        /// Keys must change, so the dictionary is snapshotted and cleared, then rebuilt with each
        /// source's file translated to context, reusing the same parameter lists. No events are
        /// raised and AddSource's netlist rule is not applied.
        /// </summary>
        public void MakeAllSourceFilePathsRelative(IIoContext context)
        {
            var oldDictionary = m_assignments.ToDictionary();

            m_assignments.Clear();

            foreach ((BomSource oldSource, List<BomFieldParameter> parameters) in oldDictionary)
            {
                MelmeliaFile translatedFile = oldSource.File.TranslateTo(context);
                var translatedSource = new BomSource(translatedFile, oldSource.Type, oldSource.ExtractFromDescription);
                m_assignments[translatedSource] = parameters;
            }
        }

        /// <summary>
        /// Records index as text for field in the current BOM file source; a negative index or no
        /// BOM file source does nothing.
        /// </summary>
        private void ImportOldValue(int index, BomField field)
        {
            if (index >= 0 && !CurrentBomFileSource.Equals(BomSource.Null))
            {
                SetParameter(CurrentBomFileSource, field, index.ToString());
            }
        }

        private void RemoveOldSourceIfNewNetlist(BomSource newSource)
        {
            if (newSource.Type != BomSourceType.Netlist)
            {
                return;
            }

            // FirstOrDefault gives null when no other netlist source exists, and RemoveSource
            // returns false on null, so a first netlist source removes nothing.
            BomSource existing =
                m_assignments.Keys.FirstOrDefault(bs => bs.Type == BomSourceType.Netlist
                                                          && !bs.Equals(newSource));
            RemoveSource(existing);
        }

        private void OnSourceChanged(BomSource source)
        {
            if (source.Type == BomSourceType.BomFile)
            {
                BomFileSourceChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private BomSource GetSourceOfType(BomSourceType type) =>
            m_assignments.Keys.FirstOrDefault(k => k.Type == type) ?? BomSource.Null;

        /// <summary>
        /// Matches "delimiters" case-insensitively, then tries a case-insensitive enum parse, and
        /// falls back to Csv rather than to the default value.
        /// </summary>
        private static BomFileType ParseBomType(string value)
        {
            if (string.Equals(value, "delimiters", StringComparison.InvariantCultureIgnoreCase))
            {
                return BomFileType.Delimited;
            }

            if (Enum.TryParse(value, true, out BomFileType bomType))
            {
                return bomType;
            }

            return BomFileType.Csv;
        }
    }
}
