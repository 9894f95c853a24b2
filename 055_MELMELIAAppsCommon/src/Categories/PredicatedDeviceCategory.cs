/*
 * Device category whose membership is decided by its predicate alone. It skips the null check,
 * regex and BOM tests of DeviceCategory, so the predicate also receives null elements.
 */
using System;
using MELMELIA.Common;
using MELMELIA.Controls.Selectors;

namespace MELMELIA.AppsCommon.Categories
{
    public class PredicatedDeviceCategory : DeviceCategory
    {
        private readonly Predicate<DeviceDescriptor> m_predicate;

        public PredicatedDeviceCategory(SerializableCategory cat) : base (cat)
        {
        }

        public PredicatedDeviceCategory(string name, Predicate<DeviceDescriptor> predicate) : base (name)
        {
            m_predicate = predicate;
        }

        public override bool ElementInCategory(IDeviceSelectorQueryService deviceQuery, DeviceDescriptor element)
        {
            return m_predicate(element);
        }
    }
}
