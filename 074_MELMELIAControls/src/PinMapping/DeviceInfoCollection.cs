using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Controls.Util;
using MELMELIA.NetClasses;

namespace MELMELIA.Controls.PinMapping
{
    /// <summary>
    /// A collection of DeviceInfo classes that allows results to be output in the correct order
    /// </summary>
    public class DeviceInfoCollection
    {
        /// <summary>
        /// Keeps, for each device, its candidate library files with at most one entry per
        /// MelmeliaFile.
        /// </summary>
        private class LibraryFileCollection
        {
            private readonly Dictionary<DeviceInfo, KeyedCollection<MelmeliaFile, LibraryFile>> m_matchingLibraryFiles = new Dictionary<DeviceInfo, KeyedCollection<MelmeliaFile, LibraryFile>>();
            
            internal void SetLibraryFilesForDevice(DeviceInfo device, IEnumerable<LibraryFile> libraryFilesForDevice)
            {
                // The device's previous candidates are replaced, not merged.
                m_matchingLibraryFiles[device] = new KeyedCollection<MelmeliaFile, LibraryFile>(lf => lf.MelmeliaFile);
                foreach (var file in libraryFilesForDevice.Distinct())
                {
                    AddLibraryFileForDevice(device, file);
                }
            }

            internal void AddLibraryFileForDevice(DeviceInfo device, LibraryFile libraryFileToAdd)
            {
                if (!m_matchingLibraryFiles.ContainsKey(device))
                {
                    m_matchingLibraryFiles.Add(device, new KeyedCollection<MelmeliaFile, LibraryFile>(lf => lf.MelmeliaFile));
                }

                // Duplicates and null files are skipped, so adding the same file twice keeps one
                // entry.
                if (!ContainsLibraryFile(device, libraryFileToAdd))
                    m_matchingLibraryFiles[device].Add(libraryFileToAdd);
            }

            internal IEnumerable<LibraryFile> GetLibraryFilesForDevice(DeviceInfo device)
            {
                if (m_matchingLibraryFiles.ContainsKey(device))
                    return m_matchingLibraryFiles[device];
                else
                    return Enumerable.Empty<LibraryFile>();
            }

            internal bool ContainsLibraryFile(DeviceInfo device, LibraryFile libraryFileToFind)
            {
                if (libraryFileToFind == null)
                    return false;

                return m_matchingLibraryFiles.ContainsKey(device) && m_matchingLibraryFiles[device].Contains(libraryFileToFind);
            }
        }

        private ILibraryController m_libraryController;
        private List<DeviceInfo> m_devices = new List<DeviceInfo>();
        private LibraryFileCollection m_matchingLibraryFiles = new LibraryFileCollection();

        public virtual List<NCComponent> Components
        {
            get
            {
                var comps = new List<NCComponent>();
                // Sorting by position first makes the components follow chain order.
                m_devices.Sort();
                foreach (var dev in m_devices)
                {
                    comps.Add(dev.Comp);
                }

                return comps;
            }
        }

