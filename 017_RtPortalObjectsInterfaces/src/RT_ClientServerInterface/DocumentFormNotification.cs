using System.Runtime.InteropServices;

namespace RT_ClientServerInterface
{
    /// <summary>A notification about a document's form (view); the code says what happened.</summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDocumentFormNotification : INotification
    {
        int GetCode();
    }
}
