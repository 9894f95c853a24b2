/*
 * Declares an internal copier that answers whether a file or directory would be copied. It
 * attempts to copy files, directories and files under an I/O root, and it exposes the outcome as
 * CopyResults.
 */
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    internal interface IProjectFileCopier
    {
        CopyResults Results { get; }

        bool WouldCopyDirectory(MelmeliaFile directory);
        
        bool WouldCopyFile(MelmeliaFile file);
        
        void TryCopyFile(MelmeliaFile file);
        
        void TryCopyDirectory(MelmeliaFile directory);
        
        void TryCopyIoRoot(MelmeliaFile file, IIoRoot ioRoot);
    }
}
