namespace MELMELIA.Common.XJInteger
{
    public partial struct FileValue
    {
        /// <summary>Drops the buffered partial byte before a whole-byte transfer moves the position.</summary>
        private static unsafe void HashReset(XJ_FILE_INFO* info)
        {
            info->BitBuffer = 0;
        }

        /// <summary>Records the stream error in the file flags (flag 4).</summary>
        private static unsafe void PersistError(XJ_FILE_INFO* info)
        {
            info->FileFlags |= 4;
        }
    }
}
