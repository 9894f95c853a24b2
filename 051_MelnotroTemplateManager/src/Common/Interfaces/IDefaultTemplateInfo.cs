using RT_Workspace;

namespace Melnotro.TemplateManager.Common.Interfaces
{
    /// <summary>
    /// An interface that defines the methods that must be implemented by classes that select
    /// default templates.
    /// </summary>
    internal interface IDefaultTemplateInfo
    {
        /// <summary>
        /// A method that returns the Template Kind of the Default Template.
        /// </summary>
        TTemplateKind Kind();
        /// <summary>
        /// A method that returns the Document / Template Kind for propper File and folder handling.
        /// </summary>
        string DocKind();
        /// <summary>
        /// Location of the default template file.
        /// </summary>
        string Path();
        /// <summary>
        /// Sub-kind text that accompanies Kind.
        /// </summary>
        string SubKind();
        /// <summary>
        /// Item identifier that accompanies the template.
        /// </summary>
        string ItemGuid();
    }
}
