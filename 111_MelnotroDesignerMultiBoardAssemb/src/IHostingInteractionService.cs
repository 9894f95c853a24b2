/*
 * Asks the host for the active document, the project that owns a server document, whether
 * something is a free document, and the active documents of the focused project.
 */
using RT_ClientServerInterface;

namespace Melnotro.Designer.MultiBoardAssembly.Contracts
    {
    public interface IHostingInteractionService
        {
        IServerDocument GetActiveDocument();
        IDXPProject GetProjectByServerDocument(IServerDocument serverDocument);
        bool IsFreeDocumentsProject(IDXPProject project);
        bool IsFreeDocument(IServerDocument serverDocument);
        System.Collections.Generic.IEnumerable<IServerDocument> GetActiveDocumentsByFocusedProject();
        }
    }
