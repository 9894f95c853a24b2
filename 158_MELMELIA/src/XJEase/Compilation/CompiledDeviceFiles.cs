/*
 * Keeps the compiled state of each device file in a dictionary keyed through DeviceFileComparer,
 * so lookups use that comparer's idea of equality; enumerating yields the stored states.
 */
using System.Collections.Generic;
using MELMELIA.ProjectClasses;
using MELMELIA.XJEase.Engine;

namespace MELMELIA.XJEase.Compilation
{
    internal class CompiledDeviceFiles : IEnumerable<DeviceFileState>
    {
        public DeviceFileState this [DeviceFile df]
        {
            get
            {
                // Gives null when no state is stored for the file instead of throwing.
                m_deviceFiles.TryGetValue(df, out DeviceFileState contents);
                return contents;
            }
        }

        public void Add(DeviceFileState deviceState)
        {
            DeviceFile deviceFile = deviceState.DeviceFile;
            string filePath = deviceFile.FileName.ProjectFileName;
            // Dictionary.Add throws if an equal DeviceFile is already present, so remove it first
            // to replace its state.
            m_deviceFiles.Add(deviceFile, deviceState);
        }

        public void Remove(DeviceFile df)
        {
            m_deviceFiles.Remove(df);
        }

        public IEnumerator<DeviceFileState> GetEnumerator() => m_deviceFiles.Values.GetEnumerator();

        #region IEnumerable

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion


        private readonly Dictionary<DeviceFile, DeviceFileState> m_deviceFiles =
            new Dictionary<DeviceFile, DeviceFileState>(DeviceFileComparer.Instance);
    }
}
