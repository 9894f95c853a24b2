using MELMELIA.Collections;
using MELMELIA.ProjectClasses;

namespace MELMELIA.XJEase.Compilation.Parser.DocTags
{
    /// <summary>
    /// An XJEase doc tag specifying the capability of a function in terms of the devices it supports.
    /// </summary>
    internal class DevicesTag : XJEaseDocTag
    {
        /// <summary>The name of the tag in the code, not including the tag maker "@".</summary>
        public override string TagName => "devices";

        /// <inheritdoc/>
        public override bool HasCsvArguments => true;

        /// <inheritdoc/>
        public override List<IHelpLinkOption<IXJEaseDocNode>> HelpLinkOptions
        {
            get
            {
                return new List<IHelpLinkOption<IXJEaseDocNode>>
                {
                    new HelpLinkOption<XJEaseFunctionDocTagCollection, DevicesTag>(),
                };
            }
        }

        /// <inheritdoc/>
        public override int? MinimumArguments => 1;

        /// <summary>The library devices that this function supports.</summary>
        public IEnumerable<DeviceRef> Devices { get; private set; } = Enumerable.Empty<DeviceRef>();

        /// <inheritdoc/>
        protected override void ValidateInternal()
        {
            // When the common checks fail, Devices keeps its previous value, which starts out
            // empty.
            if (!ValidateCommon())
            {
                return;
            }

            var devices = new List<DeviceRef>();
            foreach (var arg in Arguments)
            {
                // "a.b" gives the two-part form with "a" and "b"; anything after a second dot is
                // dropped, so "a.b.c" is read as "a" and "b".
                if (arg.Contains('.'))
                {
                    var tokens = arg.Split('.');
                    devices.Add(new DeviceRef(tokens[0], tokens[1]));
                }
                else
                {
                    devices.Add(new DeviceRef(arg));
                }
            }

            // Devices is replaced as a whole rather than added to, so running validation again
            // does not duplicate entries.
            Devices = devices;

            // This can only be false if there are no arguments at all, since every argument adds
            // one device.
            IsValid = Devices.Any();
        }

        /// <summary>Builder for an argument string.</summary>
        protected override IXJEaseDocArgumentStringBuilder ArgumentStringBuilder { get; } = new XJEaseDocStringBuilder();
    }
}
