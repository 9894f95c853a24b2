/*
 * Saves a project into a pack file, reporting problems through the Error event.
 */
using System;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;

namespace MELMELIA.AppsCommon
{
    public interface IPackFileSaver
    {
        event EventHandler<ErrorMessageEventArgs> Error;

        bool SaveMelmeliaProjectFileIntoPackFile(RootIoContext io, MelmeliaProject proj);
    }
}
