/*
 * Holds the devices of one scan chain and matches each one to candidate BSDL library files through
 * an ILibraryController. LoadDevices builds DeviceInfo objects from scanned IDCODEs or from a bare
 * device count. UpdateBsdlFileInfo then looks up the matching files for each device and keeps them
 * in the nested LibraryFileCollection. It attaches a file automatically when exactly one matches.
 * UpdateDeviceIRLengthInfo supplies IR length candidates per device instead. Components and
 * Resolved read the result, and Components and IdCodesHaveChanged sort m_devices in place, so list
 * order equals position order after them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.NetClasses;
using MELMELIA.ProjectClasses;
using ProximityStudioClasses;
using MELMELIA.BsdlLibrary;
using MELMELIA.Errors;
using MELMELIA.IO;
using MELMELIA.Collections;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    public class DeviceInfoCollection
    {
        /// <summary>
        /// Replaced by a new list whenever LoadDevices rebuilds, which leaves behind the old
        /// devices' chosen files and lengths.
        /// </summary>
        private List<DeviceInfo> m_devices = new List<DeviceInfo>();
        private readonly ILibraryController m_libraryController;

        public virtual List<NCComponent> Components
        {
            get
            {
                List<NCComponent> comps = new List<NCComponent>();
                // Sorts the stored list itself, not a copy, so the components come out in chain
                // position order.
                m_devices.Sort();
                foreach (DeviceInfo di in m_devices)
                {
                    comps.Add(di.Comp);
                }
                return comps;
            }
        }

        public bool Resolved
        {
            get
            {
                // An empty chain counts as unresolved.
                if(m_devices.Count == 0)
                {
                    return false;
                }
                foreach (DeviceInfo di in m_devices)
                {
                    // A device counts as resolved if it has a BSDL path or a nonzero IR length;
                    // since ChosenIRLength reads 0 in BSDL mode, a BSDL-mode device needs a path.
                    if(string.IsNullOrEmpty(di.BsdlFile) && di.ChosenIRLength == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public virtual IEnumerable<DeviceInfo> Devices => m_devices;

        /// <summary>
        /// Dictionary of devices to lists containing the matching .BSDL files. None of the device : bsdl relations are guaranteed. The lists
        /// are just what files match that specific idCode.
        /// </summary>
        private LibraryFileCollection m_matchingLibraryFiles = new LibraryFileCollection();

        public DeviceInfoCollection(ILibraryController libraryController)
        {
            m_libraryController = libraryController;
        }

        public void LoadDevices(List<uint> idCodes)
        {
            // Existing devices, with their chosen files and lengths, are kept only when the same
            // IDCODEs come back in the same order.
            if (m_devices.Count == 0 || IdCodesHaveChanged(idCodes))
            {
                m_devices = new List<DeviceInfo>();
                int position = 1;
                foreach (uint id in idCodes)
                {
                    // Positions start at 1; each uint code is cast to int, so codes above
                    // int.MaxValue are stored as negative numbers, and IdCodesHaveChanged compares
                    // them with the same cast.
                    m_devices.Add(new DeviceInfo(position, (int)id));
                    ++position;
                }
                UpdateBsdlFileInfo();
            }
        }

        public void LoadDevices(int numDevices)
        {
            // When the count is unchanged, the devices and their settings are kept but every
            // IDCODE is marked unknown with -1; UpdateBsdlFileInfo is not rerun on this path.
            if (m_devices.Count == numDevices)
            {
                for (int i = 0; i < m_devices.Count; i++)
                {
                    m_devices[i].IdCode = -1;
                    
                }
                return;
            }

            m_devices = new List<DeviceInfo>();
            int position = 1;
            for (int i = 0; i < numDevices; i++)
            {
                // New devices get IDCODE -1 and still go through the BSDL lookup below.
                m_devices.Add(new DeviceInfo(position, -1));
                ++position;
            }

            UpdateBsdlFileInfo();
        }

        public void UpdateBsdlFileInfo()
        {
            foreach (DeviceInfo di in m_devices)
            {
                // Devices set up with a bare IR length keep their bypass component and are not
                // matched against the library.
                if (!di.UseBSDLFile)
                {
                    continue;
                }

                PopulateDictionary(di);

                // Gives a freshly created device a named, empty component, or a bypass one if a
                // length was stored, so that Components has one for it.
                if (di.Comp == null)
                {
                    di.SetLibraryFile(null, false);
                }

                var dict = m_matchingLibraryFiles.GetLibraryFilesForDevice(di);

                // A file is attached only when nothing is attached yet, the lookup found exactly
                // one file and the IDCODE is not 0. With two or more matches, a caller chooses
                // from GetLibraryFilesForDevice, and the parse errors returned here are not kept.
                if (di.LibraryFile == null &&
                    dict.Count() == 1 &&
                    di.IdCode != 0)
                {
                    di.SetLibraryFile(dict.First(), true);
                }
            }
        }

        public void UpdateDeviceIRLengthInfo(IList<uint>[] irLengths)
        {
            // A mismatched array is ignored as a whole; otherwise entry i belongs to the device at
            // list index i, which is position order once the list has been sorted.
            if (irLengths.Length != m_devices.Count)
            {
                return;
            }

            for (int i = 0; i < m_devices.Count; i++)
            {
                m_devices[i].PossibleIRLengths.Clear();
                if (i < irLengths.Length)
                {
                    foreach (uint irLen in irLengths[i])
                    {
                        m_devices[i].PossibleIRLengths.Add(irLen);
                    }
                }

                // Each device then picks its single candidate or falls back to 0.
                m_devices[i].ResetIRLength();
            }
        }

        public void ClearIRLengths()
        {
            foreach (DeviceInfo di in m_devices)
            {
                di.ClearIRLength();
            }
        }

        /// <summary>
        /// Populates the device dictionary. This should be used when scanning the IDCODEs on a board.
        /// </summary>
        private void PopulateDictionary(DeviceInfo dev)
        {
            List<LibraryFile> libFiles;
            try
            {
                // Duplicate hits for the same MelmeliaFile are collapsed, and a
                // BsdlLibraryException from the lookup is treated as no matches.
                libFiles = m_libraryController.MatchIdCode((uint)dev.IdCode).DistinctBy(x => x.MelmeliaFile).ToList();
            }
            catch (BsdlLibraryException)
            {
                libFiles = new List<LibraryFile>();
            }

            // If there's an attached library file and it has's been filtered using the DistinctBy above
            // then re-add it in.  The user may have manually chosen a particular library file and we
            // should respect that. 
            if (dev.LibraryFile != null && !libFiles.Any(lf => lf.MelmeliaFile.Equals(dev.LibraryFile.MelmeliaFile)))
            {
                libFiles.Add(dev.LibraryFile);
            }

            // Replaces the device's previous candidate list rather than adding to it.
            m_matchingLibraryFiles.SetLibraryFilesForDevice(dev, libFiles);
        }

        public void GenerateNames()
        {
            foreach (DeviceInfo dev in m_devices)
            {
                if (string.IsNullOrEmpty(dev.Name))
                {
                    // Only unnamed devices get a default name, e.g. JTAG2 for position 2; names
                    // already set are kept.
                    dev.Name = "JTAG" + dev.Position.ToString();
                }
            }
        }

        public IEnumerable<LibraryFile> GetLibraryFilesForDevice(DeviceInfo device)
        {
            // Returns the stored collection itself, or an empty sequence for a device that was
            // never looked up.
            return m_matchingLibraryFiles.GetLibraryFilesForDevice(device);
        }

        public bool ContainsLibraryFile(DeviceInfo dev, LibraryFile deviceLibraryFile)
        {
            return m_matchingLibraryFiles.ContainsLibraryFile(dev, deviceLibraryFile);
        }

        public void AddLibraryFileForDevice(DeviceInfo dev, LibraryFile deviceLibraryFile)
        {
            m_matchingLibraryFiles.AddLibraryFileForDevice(dev, deviceLibraryFile);
        }

        public void SetLibraryFilesForDevice(DeviceInfo dev, IEnumerable<LibraryFile> files)
        {
            m_matchingLibraryFiles.SetLibraryFilesForDevice(dev, files);
        }

        /// <summary>
        /// Returns true if the list of retrieved IDCODEs differs from those stored in the m_devices field.
        /// If so, this means the new device ID's are in a completely different order to the old ones.
        /// </summary>
        /// <param name="idCodes"></param>
        /// <returns></returns>
        private bool IdCodesHaveChanged(List<uint> idCodes)
        {
            // Sorting first lines stored devices up by position with the incoming list, so [A, B]
            // stored and [B, A] scanned counts as a change.
            m_devices.Sort();

            if (m_devices.Count != idCodes.Count)
            {
                return true;
            }
            for (int i = 0; i < m_devices.Count; i++)
            {
                if (m_devices[i].IdCode != (int)idCodes[i])
                {
                    return true;
                }
            }

            return false;
        }

        #region Nested Classes

        /// <summary>
        /// Candidate files per device, keyed by the DeviceInfo object. DeviceInfo does not override
        /// equality, so lookups match by reference and a rebuilt device starts with no entries.
        /// </summary>
        private class LibraryFileCollection
        {
            private Dictionary<DeviceInfo, KeyedCollection<MelmeliaFile, LibraryFile>> m_matchingLibraryFiles = new Dictionary<DeviceInfo, KeyedCollection<MelmeliaFile, LibraryFile>>();

            public void SetLibraryFilesForDevice(DeviceInfo device, IEnumerable<LibraryFile> libraryFilesForDevice)
            {
                // Replaces any earlier list; files are keyed by MelmeliaFile, so two entries for
                // the same file are kept only once.
                m_matchingLibraryFiles[device] = new KeyedCollection<MelmeliaFile, LibraryFile>(lf => lf.MelmeliaFile);
                // Distinct drops repeated references before adding, and AddLibraryFileForDevice
                // also skips files already contained.
                foreach (var file in libraryFilesForDevice.Distinct())
                {
                    AddLibraryFileForDevice(device, file);
                }
            }

            public void AddLibraryFileForDevice(DeviceInfo device, LibraryFile libraryFileToAdd)
            {
                // Creates the device's collection on first use, so callers need not call
                // SetLibraryFilesForDevice first.
                if (!m_matchingLibraryFiles.ContainsKey(device))
                {
                    m_matchingLibraryFiles.Add(device, new KeyedCollection<MelmeliaFile, LibraryFile>(lf => lf.MelmeliaFile));
                }
                if (!ContainsLibraryFile(device, libraryFileToAdd))
                {
                    m_matchingLibraryFiles[device].Add(libraryFileToAdd);
                }
            }

            public IEnumerable<LibraryFile> GetLibraryFilesForDevice(DeviceInfo device)
            {
                if (m_matchingLibraryFiles.ContainsKey(device))
                {
                    return m_matchingLibraryFiles[device];
                }
                return Enumerable.Empty<LibraryFile>();
            }

            public bool ContainsLibraryFile(DeviceInfo device, LibraryFile libraryFileToFind)
            {
                // A null file is never reported as present.
                if (libraryFileToFind == null)
                {
                    return false;
                }
                return m_matchingLibraryFiles.ContainsKey(device) && m_matchingLibraryFiles[device].Contains(libraryFileToFind);
            }
        }

        #endregion
    }
}
