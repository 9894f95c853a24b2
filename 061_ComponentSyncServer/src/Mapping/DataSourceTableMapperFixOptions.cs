namespace ComponentSync.Server.Mapping
{ 
    /// <summary>
    /// Selects which gaps in an existing mapping are repaired automatically when it is loaded;
    /// every option defaults to false.
    /// </summary>
    public class DataSourceTableMapperFixOptions
    {
        public DataSourceTableMapperFixOptions(bool fixUndefinedLifecycleDefinition = false, 
                                               bool fixUndefinedRevisionNamingScheme = false, 
                                               bool addMissedSystemAndTemplateParameters = false,
                                               bool fixUndefinedComponentTypeAndTemplate = false)
        {
            FixUndefinedLifecycleDefinition = fixUndefinedLifecycleDefinition;
            FixUndefinedRevisionNamingScheme = fixUndefinedRevisionNamingScheme;
            // Unlike the other options, this one can be changed after construction.
            AddMissedSystemAndTemplateParameters = addMissedSystemAndTemplateParameters;
            FixUndefinedComponentTypeAndTemplate = fixUndefinedComponentTypeAndTemplate;
        }

        /// <summary>
        /// Set automatically lifecycle definition if it's undefined.
        /// </summary>
        public bool FixUndefinedLifecycleDefinition { get; }

        /// <summary>
        /// Set naming scheme if it's undefined.
        /// </summary>
        public bool FixUndefinedRevisionNamingScheme { get; }

        /// <summary>
        /// Add missed System and Template parameters.
        /// </summary>
        public bool AddMissedSystemAndTemplateParameters { get; set; }

        /// <summary>
        /// Set automatically component type and (if needed) component template.
        /// </summary>
        public bool FixUndefinedComponentTypeAndTemplate { get; }

        /// <summary>
        /// Default options for DbLib usages.
        /// </summary>
        public static readonly DataSourceTableMapperFixOptions ForDbLib = new DataSourceTableMapperFixOptions(
            fixUndefinedLifecycleDefinition: true,
            fixUndefinedRevisionNamingScheme: true,
            addMissedSystemAndTemplateParameters: true,
            fixUndefinedComponentTypeAndTemplate: true);

        /// <summary>
        /// Don't fix automatically.
        /// </summary>
        public static readonly DataSourceTableMapperFixOptions None = new DataSourceTableMapperFixOptions();
    }
}
