/*
 * Keeps the device and net filter collections together and converts them to and from
 * SerializableFilters. Instances come from serialized data, from CreateDefault with every category
 * reset, or from Clone. GetSerializable writes net categories, then splits the device side into
 * device categories and built-in filters.
 */
using System;
using MELMELIA.AppsCommon.Categories;

namespace MELMELIA.AppsCommon
{
    public class FiltersCollection
    {
        public DeviceFiltersCollection Devices { get; set; }

        public NetFiltersCollection Nets { get; set; }

        /// <summary>
        /// Leaves both collections null; CreateDefault and Clone fill them through object
        /// initializers, and the public constructor chains here.
        /// </summary>
        private FiltersCollection()
        {
        }

        public FiltersCollection(SerializableFilters serializedData)
            : this()
        {
            if (serializedData == null)
            {
                throw new ArgumentNullException(nameof(serializedData));
            }

            // Both collections are read from the same serialized object.
            Devices = new DeviceFiltersCollection(serializedData);
            Nets = new NetFiltersCollection(serializedData);
        }

        public static FiltersCollection CreateDefault()
        {
            var defCategories = new FiltersCollection
            {
                Devices = new DeviceFiltersCollection(),
                Nets = new NetFiltersCollection()
            };

            // Categories are reset only after both collections exist, giving the default set.
            defCategories.Devices.ResetAllCategories();
            defCategories.Nets.ResetAllCategories();

            return defCategories;
        }

        public FiltersCollection Clone()
        {
            // Each collection is copied through its own Clone.
            var newCategories = new FiltersCollection
            {
                Nets = Nets.Clone() as NetFiltersCollection,
                Devices = Devices.Clone() as DeviceFiltersCollection
            };

            return newCategories;
        }


        public SerializableFilters GetSerializable()
        {
            // The built-in filters come from the device collection only.
            var serializableCategories = new SerializableFilters
            {
                NetCategories = Nets.GetSerializable(),
                DeviceCategories = Devices.GetSerializableDeviceCategories(),
                BuiltInFilters = Devices.GetSerializableBuiltInCategories()
            };

            return serializableCategories;
        }

        public bool DeepEquals(FiltersCollection other)
        {
            // Nets are compared first; if they differ, the device comparison is skipped.
            return Nets.DeepEquals(other.Nets) && Devices.DeepEquals(other.Devices);
        }
    }
}
