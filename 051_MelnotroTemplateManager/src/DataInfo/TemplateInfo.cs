namespace Melnotro.TemplateManager.DataInfo
{
    using RT_Workspace;
    using System.IO;

    /// <summary>
    /// Stores template's info.
    /// </summary>
    public class TemplateInfo : RT_Workspace.ITemplateInfo
    {
        // Define variables
        private TTemplateSource source;
        /// <summary>
        /// Fields are set once in the private constructor and have only getters, so each instance
        /// is read-only after it is built.
        /// </summary>
        private TTemplateKind kind;
        private string subKind;
        private string displayName;
        private string name;
        private string fullFileName;
        private string vaultGUID;
        private string itemGUID;
        private string itemHRID;
        private string itemRevisionGUID;
        private string itemRevisionHRID;
        private string itemRevisionStateGUID;
        private string folderGUID;
        private string description;
        private string note;
        private string link;

        /// <summary>
        /// Initializes an instance of template info class
        /// </summary>
        private TemplateInfo(TTemplateSource source, TTemplateKind kind,
            string subKind, string displayName, string name, string fullFileName,
            string vaultGUID, string itemGUID, string itemHRID, string itemRevisionGUID, string itemRevisionHRID, string itemRevisionStateGUID, string folderGUID,
            string description, string note, string link)
        {
            this.source = source;
            this.kind = kind;
            this.subKind = subKind;
            this.displayName = displayName;
            this.name = name;
            this.fullFileName = fullFileName;
            this.vaultGUID = vaultGUID;
            this.itemGUID = itemGUID;
            this.itemHRID = itemHRID;
            this.itemRevisionGUID = itemRevisionGUID;
            this.itemRevisionHRID = itemRevisionHRID;
            this.itemRevisionStateGUID = itemRevisionStateGUID;
            this.folderGUID = folderGUID;
            this.description = description;
            this.note = note;
            this.link = link;
        }

        /// <summary>
        /// Creates a new instance of the TemplateInfo class as a local template.
        /// </summary>
        /// <param name="kind">The template's kind.</param>
        /// <param name="subKind">The template's subkind.</param>
        /// <param name="fullFileName">The template's full file name.</param>
        /// <param name="link">Link of the original data source.</param>
        /// <returns>Template info.</returns>
        public static TemplateInfo CreateLocal(TTemplateKind kind, string subKind, string fullFileName, string link = "")
        {
            // For local templates the file name without its extension is both display name and
            // name; for example "C:\T\Board.PrjPCB" gives "Board".
            string name = Path.GetFileNameWithoutExtension(fullFileName);

            // Every server field is empty for a local template, so Source() is the way to tell the
            // two apart, not a null check.
            TemplateInfo result = new TemplateInfo(TTemplateSource.TS_Local, kind, subKind, name, name, fullFileName, 
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, link);
            return result;
        }

        /// <summary>
        /// Creates a new instance of the TemplateInfo class as a server template.
        /// </summary>
        /// <param name="kind">The template's kind.</param>
        /// <param name="subKind">The template's subkind.</param>
        /// <param name="displayName">The template's display name.</param>
        /// <param name="name">The template's name.</param>
        /// <param name="vaultGUID">The template's vault GUID.</param>
        /// <param name="itemGUID">The template's item.</param>
        /// <param name="itemHRID">The template's item HRID.</param>
        /// <param name="itemRevisionGUID">The template's item revision GUID.</param>
        /// <param name="itemRevisionHRID">The template's item revision HRID.</param>
        /// <param name="itemRevisionStateGUID">The GUID of the state of the template's item revision.</param>
        /// <param name="folderGUID">Folder's GUID.</param>
        /// <param name="description">The template's description.</param>
        /// <param name="note">The template's revision note.</param>
        /// <param name="link">Link of the original data source.</param>
        /// <returns>Template info.</returns>
        public static TemplateInfo CreateServer(TTemplateKind kind, string subKind,
            string displayName, string name,
            string vaultGUID, string itemGUID, string itemHRID, string itemRevisionGUID, string itemRevisionHRID, string itemRevisionStateGUID, string folderGUID,
            string description, string note, string link = "")
        {
            // A server template has no local file, so its full file name is always empty.
            TemplateInfo result = new TemplateInfo(TTemplateSource.TS_Server, kind, subKind,
                displayName, name, string.Empty,
                vaultGUID, itemGUID, itemHRID, itemRevisionGUID, itemRevisionHRID, itemRevisionStateGUID, folderGUID,
                description, note, link);
            return result;
        }

        /// <summary>
        /// Gets the template's source.
        /// </summary>
        /// <returns>The template's source.</returns>
        public TTemplateSource Source()
        {
            return source;
        }

        /// <summary>
        /// Gets the template's kind.
        /// </summary>
        /// <returns>The template's kind.</returns>
        public TTemplateKind Kind()
        {
            return kind;
        }

        /// <summary>
        /// Gets the template's subkind.
        /// </summary>
        /// <returns>The template's subkind.</returns>
        public string SubKind()
        {
            return subKind;
        }

        /// <summary>
        /// Gets the template's display name.
        /// </summary>
        /// <returns>The template's display name.</returns>
        public string DisplayName()
        {
            return displayName;
        }

        /// <summary>
        /// Gets the template's name.
        /// </summary>
        /// <returns>The template's name.</returns>
        public string Name()
        {
            return name;
        }

        /// <summary>
        /// Gets the template's full file name.
        /// </summary>
        /// <returns>The template's full file name.</returns>
        public string FullFileName()
        {
            return fullFileName;
        }

        /// <summary>
        /// Gets the template's vault GUID.
        /// </summary>
        /// <returns>The template's vault GUID.</returns>
        public string VaultGUID()
        {
            return vaultGUID;
        }

        /// <summary>
        /// Gets the template's item GUID.
        /// </summary>
        /// <returns>The template's item GUID.</returns>
        public string ItemGUID()
        {
            return itemGUID;
        }

        /// <summary>
        /// Gets the template's item HRID.
        /// </summary>
        /// <returns>The template's item HRID.</returns>
        public string ItemHRID()
        {
            return itemHRID;
        }

        /// <summary>
        /// Gets the template's item revision GUID.
        /// </summary>
        /// <returns>The template's item revision GUID.</returns>
        public string ItemRevisionGUID()
        {
            return itemRevisionGUID;
        }

        /// <summary>
        /// Gets the template's item revision HRID.
        /// </summary>
        /// <returns>The template's item revision HRID.</returns>
        public string ItemRevisionHRID()
        {
            return itemRevisionHRID;
        }

        /// <summary>
        /// Gets the template's item revision state GUID.
        /// </summary>
        /// <returns>The template's item revision state GUID.</returns>
        public string ItemRevisionStateGUID()
        {
            return itemRevisionStateGUID;
        }

        /// <summary>
        /// Gets the template's folder GUID.
        /// </summary>
        /// <returns>The template's folder GUID.</returns>
        public string FolderGUID()
        {
            return folderGUID;
        }

        /// <summary>
        /// Gets the template's description.
        /// </summary>
        public string Description()
        {
            return description;
        }

        /// <summary>
        /// Gets the template's Note.
        /// </summary>
        public string Note()
        {
            return note;
        }

        /// <summary>
        /// Gets the link to the template's original data source.
        /// </summary>
        public string Link()
        {
            return link;
        }
    }
}
