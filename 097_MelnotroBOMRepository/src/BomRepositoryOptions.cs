/*
 * Holds the switches that decide what a BomRepository includes: not-fitted parts, PCB, database,
 * cloud and document parameters, and which variant to use. Every setter goes through SetField from
 * the NotifyPropertyChanged base. BomRepository subscribes to PropertyChanged, so changing an
 * option invalidates its component and variant caches and the caches of its revision and
 * database-link providers.
 */
namespace Melnotro.BOM.Repository
{
    internal sealed class BomRepositoryOptions : NotifyPropertyChanged, IBomRepositoryOptions
    {
        private bool includeNotFitted;
        private bool includePcbParameters;
        private bool includeDbParameters;
        private bool includeDbParametersInVariations;
        private bool includeCloudParameters;
        private bool includeDocumentParameters;
        private bool useCurrentVariant;
        private string variantName;

        public bool IncludeNotFitted { get => includeNotFitted; set => SetField(ref includeNotFitted, value); }
        
        public bool IncludePcbParameters { get => includePcbParameters; set => SetField(ref includePcbParameters, value); }
        
        public bool IncludeDbParameters { get => includeDbParameters; set => SetField(ref includeDbParameters, value); }
        
        public bool IncludeDbParametersInVariations { get => includeDbParametersInVariations; set => SetField(ref includeDbParametersInVariations, value); }
        
        public bool IncludeCloudParameters { get => includeCloudParameters; set => SetField(ref includeCloudParameters, value); }
        
        public bool IncludeDocumentParameters { get => includeDocumentParameters; set => SetField(ref includeDocumentParameters, value); }
        
        /// <summary>
        /// When true, BomRepository uses the project's current variant and ignores VariantName.
        /// </summary>
        public bool UseCurrentVariant { get => useCurrentVariant; set => SetField(ref useCurrentVariant, value); }

        /// <summary>
        /// Looked up with the project's GetProjectVariant only while UseCurrentVariant is false.
        /// </summary>
        public string VariantName { get => variantName; set => SetField(ref variantName, value); }
    }
}
