using System.Collections;

namespace Rt_EDMS
{
    /// <summary>
    /// A list of vault folders (the result of a folder search), enumerable as IULB_Folder.
    /// </summary>
    public interface IULB_Folders : IEnumerable
    {
        int GetCount();

        IULB_Folder GetItem(int argIndex);
    }

    /// <summary>
    /// Where the vault puts a new folder among its siblings.
    /// </summary>
    public enum Rt_EDMSFolderAddFirstType
    {
        EDMS_FOLDER_ADD_FIRST_TYPE_PARENTREF = 1,
    }
}
