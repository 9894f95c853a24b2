namespace Melnotro.Sch.Interfaces.Compilation
{
    /// <summary>
    /// The schematic compiler's view of documents and their projects.
    /// </summary>
    public interface ISchDynamicCompilatorExt
    {
        /// <summary>
        /// Full path of the project that owns the document, or empty when it belongs to none.
        /// </summary>
        string GetOwnerProjectPath(string documentFullPath);
    }
}
