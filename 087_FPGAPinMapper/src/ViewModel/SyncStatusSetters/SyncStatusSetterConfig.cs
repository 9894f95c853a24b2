/*
 * Holds the default sync direction used by the status setters.
 */
namespace FPGA.PinMapper.ViewModel.SyncStatusSetters
{
    public class SyncStatusSetterConfig
    {
        public SyncStatusSetterConfig()
        {
        }

        public DefaultSyncDirection DefaultDirection { get; set; }
    }
}
