/*
 * Shared base for the Save As visitors: it holds the project's IO context and provides helpers
 * that turn project settings into MelmeliaFile objects. The helpers cover BSDL files that can be
 * found locally, the on-disk kind of a netlist's cached original, analyser device and package
 * files, additional files for Save As, Pack and Zip, and a runtime dialog image. Several of the
 * sequences are lazy. Those built with CreateProjectFile may contain null where a path is empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MELMELIA.Bsdl;
using MELMELIA.Collections;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.ExternalHardware;
using MELMELIA.ProjectClasses.Logic;

namespace MELMELIA.AppsCommon.BusinessLayer.SaveAs
{
    abstract class SaveAsVisitorBase : ProjectFileVisitor
    {
        protected readonly IIoContext m_projectIo;

        protected SaveAsVisitorBase(IIoContext projectIo)
        {
            m_projectIo = projectIo;
        }

        /// <summary>
        /// This is lazy: BsdlSearch runs for each file only when the result is enumerated. A file
        /// counts as local only if it is found and the error message is empty.
        /// </summary>
        protected static IEnumerable<MelmeliaFile> GetLocalBsdlFiles(JtagDeviceBase jtagDevice)
        {
            bool IsBsdlFileSavedLocally(MelmeliaFile bsdlFile)
            {
                bool bsdlFileFound = BsdlSearch.Search(bsdlFile.IoContext, bsdlFile.FileName, out var errorMessage);
                return bsdlFileFound && string.IsNullOrEmpty(errorMessage);
            }

            return jtagDevice.AllBsdlFiles.Where(IsBsdlFileSavedLocally);
        }

        protected static (CachedNetlistOriginalPathType type, MelmeliaFile fileOrDir) GetCachedNetlistInfo(Netlist netlist)
        {
            // Should not happen, but being defensive regarding handling the case when caching is disabled for a netlist.
            if (netlist.OriginalFilename == null)
            {
                return (CachedNetlistOriginalPathType.None, null);
            }

            string absoluteCachedNetlistPath = netlist.OriginalFilename.GetAbsolutePath();

            // File is tested before directory. When neither exists, the original is still returned
            // but with type None, which the root directory visitor ignores.
            if (File.Exists(absoluteCachedNetlistPath))
            {
                return (CachedNetlistOriginalPathType.File, netlist.OriginalFilename);
            }
            else if (Directory.Exists(absoluteCachedNetlistPath)) // If we ever can get a netlist created with from a cache directory then use that path.
            {
                return (CachedNetlistOriginalPathType.Directory, netlist.OriginalFilename);
            }

            return (CachedNetlistOriginalPathType.None, netlist.OriginalFilename);
        }

        /// <summary>
        /// This is an iterator method. For each device it yields the BSDL file and then one file
        /// per detected package, so a device with two packages gives three entries. Any entry is
        /// null when its path is empty.
        /// </summary>
        protected IEnumerable<MelmeliaFile> GetAnalyserInfoFiles(AnalyserProjectInfo analyserInfo)
        {
            foreach (var deviceInfo in analyserInfo.DeviceInfo)
            {
                yield return CreateDeviceInfoFile(deviceInfo);

                foreach (string detectedPackage in deviceInfo.Packages)
                {
                    yield return CreatePackageFile(detectedPackage);
                }
            }
        }

        protected MelmeliaFile CreateDeviceInfoFile(DeviceInfo deviceInfo)
        {
            return CreateProjectFile(deviceInfo.BsdlFile, MelmeliaFileType.Bsdl);
        }

        protected MelmeliaFile CreatePackageFile(string path)
        {
            return CreateProjectFile(path, MelmeliaFileType.pkg);
        }

        protected enum CachedNetlistOriginalPathType
        {
            None,
            File,
            Directory
        }

        /// <summary>
        /// The three additional-file helpers differ only in which AdditionalFilesProvider query
        /// they use. All of them resolve against the project IO root and create Custom-type files.
        /// </summary>
        protected IEnumerable<MelmeliaFile> GetAdditionalSaveAsFiles(MelmeliaProject xjd)
        {
            return AdditionalFilesProvider.GetSaveAsAdditionalFiles(xjd, m_projectIo.Root).GetAddedFiles().Select(CreateAdditionalFile);
        }

        protected IEnumerable<MelmeliaFile> GetAdditionalPackFiles(MelmeliaProject xjd)
        {
            return AdditionalFilesProvider.GetPackAdditionalFiles(xjd, m_projectIo.Root).GetAddedFiles().Select(CreateAdditionalFile);
        }

        protected IEnumerable<MelmeliaFile> GetAdditionalZipFiles(MelmeliaProject xjd)
        {
            return AdditionalFilesProvider.GetZipAdditionalFiles(xjd, m_projectIo.Root).GetAddedFiles().Select(CreateAdditionalFile);
        }

        protected IEnumerable<MelmeliaFile> GetRuntimeDialogImageFiles(RuntimeInfo runtimeInfo)
        {
            // The null-conditional lets a missing RuntimeInfo reach IsPathValid as null. Only a
            // path that IsPathValid accepts produces a one-element sequence.
            bool hasImages = PathUtils.IsPathValid(runtimeInfo?.ConfirmStartImagePath);
            return hasImages ? CreateProjectFile(runtimeInfo.ConfirmStartImagePath, MelmeliaFileType.Custom).Singleton() : Enumerable.Empty<MelmeliaFile>();
        }

        protected MelmeliaFile CreateAdditionalFile(string path)
        {
            return CreateProjectFile(path, MelmeliaFileType.Custom);
        }

        /// <summary>
        /// Files are created through the project IO context, so relative names resolve against the
        /// project. A null or empty name gives null instead of a file.
        /// </summary>
        protected MelmeliaFile CreateProjectFile(string projectFilename, MelmeliaFileType type)
        {
            if (!string.IsNullOrEmpty(projectFilename))
            {
                return m_projectIo.CreateFile(projectFilename, type);
            }

            return null;
        }
    }
}
