/*
 * Stores a stackup document on disk and chooses the file format from the file extension or from
 * the filter picked in a file dialog. The constructor resolves the starting path against a default
 * directory. SaveAs, SaveCopy and Load either take an explicit path or ask the user through open
 * and save dialogs created by InteractiveProcessFactory. SaveAs and Load repoint the provider at
 * the new file, while SaveCopy only writes. The base class drives lazy reading and Save through
 * GetDocumentDataImpl and SaveDocumentDataImpl, which use the current DocumentFileName and Format.
 */
using System;
using System.Linq;
using System.IO;

using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Collections;

using Melnotro.Infrastructure.Extensions;

using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.FileDialogs;

using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Implementation
{
    public class FileStackupDocumentDataProvider : StackupDocumentDataProviderBase, IFileStackupDocumentDataProvider
    {
        /// <summary>
        /// Starting folder for dialogs; each confirmed dialog moves it to the folder of the chosen
        /// file.
        /// </summary>
        private string defaultDirectory;

        /// <summary>
        /// Significant digits for metric and for every other unit system, read through the virtual
        /// precision getters.
        /// </summary>
        private const int MetricDigits = 5;
        private const int ImperialDigits = 3;

        public FileStackupDocumentDataProvider(IStackupDocumentDataSerializer serializer, IInteractiveProcessFactory interactiveProcessFactory, bool isReadOnly, bool createNewDocument, string filePath, string defaultDirectory)
            : base(serializer, interactiveProcessFactory, isReadOnly, createNewDocument)
        {
            string finalFilePath;
            this.defaultDirectory = defaultDirectory;
            if(!string.IsNullOrEmpty(filePath))
            {
                // A path with no root, such as a bare file name, is placed in the default
                // directory; a rooted path is normalised to a full path.
                if(string.IsNullOrEmpty(System.IO.Path.GetPathRoot(filePath)))
                {
                    finalFilePath = GetDefaultFilePath(filePath);
                }
                else
                {
                    finalFilePath = System.IO.Path.GetFullPath(filePath);
                }
            }
            else
            {
                finalFilePath = GetDefaultFilePath(StackupDocumentFormats.DefaultDocumentFileName);
            }

            // This runs after GetDefaultFilePath, so the Default format that method sets is
            // replaced by the format matching the final extension.
            Format = GetFormatFromFileNameOrDefault(finalFilePath);

            // Uses the constructor argument. When that argument is null, the directory comes from
            // the final path, which for a bare name is the folder GetDefaultFilePath chose.
            this.defaultDirectory = defaultDirectory ?? System.IO.Path.GetDirectoryName(finalFilePath);

            SetDocumentFileName(finalFilePath);
        }

        public StackupDocumentFormat Format
        {
            get;
            private set;
        }

        /// <summary>
        /// A new document is saved through the Save As dialog. If the dialog is cancelled, nothing
        /// is written and the document stays new.
        /// </summary>
        public override void Save(IStackupDocumentData documentData)
        {
            if (CreateNewDocument)
            {
                SaveAs(documentData);
                return;
            }

            base.Save(documentData);
        }

        public string SaveAs(IStackupDocumentData documentData)
        {
            ThrowOnSaveReadOnly();

            var format = Format;
            // The dialog may change format through ref when the user picks another filter. A null
            // or empty result means the dialog was cancelled.
            var filePath = SelectFileForSave(false, true, ref format);
            if( string.IsNullOrEmpty(filePath) )
            {
                return null;
            }

            SaveAs(documentData, filePath, format);

            return filePath;
        }

        /// <summary>
        /// Without a hint, the format comes from the extension and falls back to the default when
        /// no format matches.
        /// </summary>
        public void SaveAs(IStackupDocumentData documentData, string filePath, StackupDocumentFormat formatHint = null)
        {
            ThrowOnSaveReadOnly();

            var format = formatHint ?? GetFormatFromFileNameOrDefault(filePath);
            Serializer.Serialize(filePath, documentData, format);

            // Provider state changes only after serialisation succeeds. From then on, Save writes
            // to this path in this format and the document is no longer new.
            DocumentData = documentData;
            Format = format;
            CreateNewDocument = false;
            DocumentFileName = filePath;
            DocumentName = System.IO.Path.GetFileName(DocumentFileName);
            DocumentDataChangedExternally = false;
        }

        /// <summary>
        /// Writes to a user-chosen file but leaves the provider's file name, format, cached data
        /// and new-document flag unchanged.
        /// </summary>
        public string SaveCopy(IStackupDocumentData documentData)
        {
            ThrowOnSaveReadOnly();

            var format = Format;
            var filePath = SelectFileForSave(false, false, ref format);
            if( string.IsNullOrEmpty(filePath) )
            {
                return null;
            }

            Serializer.Serialize(filePath, documentData, format);

            return filePath;
        }

        public void SaveCopy(IStackupDocumentData documentData, string filePath, StackupDocumentFormat formatHint = null)
        {
            ThrowOnSaveReadOnly();

            var format = formatHint ?? GetFormatFromFileNameOrDefault(filePath);

            Serializer.Serialize(filePath, documentData, format);
        }

        /// <summary>
        /// An empty path opens a dialog whose chosen filter supplies a format hint; a null return
        /// means the dialog was cancelled.
        /// </summary>
        public IStackupDocumentData Load(string filePath)
        {
            StackupDocumentFormat formatHint = null;
            if(string.IsNullOrEmpty(filePath))
            {
                filePath = SelectFileForOpen(out formatHint);
            }

            if(string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            // The serializer reports the format it actually read through out, and that format is
            // used for later saves.
            var documentData = Serializer.Deserialize(filePath, out var format, formatHint);
            DocumentData = documentData;
            Format = format;

            SetDocumentFileName(filePath);

            return documentData;
        }

        public virtual void SetDocumentFileName(string filePath)
        {
            DocumentFileName = filePath;
            DocumentName = System.IO.Path.GetFileName(DocumentFileName);
        }

        /// <summary>
        /// Called by the base DocumentData getter for lazy loads and reloads after external
        /// changes. The current format is passed as a hint and then replaced by the format that was
        /// read.
        /// </summary>
        protected override IStackupDocumentData GetDocumentDataImpl()
        {
            var documentData = Serializer.Deserialize(DocumentFileName, out var format, Format);
            Format = format;

            return documentData;
        }

        protected override void SaveDocumentDataImpl(IStackupDocumentData documentData)
        {
            Serializer.Serialize(DocumentFileName, documentData, Format);
        }

        /// <summary>
        /// Also sets defaultDirectory, falling back to the user's personal documents folder when it
        /// is empty, and resets Format to Default.
        /// </summary>
        private string GetDefaultFilePath(string fileName)
        {
            defaultDirectory = !string.IsNullOrEmpty(defaultDirectory) ? defaultDirectory : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            Format = StackupDocumentFormats.Default;

            return Path.Combine(defaultDirectory, fileName);
        }

        private StackupDocumentFormat GetFormatFromFileNameOrDefault(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            // Sorting by Version descending first means the highest version wins when several
            // formats share an extension. The comparison ignores case, and no match falls back to
            // the default format.
            return StackupDocumentFormats.AllFormats.OrderByDescending(f => f.Version).Where(f => string.Equals(f.DefaultFileExtension, ext, StringComparison.OrdinalIgnoreCase)).FirstOrDefault() ?? StackupDocumentFormats.Default;
        }

        protected string SelectFileForSave(bool copy, bool saveAs, ref StackupDocumentFormat format)
        {
            // GetFileName strips up to two extensions, so the suggested name carries none and
            // AddExtension can add the one for the chosen filter.
            var fileName = string.IsNullOrEmpty(DocumentFileName) ? StackupDocumentFormats.DefaultDocumentFileName : GetFileName(DocumentFileName);

            var name = copy ? fileName + " - Copy" : fileName;
            var caption = copy ? "Save Stackup Document Copy" : saveAs ? "Save Stackup Document As" : "Save Stackup Document";
            var targetFormat = format;
            // Dialog filter indexes are one-based while the array is zero-based. An unknown or
            // null format preselects the first filter, which gives FilterIndex 1.
            var targetFormatIndex = targetFormat != null ? StackupDocumentFormats.FileSaveFilters.FirstIndexWhere(x => x.Format == targetFormat) : -1;
            if( targetFormatIndex < 0 )
            {
                targetFormatIndex = 0; // default to first
            }

            var context = new FileSaveContext(caption, null)
            {
                InitialDirectory = defaultDirectory,
                FileName = name,
                Filter = string.Join("|", StackupDocumentFormats.FileSaveFilters.Select(x => x.FilterString)),
                FilterIndex = targetFormatIndex + 1,
                AddExtension = true,
                OverwritePrompt = true,
                ValidateNames = true,
                DereferenceLinks = true
            };

            var process = InteractiveProcessFactory.CreateFor(context);
            process.Run();

            if(!process.Context.Success)
            {
                return null;
            }

            // Only an index inside the filter list overrides the format; any other value keeps the
            // caller's format.
            if( process.Context.FilterIndex >= 1 && process.Context.FilterIndex <= StackupDocumentFormats.FileSaveFilters.Length )
            {
                var formatOverride = StackupDocumentFormats.FileSaveFilters[process.Context.FilterIndex - 1].Format;
                format = formatOverride;
            }

            defaultDirectory = System.IO.Path.GetDirectoryName(process.Context.FileName);

            return process.Context.FileName;
        }

        /// <summary>
        /// Example: "name.x.y" becomes "name.x" and then "name", while a name with a single
        /// extension loses only that one.
        /// </summary>
        private string GetFileName(string sourceFileName)
        {
            var fileName = System.IO.Path.GetFileNameWithoutExtension(sourceFileName);
            var finalFileName = System.IO.Path.GetFileNameWithoutExtension(fileName);

            return finalFileName;
        }

        protected string SelectFileForOpen(out StackupDocumentFormat formatHint)
        {
            formatHint = null;
            var context = new FileOpenContext("Open Stackup Document", null)
            {
                InitialDirectory = defaultDirectory,
                Filter = string.Join("|", StackupDocumentFormats.FileOpenFilters.Select(x => x.FilterString)),
                FilterIndex = 1,
                CheckFileExists = true,
                DereferenceLinks = true
            };

            var process = InteractiveProcessFactory.CreateFor(context);
            process.Run();

            if(!process.Context.Success)
            {
                return null;
            }

            // Uses the same one-based mapping as saving; an index out of range leaves the hint
            // null.
            if(process.Context.FilterIndex >= 1 && process.Context.FilterIndex <= StackupDocumentFormats.FileOpenFilters.Length)
            {
                formatHint = StackupDocumentFormats.FileOpenFilters[process.Context.FilterIndex - 1].Format;
            }

            defaultDirectory = System.IO.Path.GetDirectoryName(process.Context.FileName);

            return process.Context.FileName;
        }


        /// <summary>
        /// For every dimension and unit system, installs a significant-digits precision and
        /// replaces any earlier setting for that system. Metric gets GetMetricPrecision digits and
        /// every other system gets GetImperialPrecision digits.
        /// </summary>
        public override void SetPrecisions(IStackupDocument document)
        {
            foreach( Dimension dimension in Enum.GetValues(typeof(Dimension)) )
            {
                if(!document.DimPreferences.UnitPreferences.TryGetByKey(dimension, out var dimUnitPrefs))
                {
                    dimUnitPrefs = new DimUnitPreferences(dimension);
                }

                foreach( UnitSystem system in Enum.GetValues(typeof(UnitSystem)) )
                {
                    var digits = system == UnitSystem.Metric ? GetMetricPrecision() : GetImperialPrecision();

                    var autoPrecision = new DimUnitAutoPrecision(DimUnitAutoPrecisionType.DimUnitAutoPrecisionTypeSignificant, digits);

                    // Per-unit overrides add fixed values: percent 2, the resistance unit 2,
                    // micrometres 2 for metric and inches 6 for other systems. The Zero values
                    // only supply each unit's id.
                    switch( dimension )
                    {
                        case Dimension.Relative:
                            IDimValue value = RelativePercentValue.Zero;
                            autoPrecision.UnitsAutoPrecisionMap.Add(value.DimUnitId, 2);
                            break;
                        case Dimension.ElectricResistance:
                            IDimValue coatingCondDimUnit = ElectricResistanceValue.Zero;
                            autoPrecision.UnitsAutoPrecisionMap.Add(coatingCondDimUnit.DimUnitId, 2);
                            break;
                        case Dimension.Length:
                            if( system == UnitSystem.Metric )
                            {
                                IDimValue dimUnit = LengthMicrometreValue.Zero;
                                autoPrecision.UnitsAutoPrecisionMap.Add(dimUnit.DimUnitId, 2);
                            }
                            else
                            {
                                IDimValue dimUnit = LengthInchValue.Zero;
                                autoPrecision.UnitsAutoPrecisionMap.Add(dimUnit.DimUnitId, 6);
                            }
                            break;
                    }
                    dimUnitPrefs.AutoPrecisions[system] = autoPrecision;
                }
            }
        }

        /// <summary>
        /// Virtual so a derived provider can change the digit counts; by default, metric uses 5 and
        /// other systems use 3.
        /// </summary>
        protected virtual int GetMetricPrecision()
        {
            return MetricDigits;
        }

        protected virtual int GetImperialPrecision()
        {
            return ImperialDigits;
        }
    }
}
