/*
 * Creates a passive device (.pdd) file for the current project and registers it with the developer
 * project. The connections come either from a caller-supplied list or from a base file. The base
 * file is looked up first among the first board's PDD connections and otherwise parsed from disk.
 * All file access goes through the project state's preamble Io, which is taken from the
 * project-scoped state given to the constructor. The remaining interface members throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using MELMELIA.AppsCommon;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces.ControllerDelegates;
using MELMELIA.DeveloperCommon.BusinessLayer;
using ProjectClasses = MELMELIA.ProjectClasses;
using MELMELIA.Common.Container;

namespace MELMELIA.Melnotro.BusinessLayer.Controllers
{
    /// <summary>
    /// This attribute is what lets the assembly scan in MelnotroModule register this controller.
    /// </summary>
    [Lifetime(Lifetime.PerService, LifetimeScope.Project)]
    internal class MelnotroPassiveDeviceFileController : IPassiveDeviceFileController
    {
        /// <summary>
        /// Project-scoped state that supplies the preamble Io, the first board's PDD connections
        /// and the developer project that new files are added to.
        /// </summary>
        private IProjectState m_projState;

        //Constructor
        public MelnotroPassiveDeviceFileController(IProjectState projectState)
        {
            m_projState = projectState;
        }

        /// <summary>
        /// Function to create a PDD file from within the programme
        /// </summary>
        /// <param name="file">An MelmeliaFile class</param>
        /// <param name="devDesc">Description of the file</param>
        /// <param name="baseOnFile">The file to base off if applicable</param>
        /// <param name="connections">The connections between pins as a dataset</param>
        public void CreateFile(MelmeliaFile file, string devDesc, string baseOnFile, IEnumerable<PddConnItem> connections)
        {
            // Only passive device files are accepted, so any other file type fails before anything
            // is built or written.
            if (file.Type != MelmeliaFileType.PassiveDeviceFile)
                throw new ArgumentException("Invalid file type");

            var fileName = file.FileName;

            // Appends the extension only when it is missing, ignoring case. For example, "board"
            // becomes "board.pdd", while "Board.PDD" is left unchanged.
            if (!fileName.EndsWith(".pdd", StringComparison.OrdinalIgnoreCase))
                fileName = fileName + ".pdd";

            var pdf = new ProjectClasses.PDDFile(m_projState.Preamble.Io, fileName)
            {
                Description = devDesc
            };

            // A null or empty base file means the caller's connection list is used. Any other
            // value ignores the connection list completely and copies the base file's connections
            // instead.
            if ((String.IsNullOrEmpty(baseOnFile)))
            {
                foreach (var connItem in connections)
                {
                    // Each of the five known types maps to its own pin-pair connection class built
                    // from Pin1 and Pin2; any other type is skipped without an error.
                    switch (connItem.ConnType)
                    {
                        case ProjectClasses.PDDConnType.CONNECT:
                            var cnct = new ProjectClasses.PDDConnectPins(new ProjectClasses.PinRef(connItem.Pin1), new ProjectClasses.PinRef(connItem.Pin2));
                            pdf.AddConnection(cnct);
                            break;

                        case ProjectClasses.PDDConnType.PULL:
                            var pl = new ProjectClasses.PDDPullPins(new ProjectClasses.PinRef(connItem.Pin1), new ProjectClasses.PinRef(connItem.Pin2));
                            pdf.AddConnection(pl);
                            break;

                        case ProjectClasses.PDDConnType.COUPLE:
                            var cp = new ProjectClasses.PDDCouplePins(new ProjectClasses.PinRef(connItem.Pin1), new ProjectClasses.PinRef(connItem.Pin2));
                            pdf.AddConnection(cp);
                            break;

                        case ProjectClasses.PDDConnType.DIFFTERM:
                            var dt = new ProjectClasses.PddDiffTermPins(new ProjectClasses.PinRef(connItem.Pin1), new ProjectClasses.PinRef(connItem.Pin2));
                            pdf.AddConnection(dt);
                            break;

                        case ProjectClasses.PDDConnType.BIASTERM:
                            var bt = new ProjectClasses.PddBiasTermPins(new ProjectClasses.PinRef(connItem.Pin1), new ProjectClasses.PinRef(connItem.Pin2));
                            pdf.AddConnection(bt);
                            break;
                    }
                }
            }

            else
                CreatePDDDeviceFromBase(baseOnFile, pdf);

            // The file is fully built before this check. If it already exists on disk, nothing is
            // written or registered and an IOException is thrown.
            var pdfPath = pdf.Io.GetFullPath(pdf.Filename);
            if (!File.Exists(pdfPath))
            {
                pdf.Write(pdf.Io.BaseDir);

                // Registration happens only after a successful write, so the project never lists a
                // file that was not written.
                m_projState.DeveloperProject.AddPddFile(pdf.Filename);
            }
            else
            {
                throw new IOException("Unable to create file - file already exists");
            }
        }

        // Bring in the details of the base file

        /// <summary>
        /// Update the file with the base data
        /// </summary>
        /// <param name="baseFile">The file to base it off</param>
        /// <param name="df">The new device file</param>
        private void CreatePDDDeviceFromBase(string baseFile, ProjectClasses.PDDFile df)
        {
            // Used only to record whether the base file was found among the board's connections,
            // which decides whether to fall back to parsing.
            MELMELIA.ProjectClasses.ConnectPDD connectPDD = null;
            foreach (var connection in m_projState.Preamble.FirstBoard.PDDConnections)
            {
                // Case-sensitive comparison against the base file name exactly as passed. The
                // first match wins because of the break below.
                if (String.Compare(connection.PDDFile.Filename, baseFile) == 0)
                {
                    connectPDD = connection;
                    foreach (var con in connection.PDDFile.Connections)
                    {
                        // Clones each connection so the new file gets its own copies rather than
                        // the base file's objects.
                        df.AddConnection(con.Clone() as MELMELIA.ProjectClasses.IPddConnection);
                    }
                    break;
                }
            }
            // Fallback when no board connection uses the base file: parse it through the project
            // Io and add the result to the preamble's PDD files before copying its connections.
            if (connectPDD == null)
            {
                var parser = new MELMELIA.ProjectClasses.Parser.PddParser(m_projState.Preamble.Io, baseFile);
                var extPDD = parser.Parse();
                m_projState.Preamble.PDDFiles.Add(extPDD);

                foreach (var con in extPDD.Connections)
                {
                    df.AddConnection(con.Clone() as MELMELIA.ProjectClasses.IPddConnection);
                }
            }
        }

        #region Unused Code for Interface

        // Notes: These have been put in due to the Interface 

        public bool AddFileToProjectFile(MelmeliaFile file, ScreenId? screen)
        {
            throw new NotSupportedException();
        }

        public void EditSaveFile(ProjectClasses.PDDFile pdd)
        {
            throw new NotSupportedException();
        }

        public event ControllerDelegates.FileAddedEventHandler<MelmeliaFile> FileAdded
        {
            // Subscribing throws, while unsubscribing does nothing, so removing a handler never
            // fails.
            add { throw new NotSupportedException(); }
            remove { }
        }
        
        public event Action<MelmeliaFile> FileRemoved
        {
            add { throw new NotSupportedException(); }
            remove { }
        }

        public bool RemoveFileFromProjectFile(MelmeliaFile file, bool promptUser, ScreenId? screen)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<Error> ReplacePDDFile(ProjectClasses.PDDFile newFile)
        {
            throw new NotSupportedException();
        }

        public bool SaveData(PDDFileDescriptor descriptor, string currentProjectPath)
        {
            throw new NotSupportedException();
        }

        public void UpdatePDDFile(string path)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
