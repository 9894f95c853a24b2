// Stand-in for the OLE DB service components (MSDASC) COM interop assembly: the data link dialog.
namespace MSDASC
{
    /// <summary>
    /// The dialog that edits an ADO connection's connection string; true when the user
    /// confirmed it.
    /// </summary>
    public interface DataLinks
    {
        bool PromptEdit(ref object connection);
    }
}
