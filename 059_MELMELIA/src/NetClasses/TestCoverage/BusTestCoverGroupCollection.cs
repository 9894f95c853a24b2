/*
 * Keeps a device's bus coverage groups by key, with the group whose key equals the device key held
 * apart as DeviceFileCoverGroup. Adding a group whose key is already present merges its providers
 * into the existing group: missing pins are added and cover flags are OR'd. For each test source,
 * AddCopyOfFileTestCoverageWithNewTestSource makes a copy of the device-file group.
 * ApplyAllProvidersToPins rebuilds every stored group as such a copy, keeping each one's source
 * and enabled state, then resets logic validity and applies the providers to pins matching the
 * condition. If the device-file group is missing at that point, its entry is dropped and the other
 * groups are left as they are.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using MELMELIA.Collections;

namespace MELMELIA.NetClasses.TestCoverage
{
    internal class BusTestCoverGroupCollection : IEnumerable<IBusTestCoverGroup>
    {
        private readonly string m_deviceKey;
        internal IBusTestCoverGroup DeviceFileCoverGroup;
        private readonly StringKeyCollection<IBusTestCoverGroup> m_testCoverGroups = new StringKeyCollection<IBusTestCoverGroup>();
        private bool DeviceGroupNotAdded => !m_testCoverGroups.ContainsKey(m_deviceKey);

        public IBusTestCoverGroup this[string key] => m_testCoverGroups[key];

        public ReadOnlyStringKeyCollection<IBusTestCoverGroup> Groups => m_testCoverGroups.AsReadOnly();

        public BusTestCoverGroupCollection(string deviceKey)
        {
            m_deviceKey = deviceKey;
        }

        public void Add(IBusTestCoverGroup coverGroup)
        {
            // Null is ignored. A device-key group becomes DeviceFileCoverGroup the first time;
            // later ones are merged into it.
            if (coverGroup == null)
                return;

            if (coverGroup.Key != m_deviceKey)
            {
                AddCoverGroupToCollection(coverGroup);
                return;
            }

            if (DeviceFileCoverGroup == null)
            {
                DeviceFileCoverGroup = coverGroup;
                if (DeviceGroupNotAdded)
                {
                    m_testCoverGroups.Add(DeviceFileCoverGroup);
                }
            }
            else
            {
                AddProvidersToGroup(DeviceFileCoverGroup, coverGroup);
            }
        }

        public void AddCopyOfFileTestCoverageWithNewTestSource(ITestCoverageSource source, bool enabledState, Func<NCPin, bool> condition)
        {
            // Nothing happens without a device-file group. The enabled state argument overrides
            // the one the copy takes over. A copy whose key is already stored is discarded, and
            // only a newly stored copy is applied to pins.
            var newBusCoverGroup = DeviceFileCoverGroup?.CopyWithNewSource(source);

            if (newBusCoverGroup == null)
                return;
            
            newBusCoverGroup.SetGroupEnabledState(enabledState);

            if (!m_testCoverGroups.ContainsKey(newBusCoverGroup.Key))
            {
                m_testCoverGroups.Add(newBusCoverGroup);
                newBusCoverGroup.ApplyCoverProvidersToPins(condition);
            }
        }

        public void Remove(IBusTestCoverGroup group)
        {
            if (group == null)
            {
                return;
            }

            Remove(group.Key);
        }

        public void Remove(string key)
        {
            if (key == null) return;

            // Removing the device key only clears DeviceFileCoverGroup; its entry stays in the
            // collection until ApplyAllProvidersToPins drops it.
            if (key == m_deviceKey)
                DeviceFileCoverGroup = null;
            else
                m_testCoverGroups.RemoveKey(key);
        }

        public void ApplyAllProvidersToPins(Func<NCPin, bool> condition)
        {
            UpdateTestFunctionCoverageFromDeviceFileCoverage(condition);

            foreach(var coverGroup in m_testCoverGroups)
            {
                coverGroup.ResetLogicValidity(condition);
                coverGroup.ApplyCoverProvidersToPins(condition);
            }
        }

        public void Clear()
        {
            m_testCoverGroups.Clear();
            DeviceFileCoverGroup = null;
        }

        public IEnumerator<IBusTestCoverGroup> GetEnumerator()
        {
            return m_testCoverGroups.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void AddCoverGroupToCollection(IBusTestCoverGroup busGroup)
        {
            if (m_testCoverGroups.ContainsKey(busGroup.Key))
            {
                AddProvidersToGroup(m_testCoverGroups[busGroup.Key], busGroup);
            }
            else
            {
                m_testCoverGroups.Add(busGroup);
            }
        }

        private void AddProvidersToGroup(IBusTestCoverGroup currentGroup, IBusTestCoverGroup newGroup)
        {
            foreach (var newProvider in newGroup.CoverProviders)
            {
                // Matching provider keys are merged: for example, a current provider covering Open
                // with pins P1 and a new one covering Short with P1 and P2 end as Open|Short over
                // P1 and P2. An unmatched provider object is added as is, shared with the new
                // group.
                if (currentGroup.CoverProviders.ContainsKey(newProvider.Key))
                {
                    foreach (var pin in newProvider.PinsCovered)
                    {
                        if (!currentGroup.CoverProviders[newProvider.Key].PinsCovered.Contains(pin))
                        {
                            currentGroup.CoverProviders[newProvider.Key].AddPin(pin);
                        }
                    }

                    currentGroup.CoverProviders[newProvider.Key].Cover |= newGroup.CoverProviders[newProvider.Key].Cover;
                }
                else
                {
                    currentGroup.AddCoverProvider(newProvider);
                }
            }
        }

        private void UpdateTestFunctionCoverageFromDeviceFileCoverage(Func<NCPin, bool> condition)
        {
            if (DeviceFileCoverGroup == null)
            {
                m_testCoverGroups.RemoveKey(m_deviceKey);
                return;
            }

            // The loop removes and adds groups, so it walks a snapshot list. Each group is
            // replaced by a copy of the device-file group carrying the old group's source and
            // enabled state, so any providers merged into that group are not kept.
            var coverGroupsList = m_testCoverGroups.ToList(); // copy for modification

            foreach (var group in coverGroupsList)
            {
                m_testCoverGroups.Remove(group);
                AddCopyOfFileTestCoverageWithNewTestSource(group.Source, group.Enabled, condition);
            }

            // Makes sure the device-file group itself is stored again after the rebuild.
            if (!m_testCoverGroups.ContainsKey(m_deviceKey))
            {
                m_testCoverGroups.Add(DeviceFileCoverGroup);
            }
        }
    }
}
