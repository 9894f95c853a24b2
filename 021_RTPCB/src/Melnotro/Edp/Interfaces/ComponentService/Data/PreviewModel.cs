/*
 * Data objects for component previews. ComponentDetails holds read-only lists of symbol and
 * footprint previews. PreviewModel subclasses build a preview either from a vault item revision or
 * from a local library model. Pattern and file path are exposed as lazy tasks; both subclasses
 * wrap values they already hold with Task.FromResult, so the task is only created on first access.
 * CreateParts turns one preview into lettered copies for components with several parts. The
 * Specification classes describe where a component comes from, and each starts with both symbols
 * and footprints included.
 */
using Melnotro.Edp.Interfaces.App.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Melnotro.Edp.Interfaces.ComponentService.Data
{
    public class ComponentDetails
    {
        /// <summary>
        /// Only the public constructor sets this. GetNotLoadedDetails goes through the private
        /// constructor, so IsLoaded separates a placeholder from real data even when both lists are
        /// null.
        /// </summary>
        private readonly bool isLoaded;

        public ComponentDetails(List<PreviewModel> symbols, List<PreviewModel> footprints)
        {
            // A null list stays null through ?., so IsLoaded can be true while Symbols or
            // Footprints is null. AsReadOnly wraps the caller's list rather than copying it, so
            // later changes to that list show through.
            Symbols = symbols?.AsReadOnly();
            Footprints = footprints?.AsReadOnly();

            isLoaded = true;
        }

        private ComponentDetails()
        { }

        public IReadOnlyList<PreviewModel> Symbols { get; private set; }

        public IReadOnlyList<PreviewModel> Footprints { get; private set; }

        public string Source { get; set; }

        public bool IsLoaded => isLoaded;

        /// <summary>
        /// Returns a new instance with both lists null, Source null and IsLoaded false.
        /// </summary>
        public static ComponentDetails GetNotLoadedDetails()
        {
            return new ComponentDetails();
        }
    }

    public class ComponentLibrary : IComponentLibrary
    {
        public ComponentLibrary(string guid, string name, RT_IntegratedLibrary.ILibraryData libraryData)
        {
            Guid = guid;
            Name = name;
            LibraryData = libraryData;
        }

        public string Guid { get; private set; }

        public string Name { get; private set; }

        public RT_IntegratedLibrary.ILibraryData LibraryData { get; private set; }
    }

    public abstract class PreviewModel
    {
        protected PreviewModel(string guid, string name, string description, string image,
                               Lazy<Task<string>> pattern, Lazy<Task<string>> filePath)
        {
            Guid = guid;
            Name = name;
            Description = description;
            Image = image;
            Pattern = pattern;
            FilePath = filePath;

            // PartNumber is one-based: a preview that is never split counts as part 1 and shows
            // its plain Name.
            PartNumber = 1;
            DisplayName = Name;
        }

        public string Guid { get; private set; }

        public string Description { get; set; }

        public string Name { get; private set; }

        public bool IsDefault { get; set; }

        public string Image { get; private set; }

        public Lazy<Task<string>> Pattern { get; private set; }

        public Lazy<Task<string>> FilePath { get; private set; }

        #region Part Letters (Multi part component, ie: Opamps)

        public string DisplayName { get; private set; }

        public int PartNumber { get; private set; }

        /// <summary>
        /// MemberwiseClone is shallow, so every part shares the same Lazy Pattern and FilePath and
        /// resolves each only once. partNumber is the zero-based index from CreateParts. For
        /// example, index 0 gives PartNumber 1 and "Name Part A".
        /// </summary>
        private PreviewModel Clone(int partNumber)
        {
            var copy = (PreviewModel)MemberwiseClone();
            copy.PartNumber = partNumber + 1;
            copy.DisplayName = GeneratePartName(Name, partNumber);
            return copy;
        }

        /// <summary>
        /// Each base-26 remainder is inserted at the same index, so later letters land in front of
        /// earlier ones. For an index below 26 the loop runs once and appends one letter: index 2
        /// gives "Name Part C".
        /// </summary>
        private string GeneratePartName(string name, int number)
        {
            var builder = new StringBuilder(name);
            builder.Append(" Part ");
            var insertIdx = builder.Length;

            do
            {
                var remainder = number % 26;
                builder.Insert(insertIdx, (char)('A' + remainder));
                number /= 26;
            }
            while (number >= 26);

            return builder.ToString();
        }

        /// <summary>
        /// A count below 2, including zero or a negative count, returns only this instance,
        /// unchanged. Otherwise it returns count clones and leaves the original out. Select is
        /// deferred, so each enumeration of the result builds new clones.
        /// </summary>
        public IEnumerable<PreviewModel> CreateParts(int count)
        {
            return count < 2
                   ? new[] { this }
                   : Enumerable.Range(0, count).Select(Clone);
        }

        #endregion
    }

    public class PreviewModelVault : PreviewModel
    {
        public PreviewModelVault(Rt_EDMS.IULB_ItemRevision revision, string image, Lazy<Task<string>> path)
            : base(revision.GetGUID(), GetName(revision), revision.GetDescription(), image, PatterFromName(GetName(revision)), path)
        { }

        private static Lazy<Task<string>> PatterFromName(string name)
        {
            return new Lazy<Task<string>>(() => Task.FromResult(name));
        }

        /// <summary>
        /// Uses the revision comment as the name, and falls back to the HRID when the comment is
        /// null or empty.
        /// </summary>
        private static string GetName(Rt_EDMS.IULB_ItemRevision revision)
        {
            var comment = revision.GetComment();
            if (string.IsNullOrEmpty(comment))
            {
                comment = revision.GetHRID();
            }

            return comment;
        }
    }

    public class PreviewModelLocalLibrary : PreviewModel
    {
        public PreviewModelLocalLibrary(RT_IntegratedLibrary.ILibraryModelData model)
            : base(model.GUID(), model.Name(), model.Description(), null, ValueToLazyTask(model.Name()), ValueToLazyTask(model.FilePath()))
        { }

        public PreviewModelLocalLibrary(string name, string filePath)
            : base(null, name, null, null, ValueToLazyTask(name), ValueToLazyTask(filePath))
        { }

        /// <summary>
        /// The value is captured at construction and wrapped in an already completed task when
        /// Value is first read.
        /// </summary>
        private static Lazy<Task<T>> ValueToLazyTask<T>(T value)
        {
            return new Lazy<Task<T>>(() => Task.FromResult(value));
        }

        /// <summary>
        /// Neither constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public string DisplayFilePath { get; set; }
    }

    #region Specifications

    public abstract class SpecificationComponent
    {
        /// <summary>
        /// Every subclass keeps these defaults unless a caller changes them afterwards.
        /// </summary>
        protected SpecificationComponent()
        {
            IncludeSymbols = true;
            IncludeFootprints = true;
        }

        public bool IncludeSymbols { get; set; }

        public bool IncludeFootprints { get; set; }
    }


    public class SpecificationLibraryId : SpecificationComponent
    {
        public SpecificationLibraryId(string sourceLibraryName, string databaseTableName, string designItemId, bool forceLoad)
        {
            ForceLoad = forceLoad;
            SourceLibraryName = sourceLibraryName;
            DesignItemId = designItemId;
            DatabaseTableName = databaseTableName;
        }

        public string SourceLibraryName { get; private set; }

        public string DatabaseTableName { get; private set; }

        public string DesignItemId { get; private set; }

        public bool ForceLoad { get; private set; }
    }


    public class SpecificationVaultComponent : SpecificationComponent
    {
        public SpecificationVaultComponent(string vaultGuid, string revisionGuid)
        {
            VaultGuid = vaultGuid;
            RevisionGuid = revisionGuid;
        }

        public string VaultGuid { get; private set; }

        public string RevisionGuid { get; private set; }
    }

    public class SpecificationComponentData : SpecificationComponent
    {
        public SpecificationComponentData(RT_IntegratedLibrary.ILibraryComponentData componentData)
        {
            ComponentData = componentData;
        }

        public RT_IntegratedLibrary.ILibraryComponentData ComponentData { get; private set; }
    }

    #endregion
}
