namespace MELMELIA.Common
{
    public static class BuildTypeExtensions
    {
        /// <summary>
        /// The name of the release channel a build of this type is published on, as web addresses
        /// give it.
        /// </summary>
        public static string ChannelName(this BuildType buildType)
        {
            switch (buildType)
            {
                case BuildType.External:
                    return "release";
                case BuildType.Beta:
                    return "beta";
                default:
                    return "development";
            }
        }
    }
}
