/*
 * Collects the words after @devices into a device list, using the same spacing and line-break
 * rules as the description. Each instance registers itself as the Devices tag of the collection,
 * replacing any earlier one.
 */
namespace MELMELIA.XJEase.Compilation.Parser
{
    [XJEaseDocTag("@devices")]
    class DevicesTag : XJEaseDocTag
    {
        private readonly System.Text.StringBuilder m_devices;
        private NewlineStatus m_newlineStatus;

        public string Devices { get { return m_devices.ToString(); } }

        public DevicesTag(XJEaseDocTags tags)
            : base(tags)
        {
            m_devices = new System.Text.StringBuilder();
            m_tags.Devices = this;
        }

        /// <summary>
        /// Any subtag is rejected, and the parser turns the exception into a warning.
        /// </summary>
        public override void AddSubtag(string subtag)
        {
            throw new XJEaseDocException("Tag " + subtag + " is not valid in the list of devices.");
        }

        public override void AddArgument(string arg)
        {
            m_devices.AddArgument(ref m_newlineStatus, arg);
        }

        public override void StartNewLine()
        {
            m_devices.StartNewLine(ref m_newlineStatus);
        }
    }
}
