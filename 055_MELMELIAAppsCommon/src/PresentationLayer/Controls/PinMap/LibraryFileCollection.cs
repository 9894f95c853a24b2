/*
 * Maps each device to a collection of library files keyed by their MelmeliaFile, creating the
 * collection on the device's first add. SetLibraryFilesForDevice replaces a device's whole
 * collection, while AddLibraryFileForDevice appends to it. Lookups for an unknown device yield an
 * empty sequence or false rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{

    /// <summary>
    /// Class used to store LibraryFiles. Each device has a list of associated library files.
    /// </summary>
    class LibraryFileCollection
    {
        /// <summary>
        /// Each device maps to its library files, keyed by MelmeliaFile. DeviceInfo equality decides
        /// which devices share an entry.
        /// </summary>
        private Dictionary<DeviceInfo, KeyedCollection<MelmeliaFile, LibraryFile>> m_matchingLibraryFiles
            = new Dictionary<DeviceInfo, KeyedCollection<MelmeliaFile, LibraryFile>>();


        public void SetLibraryFilesForDevice(DeviceInfo device, IEnumerable<LibraryFile> libraryFilesForDevice)
        {
            // Replacing the entry first discards earlier files, so the loop below fills a fresh
            // collection.
            m_matchingLibraryFiles[device] =
                new KeyedCollection<MelmeliaFile, LibraryFile>(libraryFile => libraryFile.MelmeliaFile);

            foreach (LibraryFile file in libraryFilesForDevice)
            {
                AddLibraryFileForDevice(device, file);
            }
        }

        public void AddLibraryFileForDevice(DeviceInfo device, LibraryFile libraryFileToAdd)
        {
            if (!m_matchingLibraryFiles.ContainsKey(device))
            {
                m_matchingLibraryFiles
                    .Add(device,
                         new KeyedCollection<MelmeliaFile, LibraryFile>(libraryFile => libraryFile.MelmeliaFile));
            }

            m_matchingLibraryFiles[device].Add(libraryFileToAdd);
        }

        public IEnumerable<LibraryFile> GetLibraryFilesForDevice(DeviceInfo device)
        {
            if (m_matchingLibraryFiles.ContainsKey(device))
            {
                // Returns the stored collection itself, so files added later for this device
                // appear through the returned sequence.
                return (m_matchingLibraryFiles[device]);
            }

            return Enumerable.Empty<LibraryFile>();
        }

        public bool ContainsLibraryFile(DeviceInfo device, LibraryFile libraryFileToFind)
        {
            // A null file gives false before any dictionary lookup.
            return libraryFileToFind != null &&
                   m_matchingLibraryFiles.ContainsKey(device) &&
                   m_matchingLibraryFiles[device].Contains(libraryFileToFind);
        }
    }
}
