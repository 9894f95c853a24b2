namespace Melnotro.TemplateManager.DataInfo
{
    /// <summary>
    /// Stores project type specific data.
    /// </summary>
    public class ProjectTypeInfo
    {
        /// <summary>
        /// Gets the project type.
        /// </summary>
        public string Kind { get; }

        /// <summary>
        /// Gets the file extension that is supported by the current instances kind.
        /// </summary>
        public string FileExtension { get; }

        /// <summary>
        /// Initializes a new instance of the ProjectTypeInfo class.
        /// </summary>
        /// <param name="kind">Project type.</param>
        /// <param name="fileExtension">Supported file extension.</param>
        public ProjectTypeInfo(string kind, string fileExtension)
        {
            // Kind names the project type, such as PCBPROJECT; FileExtension carries its leading
            // dot, as in ".PrjPCB".
            this.Kind = kind;
            this.FileExtension = fileExtension;
        }
    }
}
