/*
 * Wraps a device settings descriptor and an optional identifier as a named, linkable item for
 * categorisation. The two-argument constructor derives the display name; the three-argument one
 * takes it as given. AsJtagDevice and AsTestDevice build new instances around the converted
 * descriptors and return null when the conversion yields nothing.
 */
using System;
using System.IO;
using System.Linq;
using MELMELIA.Errors;

namespace MELMELIA.AppsCommon.Categorisation
{
    public class CategorisationData : SimpleTextLinkableItemBase
    {
        public DeviceSettingsDescriptor DeviceSettings { get; }
        public IIdentifier Identifier { get; }
        public DeviceSettingsType DeviceType => DeviceSettings.Type;
        /// <summary>
        /// An item is enabled when it has an identifier, or when its settings are file-name based
        /// even without one.
        /// </summary>
        public override bool Enabled => Identifier != null || DeviceSettings is FileNameSettingsDescriptor;
        public bool IsJtagTest => DeviceSettings.Type == DeviceSettingsType.JTAGTest;

        public CategorisationData(DeviceSettingsDescriptor deviceSettings, IIdentifier identifier)
            : this(GetDisplayString(deviceSettings, identifier), deviceSettings, identifier)
        {
        }

        public CategorisationData(string displayName, DeviceSettingsDescriptor deviceSettings, IIdentifier identifier)
            : base(displayName)
        {
            DeviceSettings = deviceSettings;
            Identifier = identifier;
        }

        public CategorisationData AsJtagDevice()
        {
            var jtag = DeviceSettings.AsJtagDevice();
            // The JTAG view drops the identifier, so its display name comes from the descriptor
            // alone; AsTestDevice keeps the identifier.
            return jtag == null ? null : new CategorisationData(jtag, null);
        }

        public CategorisationData AsTestDevice()
        {
            var test = DeviceSettings.AsTestDevice();
            return test == null ? null : new CategorisationData(test, Identifier);
        }

        private static string GetDisplayString(DeviceSettingsDescriptor settings, IIdentifier id)
        {
            // The display name is chosen in this order. First comes the identifier's name. Next,
            // for a multicore JTAG device, come its comma-joined BSDL file names, e.g. "a.bsd,
            // b.bsd". Then comes the settings file name, then the type's display name, and empty
            // text for null settings.
            if (id != null)
                return id.DisplayName;
            else if (TryGetMulticoreDisplayString(settings, out var displayString))
                return displayString;

            if (settings is FileNameSettingsDescriptor fileSettings)
                return Path.GetFileName(fileSettings.Filename.FileName);

            return settings?.Type.DisplayName() ?? "";
        }

        internal static bool TryGetMulticoreDisplayString(DeviceSettingsDescriptor descriptor, out string displayString)
        {
            displayString = "";
            if (descriptor?.AsJtagDevice() is JTAGDeviceDescriptor jtagDevice)
            {
                // The joined string is built for single-core devices too, but callers only use it
                // when IsMulticore is true.
                displayString = string.Join(", ", jtagDevice.Cores.Select(c => Path.GetFileName(c.BsdlFile.FileName)));
                return jtagDevice.IsMulticore;
            }

            return false;
        }
    }
}
