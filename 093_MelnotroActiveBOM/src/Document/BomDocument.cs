/*
 * Represents a bill-of-materials document that owns a catalog and an options object and
 * round-trips through an ASCII record format. Load reads a stream with BomDocumentAsciiFormatter,
 * which builds the document through the lazily created factory and fills its header through
 * ImportFrom. Load then upgrades any document whose Version is below 2, and does so only after the
 * whole stream is read, because the upgrade walks catalog items and their solutions. Save goes the
 * other way: the formatter calls ExportTo for the header, which always stamps the current version.
 */
using System;
using System.Linq;
using Melnotro.BOM;
using Melnotro.ActiveBOM.Catalog;
using Melnotro.ActiveBOM.Options;
using System.IO;

namespace Melnotro.ActiveBOM.Document
{
    internal sealed class BomDocument : IBomDocument, IExportableImportable<IParameterList>
    {
        /// <summary>
        /// Written as the Kind parameter of the header record; ImportFrom does not read it back.
        /// </summary>
        private const string BomDocumentId = "MELNOTRO_DESIGNER_LIVEBOM";
        private const string Version1String = "1.00";
        /// <summary>
        /// Load upgrades any loaded document below this version, and ExportTo always writes this
        /// value rather than the Version property.
        /// </summary>
        private const uint CurrentVersion = 2;

        private readonly IActiveBomCatalog catalog;

        /// <summary>
        /// Each parameterless document gets a new catalog from the catalog factory.
        /// </summary>
        private BomDocument()
            : this(ActiveBomCatalog.Factory.CreateCatalog())
        { }

        /// <summary>
        /// Chains to the parameterless constructor, so this document also gets its own new catalog.
        /// </summary>
        private BomDocument(string fileName)
            : this()
        {
            FileName = fileName;
        }

        private BomDocument(IActiveBomCatalog catalog)
        {
            this.catalog = catalog;
        }

        public static IBomDocumentFactory Factory => factory.Value;
        
        /// <summary>
        /// Lazy&lt;T&gt; in its default thread-safety mode builds the single factory once, on the
        /// first read of Factory.
        /// </summary>
        private static readonly Lazy<IBomDocumentFactory> factory = new Lazy<IBomDocumentFactory>(() => new BomDocumentFactory());
        private sealed class BomDocumentFactory : IBomDocumentFactory
        {
            public IBomDocument CreateDocument() => new BomDocument();
            public IBomDocument CreateDocument(string fileName) => new BomDocument(fileName);
            public IBomDocument CreateDocument(IActiveBomCatalog catalog) => new BomDocument(catalog);
            public IBomDocument LoadDocument(string fileName) => BomDocument.Load(fileName);
            public IBomDocument LoadDocument(Stream stream) => BomDocument.Load(stream);
        }

        /// <summary>
        /// Opens the file read-only and closes it once Load(Stream) returns. FileName is then set
        /// to the path actually opened, replacing any FileName read from the header record.
        /// </summary>
        public static IBomDocument Load(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var document = Load(stream);
                document.FileName = fileName;
                return document;
            } 
        }

        /// <summary>
        /// This overload does not close the stream. The cast relies on ReadRecords creating the
        /// document through Factory.CreateDocument. A Version of 0, as when no BOM record was
        /// present, also takes the upgrade path, which just sets it to 2.
        /// </summary>
        public static IBomDocument Load(Stream stream)
        {
            var formatter = new BomDocumentAsciiFormatter();
            var document = (BomDocument)formatter.Deserialize(stream);

            if (document.Version < CurrentVersion)
            {
                document.UpgradeToCurrentVersion();
            }

            return document;
        }

        /// <summary>
        /// Explicit interface member that returns the same shared factory as the static property.
        /// </summary>
        IBomDocumentFactory IBomDocument.Factory => Factory;

        private readonly IBomDocumentOptions options = new BomDocumentOptions();
        public IBomDocumentOptions Options => this.options;

        public IActiveBomCatalog Catalog => this.catalog;

        public uint Version { get; set; }
        public string FileName { get; set; }
        public string Currency { get; set; }
        public int ProductionQuantity { get; set; }
        public double PerUnitTargetPrice { get; set; }
        public double PerUnitActualPrice { get; set; }

        /// <summary>
        /// FileMode.Create overwrites an existing file at FileName or creates a new one; a null or
        /// empty FileName makes the FileStream constructor throw.
        /// </summary>
        public void Save()
        {
            using (var stream = new FileStream(FileName, FileMode.Create, FileAccess.Write))
            {
                Save(stream);
            }
        }

        /// <summary>
        /// FileName is changed before writing, so it stays changed even if the write throws.
        /// </summary>
        public void Save(string fileName)
        {
            FileName = fileName;
            Save();
        }

