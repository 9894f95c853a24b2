/*
 * Opens projects from disk, from pack files, as variants or from an old preamble, each returning
 * the state paired with a list of errors as a tuple.
 */
using System.Collections.Generic;

using MELMELIA.Common;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.XJEase.Preamble;

namespace MELMELIA.AppsCommon
{
    public interface IProjectOpener
    {
        (IProjectState result, List<Error> errors) OpenProject(RootIoContext ioContext, string filename);

        (IProjectState result, List<Error> errors) OpenProjectFromPackFile(
           PackFileIoContext ioContext, IPackFileData packFileData, OpenVariantParameters variant = null);

        /// <summary>
        /// Creation returns a bare state, with no error list.
        /// </summary>
        IProjectState CreateProject(string path, AppId application, bool isPinmappingXJLink2);

        (IProjectState result, List<Error> errors) ImportOldProject(string preamblePath);

        (IProjectState result, List<Error> errors) OpenProjectVariant(RootIoContext ioContext, string fileName,
                                                                      OpenVariantParameters variant);
    }
}
