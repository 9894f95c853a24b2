/*
 * Editor-side document object that keeps one PinInfoDocument in memory and links it to the host's
 * load, save and rename callbacks. FileLoad either creates a new document for a name without a
 * directory or loads the file through the server module. FileSave hands the current document back
 * to the module for writing. While a document is held, this object serves as its FileNameProvider,
 * and renames are reported through FileNameChanged.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Melnotro.Controls.Wpf;
using DXP;
using FPGA.PinMapper.Adapters;
using FPGA.PinMapper.Helpers;
using FPGA.PinMapper.Infrastructure;
using RT_ClientServerInterface;
using Rt_PinInfo.Interfaces;
using RT_Workspace;

namespace FPGA.PinMapper.ServerDocument
{
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class FpgaPinMapperServerDocument : DXP.ServerDocument, IPinInfoServerDocument, IFileNameProvider
    {
        private readonly ServerModule.FpgaPinMapperServerModule serverModule;
        private PinInfoDataStorage.PinInfoDocument pinInfoDocument;
        public FpgaPinMapperServerDocument(ServerModule.FpgaPinMapperServerModule serverModule, string kind, string fileName)
            : base(serverModule, kind, fileName)
        {
            this.serverModule = serverModule;
        }

        /// <summary>
        /// Setting this moves the FileNameProvider link: the old document is detached and the new
        /// one points at this object. Assigning the same instance again does nothing, so the link
        /// is never cleared by accident.
        /// </summary>
        private PinInfoDataStorage.PinInfoDocument PinInfoDocument
        {
            get { return this.pinInfoDocument; }
            set
            {
                if (ReferenceEquals(this.pinInfoDocument, value))
                    return;

                if (this.pinInfoDocument != null)
                    this.pinInfoDocument.FileNameProvider = null;

                this.pinInfoDocument = value;

                if (this.pinInfoDocument != null)
                    this.pinInfoDocument.FileNameProvider = this;
            }
        }

        public IPinInfoDocument GetData()
        {
            var data = PinInfoDocument;
            if (data == null)
                return null;

            // Callers receive an adapter over the stored document, not the storage object itself.
            return AdapterFactory.GetAdapter<IPinInfoDocument>(data);
        }

        public string FileName
        {
            get
            {
                return GetFileName();
            }
        }
        
        public event FileNameChangedEventHandler FileNameChanged;

        public override string SetFileName(string argFileName)
        {
            var oldFileName = this.FileName;
            var rtn = base.SetFileName(argFileName);
            var newFileName = this.FileName;

            // A rename where either the old or the new name ends in ".$$$" raises no event, but
            // the base rename has still happened.
            if (oldFileName.EndsWith(".$$$") || newFileName.EndsWith(".$$$"))
                return rtn;

            // The handler is copied to a local so it cannot turn null between the check and the
            // call.
            var filenameHander = FileNameChanged;
            if (filenameHander == null)
                return rtn;

            filenameHander(this, new FileNameChangedEventArgs(oldFileName, newFileName));
            return rtn;
        }

        protected override bool FileSave(string kind)
        {
            return serverModule.SaveData(PinInfoDocument, FileName, kind);
        }

        protected override bool FileLoad()
        {
            var fileName = FileName;
            // For a bare file name, GetDirectoryName is empty, so a fresh document with a new GUID
            // is created instead of reading from disk.
            if (string.IsNullOrEmpty(Path.GetDirectoryName(fileName)))
            {
                this.PinInfoDocument = new PinInfoDataStorage.PinInfoDocument();
                this.PinInfoDocument.UniqueId = GenUniqueId();
                return true;
            }

            if (Utils.FileExists(fileName))
            {
                try
                {
                    this.PinInfoDocument = serverModule.LoadData(fileName);
                }
                catch (InformationMessageException ex)
                {
                    // Load errors are shown to the user, not rethrown. Because the assignment was
                    // skipped, the result below reflects whatever document was already held, which
                    // is null on a first load.
                    MessageBox.ShowError(ex.Message, "Error");
                }

                return PinInfoDocument != null;
            }

            // A path that has a directory but no existing file fails the load.
            return false;
        }

        private static string GenUniqueId()
        {
            return Guid.NewGuid().ToString();
        }

    }

    public class FileNameChangedEventArgs : EventArgs
    {
        public FileNameChangedEventArgs(string oldName, string newName)
        {
            OldName = oldName;
            NewName = newName;
        }

        public string OldName { get; }
        public string NewName { get; }
    }
}