        /// <summary>
        /// States whether the chain is fully resolved, e.g. assigned BSDL files and have IR lengths
        /// </summary>
        public bool Resolved
        {
            get
            {
                // An empty chain never counts as resolved.
                if (m_devices.Count == 0)
                {
                    return false;
                }

                foreach (var device in m_devices)
                {
                    // A device is resolved by either a BSDL file path or a non-zero chosen IR
                    // length.
                    if (string.IsNullOrEmpty(device.BsdlFile) && device.ChosenIRLength == 0)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public virtual IEnumerable<DeviceInfo> Devices => m_devices;

        public DeviceInfoCollection(ILibraryController libraryController)
        {
            m_libraryController = libraryController;
        }

        public void LoadDevices(List<uint> idCodes)
        {
            // Devices are rebuilt only when the list is empty or the codes differ, so matching
            // codes keep earlier choices.
            if (m_devices.Count == 0 || IdCodesHaveChanged(idCodes))
            {
                m_devices = new List<DeviceInfo>();
                // Positions start at 1 and follow the order of the ID codes.
                var pos = 1;
                foreach (var idCode in idCodes)
                {
                    // The uint code is cast to int, so codes above int.MaxValue become negative,
                    // and IdCodesHaveChanged compares them the same way.
                    m_devices.Add(new DeviceInfo(pos, (int)idCode));
                    pos++;
                }

                UpdateBsdlFileInfo();
            }
        }

        /// <summary>
        /// This version is intended for chains where reading IDCODE is not supported
        /// </summary>
        /// <param name="numDevices">The number of devices on the chain</param>
        public void LoadDevices(int numDevices)
        {
            // With the same count the devices and their choices are kept; only their codes are set
            // to -1.
            if (m_devices.Count == numDevices)
            {
                // Most of the old work isn't useful; but set all IDCodes to an invalid
                // marker value to signify that the device is not in the BSDL library
                for (int i = 0; i < m_devices.Count; i++)
                    m_devices[i].IdCode = -1;

                return;
            }

            m_devices = new List<DeviceInfo>();
            var pos = 1;

            // create dummy elements for all devices, since we can't check their IDCODE
            for (var i = 0; i < numDevices; i++)
            {
                m_devices.Add(new DeviceInfo(pos, -1 /* -1 signifies idcode not present */ ));
                pos++;
            }

            UpdateBsdlFileInfo();
        }

        public void UpdateBsdlFileInfo()
        {
            foreach (var dev in m_devices)
            {
                if (dev.UseBSDLFile)
                {
                    PopulateDictionary(dev);

                    // A device without a component gets one built, with bypass if a length is
                    // chosen.
                    if (dev.Comp == null)
                    {
                        dev.SetLibraryFile(null, false);
                    }

                    var deviceBsdlFiles = m_matchingLibraryFiles.GetLibraryFilesForDevice(dev);

                    // A file is picked automatically only when exactly one matches, none is chosen
                    // yet and the code is not 0.
                    if (dev.LibraryFile == null && deviceBsdlFiles.Count() == 1 && dev.IdCode != 0)
                    {
                        // Only one option, so set it as the option
                        dev.SetLibraryFile(deviceBsdlFiles.First(), true);
                    }
                }
            }
        }

        public void UpdateDeviceIRLengthInfo(IList<uint>[] irLengths)
        {
            // A length array that does not match the device count is ignored and leaves current
            // lengths as they are.
            if (irLengths.Length != m_devices.Count)
                return;

            for (var i = 0; i < m_devices.Count; i++)
            {
                m_devices[i].PossibleIRLengths.Clear();

                if (i < irLengths.Length)
                {
                    foreach (var irLen in irLengths[i])
                    {
                        m_devices[i].PossibleIRLengths.Add(irLen);
                    }
                }

                // Each device re-picks its length, taking it automatically when only one is
                // possible.
                m_devices[i].ResetIRLength();
            }
        }

        public void ClearIRLengths()
        {
            foreach (var device in m_devices)
            {
                device.ClearIRLength();
            }
        }

        public void GenerateNames()
        {
            foreach (var dev in m_devices)
            {
                if (string.IsNullOrEmpty(dev.Name))
                {
                    // Only unnamed devices get a default name, e.g. position 2 gives "JTAG2".
                    dev.Name = "JTAG" + dev.Position;
                }
            }
        }

        public IEnumerable<LibraryFile> GetLibraryFilesForDevice(DeviceInfo device)
        {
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
        /// States whether the supplied ID codes are the same as those in the collection or not
        /// </summary>
        /// <param name="idCodes">List of ID codes</param>
        /// <returns>Whether the IDs are the same or not</returns>
        private bool IdCodesHaveChanged(List<uint> idCodes)
        {
            // Sorting by position lines devices up with the ID codes, which are in chain order.
            m_devices.Sort();
            if (m_devices.Count != idCodes.Count)
                return true;

            for (var i = 0; i < m_devices.Count; i++)
            {
                if (m_devices[i].IdCode != (int)idCodes[i])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Populates the list of bsdl files for the specified device
        /// </summary>
        /// <param name="dev">The device to find possible bsdl files for</param>
        private void PopulateDictionary(DeviceInfo dev)
        {
            List<LibraryFile> files;
            try
            {
                // A code of -1 becomes 0xFFFFFFFF as a uint here; a library that is not open
                // throws and leaves no candidates.
                files = m_libraryController.MatchIdCode((uint)dev.IdCode).DistinctBy(x=> x.MelmeliaFile).ToList();
            }
            catch (BsdlLibrary.BsdlLibraryException)
            {
                // No bsdl file found for this device
                files = new List<LibraryFile>();
            }

            // The current choice is kept among the candidates even when the library no longer
            // matches it, so it stays selectable.
            if (dev.LibraryFile != null)
            {
                if (!files.Any(lf => lf.MelmeliaFile.Equals(dev.LibraryFile.MelmeliaFile)))
                    files.Add(dev.LibraryFile);
            }
            
            m_matchingLibraryFiles.SetLibraryFilesForDevice(dev, files);
        }
    }
}