        public void Save(Stream stream)
        {
            var formatter = new BomDocumentAsciiFormatter();
            formatter.Serialize(stream, this);
        }

        public void ImportFrom(IParameterList parameters)
        {
            // The literal "1.00" maps to 1, and any other value goes through uint.Parse, which
            // throws on text that is not a non-negative integer. A missing Version defaults to the
            // current version, so "2" parses to 2 and no upgrade runs.
            Version = parameters.Get("Version", CurrentVersion.ToString()) == Version1String ? 1 : uint.Parse(parameters.Get("Version", CurrentVersion.ToString()));
            FileName = parameters.Get("FileName", "");
            Currency = parameters.Get("Currency", "");
            ProductionQuantity = parameters.Get("ProductionQuantity", 0);
            PerUnitTargetPrice = parameters.Get("PerUnitTargetPrice", 0.0);
            PerUnitActualPrice = parameters.Get("PerUnitActualPrice", 0.0);
        }

        public void ExportTo(IParameterList parameters)
        {
            parameters.Set("Version", CurrentVersion);
            parameters.Set("FileName", FileName);
            parameters.Set("Kind", BomDocumentId);
            // Date and time of saving come from the local clock; ImportFrom ignores both.
            parameters.Set("Date", DateTime.Now.ToString("dd.MM.yyyy"));
            parameters.Set("Time", DateTime.Now.ToString("HH:mm:ss"));
            parameters.Set("Currency", Currency);
            parameters.Set("ProductionQuantity", ProductionQuantity);
            parameters.Set("PerUnitTargetPrice", PerUnitTargetPrice);
            parameters.Set("PerUnitActualPrice", PerUnitActualPrice);
        }

        #region Upgrade
        /// <summary>
        /// Only version 1 has a conversion step; any other older value, including 0, is just
        /// restamped with the current version.
        /// </summary>
        private void UpgradeToCurrentVersion()
        {
            // keep the switch for future upgrades
            if (Version == 1)
            {
                UpgradeFromVersion1();
            }

            Version = CurrentVersion;
        }

        /// <summary>
        /// Turns the star ratings that version 1 kept on part choices into a rank per solution,
        /// then pins the ranked part choices in order. Only solutions of items in Catalog.Items are
        /// visited.
        /// </summary>
        private void UpgradeFromVersion1()
        {
            // convert part choice ranks to solution ranks
            foreach (var item in Catalog.Items)
            {
                foreach (IActiveBomSolution solution in item.Solutions)
                {
                    // ToList copies the references, so the later Sort reorders only this local
                    // list, while the Pinned and Priority changes land on the part choices
                    // themselves.
                    var partChoices = solution.PartChoices.ToList();
                    // When Nothing() holds for the list, the solution keeps its current rank and
                    // nothing is pinned.
                    if (partChoices.Nothing())
                    {
                        continue;
                    }

                    // Takes the lowest non-negative part-choice rank, or -1 when there is none.
                    // Example: ranks {2, 0, -1} give 0, which maps to solution rank 5; ranks {-1}
                    // give -1, which maps to 0.
                    solution.Rank = PartChoiceRankToSolutionRank(partChoices.Where(p => p.Rank >= 0).Select(p => p.Rank).DefaultIfEmpty(-1).Min());

                    // if rank is 0 it is not really part of the solution because no stars were assigned
                    // this is the only way to invalidate a solution in version 1
                    if (solution.Rank == 0)
                    {
                        continue;
                    }

                    // sort part choices by rank, this is the first thing prioritization does
                    partChoices.Sort(ActiveBomPartChoiceComparer.Rank);

                    // mark part choices as pinned and assign them priority sequentially
                    uint priority = 1;
                    // Priorities start at 1 and rise by one for each part choice for which
                    // HasRank() holds, in sorted order; the other part choices keep their Pinned
                    // and Priority values.
                    foreach (var partChoice in partChoices.Where(p => p.HasRank()))
                    {
                        partChoice.Pinned = true;
                        partChoice.Priority = priority++;
                    }
                }
            }
        }

        /// <summary>
        /// Old ranks 0, 1 and 2 become 5, 4 and 3; every other value, including -1, becomes 0, and
        /// the writer does not save solutions of rank 0.
        /// </summary>
        private uint PartChoiceRankToSolutionRank(int partChoiceRank)
        {
            switch (partChoiceRank)
            {
                case 0: // was 1 star
                    return 5; // now 5 stars
                case 1: // was 2 stars
                    return 4; // now 4 stars
                case 2: // was 3 stars
                    return 3; // now 3 stars
                default:
                    return 0; // invalid
            }
        }
        #endregion Upgrade
    }
}
