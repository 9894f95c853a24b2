/*
 * Keeps the designer's device categorisation and the MELMELIA project in step. Adding a JTAG
 * device copies its BSDL file into the project directory, has the derived class record the
 * categorisation, and then registers the device on the project's first board. Adding passive
 * devices does the same with a PDD file, creating one PDD connection per reference. Removal first
 * resets the categorisation to an empty string and then drops the device or connections from the
 * project. Derived classes implement CategoriseDevice and CategoriseDevices, and the device
 * listings are read back from the netlist builder's board.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.AppsCommon;
using MELMELIA.IO;
using MELMELIA.Library;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Parser;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DesignerPlugins.Common.BusinessLayer.NetClasses;
using MELMELIA.Errors;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers
{
    public abstract class CategorisationControllerBase : ICategorisationController
    {
        /// <summary>
        /// An empty categorisation has no file extension, so DesignerBoardBase counts such a device
        /// as neither JTAG nor passive.
        /// </summary>
        protected const string NullCategorisation = "";

        protected readonly IProjectState m_projState;
        protected readonly IXJEaseLibraryController m_library;
        protected readonly IDesignerMessages m_messages;
        protected readonly IProjectSaveManager m_projectSaveManager;
        protected readonly INetlistBuilder m_netlistBuilder;

        public CategorisationControllerBase(IProjectState projState, IXJEaseLibraryController library, IDesignerMessages messages,
                                            IProjectSaveManager saveManager, INetlistBuilder netlistBuilder)
        {
            m_projState = projState;
            m_library = library;
            m_messages = messages;
            m_projectSaveManager = saveManager;
            m_netlistBuilder = netlistBuilder;
        }

        /// <summary>
        /// Maps each JTAG component's reference to its categorisation string, which is the BSDL
        /// file name it was categorised with; ToDictionary throws if two components share a
        /// reference.
        /// </summary>
        public Dictionary<string, string> JtagDevices => m_netlistBuilder.DesignerBoard.JtagComponents.ToDictionary(c => c.Reference, c => c.CategorisationString);

        public Dictionary<string, string> PassiveDevices => m_netlistBuilder.DesignerBoard.PassiveComponents.ToDictionary(c => c.Reference, c => c.CategorisationString);

        /// <summary>
        /// The file is copied first so that the categorisation records the project-relative name,
        /// and the project is changed only after categorisation succeeds; a failure at any step
        /// returns false, but an earlier copy or categorisation is not undone.
        /// </summary>
        public virtual bool AddJtagDevice(string reference, string bsdlPath)
        {
            string newBsdlPath = CopyFileToMelmeliaProjectDirectory(bsdlPath, false);
            if (newBsdlPath == null)
            {
                return false;
            }

            if (!CategoriseDevice(reference, newBsdlPath))
            {
                return false;
            }

            return AddJtagDeviceToMelmeliaProject(reference, newBsdlPath);
        }

        /// <summary>
        /// The result of clearing the categorisation is ignored, so the device is removed from the
        /// first board even if that step fails.
        /// </summary>
        public virtual void RemoveJtagDevice(string reference)
        {
            CategoriseDevice(reference, NullCategorisation);
            m_projState.Preamble.FirstBoard.RemoveJTAGDevice(reference);
        }

        /// <summary>
        /// If the copy step returns null it has already shown an error, so nothing is categorised
        /// or added.
        /// </summary>
        public virtual void AddPassiveDevices(IEnumerable<string> references, string pddFilePath)
        {
            string projectPddFileName = CopyFileToMelmeliaProjectDirectory(pddFilePath, true);

            if (projectPddFileName == null)
            {
                return;
            }
            CategoriseDevices(references, projectPddFileName);
            AddPddDeviceToMelmeliaProject(references, projectPddFileName);
        }

        public virtual void RemovePassiveDevices(IEnumerable<string> references)
        {
            CategoriseDevices(references, NullCategorisation);
            RemovePassiveDevicesFromMelmeliaProject(references);
        }

        protected abstract bool CategoriseDevice(string reference, string fileName);

        protected abstract void CategoriseDevices(IEnumerable<string> references, string fileName);

        /// <summary>
        /// Returns a name relative to the project directory, or null after showing an error. A
        /// library file is copied to the project path resolved from filePath, and filePath is
        /// returned unchanged. Otherwise only the file name is kept: if that name already exists in
        /// the project directory it is reused without copying, and if not, an absolute path is
        /// copied in with overwrite. For example, an absolute path ending in r1.pdd copies the file
        /// and returns "r1.pdd". A relative path that is found in neither place gives null.
        /// </summary>
        private string CopyFileToMelmeliaProjectDirectory(string filePath, bool couldBeLibraryFile)
        {
            var proj = m_projState.Preamble;
            if (couldBeLibraryFile)
            {
                LibraryFile libraryFile = m_library.Current.GetFile(filePath);
                // A NullLibraryFile is handled the same as a missing file, so control falls
                // through to the plain-file path.
                if (libraryFile != null && !(libraryFile is NullLibraryFile))
                {
                    string destinationPath = proj.Io.GetFullPath(filePath);
                    libraryFile.CopyFile(destinationPath, true, false);
                    return filePath;
                }
            }

            string idealFileName = System.IO.Path.GetFileName(filePath);
            string idealProjectPath = proj.Io.GetFullPath(idealFileName);

            if (System.IO.File.Exists(idealProjectPath))
            {
                return idealFileName;
            }
            else if (PathUtils.IsAbsolute(filePath))
            {
                string fullProjectPath = proj.Io.GetFullPath(idealFileName);
                System.IO.File.Copy(filePath, fullProjectPath, true);
                return idealFileName;
            }

            m_messages.DisplayErrorInPluginMessageBox("Invalid PDD file path.", "Categorise Device Error");
            return null;
        }

        /// <summary>
        /// Wraps the project file as a BSDL file and adds the JTAG device to the first board; a
        /// returned Error is shown and turned into false.
        /// </summary>
        private bool AddJtagDeviceToMelmeliaProject(string reference, string projectFileName)
        {
            var proj = m_projState.Preamble;
            var file = proj.Io.CreateFile(projectFileName, MelmeliaFileType.BSDL);
            Error error = proj.FirstBoard.AddJTAGDevice(new JtagDevice(reference, file, proj.Io));
            if (error != null)
            {
                m_messages.DisplayErrorInPluginMessageBox(error.BareMessage, "Categorise Device Error");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the PDD once and adds it to the project's PDD files, then connects every
        /// reference on the first board to that same parsed file.
        /// </summary>
        private void AddPddDeviceToMelmeliaProject(IEnumerable<string> references, string pddFileName)
        {
            var proj = m_projState.Preamble;
            var pddParser = new PddParser();

            var pddFile = pddParser.Parse(proj.Io.CreateFile(pddFileName, MelmeliaFileType.PDD));
            proj.PDDFiles.Add(pddFile);

            var pddMelmeliaFile = proj.Io.CreateFile(pddFileName, MelmeliaFileType.PDD);
            foreach (string reference in references)
            {
                var pddConnection = new ConnectPDD(new DeviceRef(proj.FirstBoard.Name, reference), pddFile, pddMelmeliaFile);
                proj.AddConnection(pddConnection);
            }
        }

        /// <summary>
        /// Connections are identified by the first board's name together with the reference,
        /// matching how AddPddDeviceToMelmeliaProject creates them.
        /// </summary>
        private void RemovePassiveDevicesFromMelmeliaProject(IEnumerable<string> references)
        {
            foreach (string reference in references)
            {
                m_projState.Preamble.RemoveConnection(new DeviceRef(m_projState.Preamble.FirstBoard.Name, reference));
            }
        }
    }
}
