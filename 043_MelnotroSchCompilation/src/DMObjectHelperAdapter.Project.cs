using RT_Workspace;

namespace Melnotro.Sch.Compilation.Adapters
{
    public partial class DMObjectHelperAdapter
    {
        /// <summary>
        /// <see cref="DMObjectInteraction.Interfaces.IDMObjectHelper.Project_IsValidImplementationDocument"/>: the
        /// compiler holds no implementation documents of its own, so the host's helper answers.
        /// </summary>
        public bool Project_IsValidImplementationDocument(IProject argProject, IDocument argDocument)
        {
            return origHelper != null && origHelper.Project_IsValidImplementationDocument(argProject, argDocument);
        }
    }
}

namespace Melnotro.Sch.Compilation.AdaptersUtils
{
    /// <summary>Evaluates the text of a label for the design model.</summary>
    public interface IParameterEvaluator
    {
    }
}
