/*
 * Creates new PDD device files on disk for the project held in IProjectState. CreateFile checks
 * the file type and forces a .pdd extension. It then fills a PDDFile either from the supplied
 * connection items or by copying the connections of an existing base PDD file. It writes the file
 * only when nothing exists at the target path, and then adds it to the developer project's unused
 * files. CreateFile is the only working member: every other method throws NotSupportedException,
 * and each event throws on subscribe and ignores unsubscribe.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MELMELIA.AppsCommon;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.DeveloperCommon.BusinessLayer;
using MELMELIA.DeveloperCommon.BusinessLayer.Controllers.Interfaces;
using MELMELIA.DI;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.ProjectClasses;
using MELMELIA.ProjectClasses.Parser;

namespace MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers {
    [Lifetime(Lifetime.MatchingScope, LifetimeScope.Project)]
    internal class DesignerPluginDeviceFileController : IPassiveDeviceFileController {
        /// <summary>
        /// Gives access to the preamble's IO context, its first board and PDD file list, and the
        /// developer project's unused-file list.
        /// </summary>
        private readonly IProjectState m_projState;

        public DesignerPluginDeviceFileController(IProjectState projectState) {
            m_projState = projectState;
        }

        /// <summary>
        /// Example: FileName "Resistor" becomes "Resistor.pdd", while "R1.PDD" is kept as is
        /// because the extension test ignores case. A file whose Type is not PDD is rejected before
        /// anything is created.
        /// </summary>
        public void CreateFile(MelmeliaFile file, string devDesc, string baseOnFile, IEnumerable<PddConnItem> connections) {
            if (file.Type != MelmeliaFileType.PDD) throw new ArgumentException("Invalid file type");

            string filename = file.FileName;
            if (!filename.EndsWith(".pdd", StringComparison.OrdinalIgnoreCase)) {
                filename += ".pdd";
            }

            // The PDDFile is built over a file handle from the project's IO context; nothing
            // reaches disk until Write below.
            PDDFile pdd = new PDDFile(m_projState.Preamble.Io.CreateFile(filename, MelmeliaFileType.PDD)) { Description = devDesc };

            // A null or empty baseOnFile selects the connection list; any other value ignores
            // connections entirely and copies the base file instead.
            if (String.IsNullOrEmpty(baseOnFile)) {
                // Each item maps to a connection class by its ConnType, using Pin1 and Pin2 as the
                // pin pair; a ConnType outside these five adds nothing.
                foreach (PddConnItem conn in connections) {
                    if (conn.ConnType == PDDConnType.Short) {
                        PDDConnectPins item = new PDDConnectPins(new PinRef(conn.Pin1), new PinRef(conn.Pin2));
                        pdd.AddConnection(item);
                    } else if (conn.ConnType == PDDConnType.Pull) {
                        PDDPullPins item = new PDDPullPins(new PinRef(conn.Pin1), new PinRef(conn.Pin2));
                        pdd.AddConnection(item);
                    } else if (conn.ConnType == PDDConnType.Coupled) {
                        PDDCouplePins item = new PDDCouplePins(new PinRef(conn.Pin1), new PinRef(conn.Pin2));
                        pdd.AddConnection(item);
                    } else if (conn.ConnType == PDDConnType.DifferentialTermination) {
                        PddDiffTermPins item = new PddDiffTermPins(new PinRef(conn.Pin1), new PinRef(conn.Pin2));
                        pdd.AddConnection(item);
                    } else if (conn.ConnType == PDDConnType.BiasTermination) {
                        PddBiasTermPins item = new PddBiasTermPins(new PinRef(conn.Pin1), new PinRef(conn.Pin2));
                        pdd.AddConnection(item);
                    }
                }
            } else {
                CreatePDDDeviceFromBase(baseOnFile, pdd);
            }

            // The existence check runs only after the connections are gathered, so a base file
            // parsed by CreatePDDDeviceFromBase stays in the preamble's PDD list even when the
            // IOException below is thrown.
            string file1 = pdd.Filename.GetAbsolutePath();
            if (!File.Exists(file1)) {
                // Written relative to the base directory of the file's own IO context.
                pdd.Write(pdd.Filename.IoContext.BaseDir);
                // Registered only after a successful write, so an existing-file failure leaves the
                // unused-file list unchanged.
                m_projState.DeveloperProject.AddPddFileToUnusedFiles(pdd.Filename);
            } else {
                throw new IOException("Unable to create file - file already exists");
            }
        }

        /// <summary>
        /// Looks first among the PDD connections of the first board for a file whose name matches
        /// baseFile. It copies the Clone() of each of that file's connections and stops at the
        /// first match. If no board connection matches, it parses baseFile through the IO context,
        /// adds the parsed file to the preamble's PDD list, and copies its connections the same
        /// way.
        /// </summary>
        private void CreatePDDDeviceFromBase(string baseFile, PDDFile df) {
            ConnectPDD baseConnect = null;
            foreach (ConnectPDD cpdd in m_projState.Preamble.FirstBoard.PDDConnections) {
                // String.Compare here is case-sensitive, unlike the extension test in CreateFile,
                // so "Cap.pdd" and "cap.pdd" do not match.
                if (String.Compare(cpdd.PDDFile.Filename, baseFile) == 0) {
                    baseConnect = cpdd;
                    foreach (IPddConnection conn in cpdd.PDDFile.Connections) {
                        df.AddConnection(conn.Clone() as IPddConnection);
                    }

                    break;
                }
            }

            if (baseConnect == null) {
                PddParser parser = new PddParser();
                PDDFile pdd = parser.Parse(m_projState.Preamble.Io.CreateFile(baseFile, MelmeliaFileType.PDD));
                m_projState.Preamble.PDDFiles.Add(pdd);
                foreach (IPddConnection conn in pdd.Connections) {
                    df.AddConnection(conn.Clone() as IPddConnection);
                }
            }
        }

        #region Obsolete methods

        /// <summary>
        /// Like every member from here to the end, this throws NotSupportedException; only
        /// CreateFile can be used through this controller.
        /// </summary>
        public bool AddFileToProjectFile(MelmeliaFile file, ScreenId? screen) {
            throw new NotSupportedException();
        }

        public void EditSaveFile(PDDFile pdd) {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Subscribing throws, but removal is a no-op, so unsubscribing never fails.
        /// </summary>
        public event ControllerDelegates.FileAddedEventHandler<MelmeliaFile> FileAdded {
            add { throw new NotSupportedException(); }
            remove { }
        }

        public event EventHandler<MelmeliaFile> FileRemoved {
            add { throw new NotSupportedException(); }
            remove { }
        }

        public event EventHandler<string> FileUpdated {
            add { throw new NotSupportedException(); }
            remove { }
        }

        public event EventHandler<string> FileSaved {
            add { throw new NotSupportedException(); }
            remove { }
        }

        public event EventHandler<PDDFileDescriptor> RefreshConnections {
            add { throw new NotSupportedException(); }
            remove { }
        }

        public bool RemoveFileFromProjectFile(MelmeliaFile file, bool promptUser, ScreenId? screen) {
            throw new NotSupportedException();
        }

        public IEnumerable<Error> ReplacePDDFile(PDDFile newFile) {
            throw new NotSupportedException();
        }

        public bool SaveData(PDDFileDescriptor descriptor, string currentProjectPath) {
            throw new NotSupportedException();
        }

        public void UpdatePDDFile(string path) {
            throw new NotSupportedException();
        }

        public CaselessStringKeyCollection<PDDFileDescriptor> GetPassiveDeviceFileList() {
            throw new NotSupportedException();
        }

        public void ChangePDDDescription(string newDesc) {
            throw new NotSupportedException();
        }

        public void PDDFileAddConnection(PDDFileDescriptor pfdesc, PddConnItem conn) {
            throw new NotSupportedException();
        }

        public void PDDFileRemoveConnection(PDDFileDescriptor pfdesc, PddConnItem conn) {
            throw new NotSupportedException();
        }

        #endregion Obsolete methods
    }
}
