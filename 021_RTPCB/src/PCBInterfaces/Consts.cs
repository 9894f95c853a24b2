using RT_PCB;

namespace PCBInterfaces
{
    public class Consts
    {
        /// <summary>
        /// Sentinel -1 for an average length that is not valid.
        /// </summary>
        public const int cInvalidAverageLength = -1;

        /// <summary>
        /// Parameter name for LocalUniqueID
        /// </summary>
        public const string cParamName_LocalUniqueID = "LocalUniqueID";
    }
}
