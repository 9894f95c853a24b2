/*
 * Contract for validating an XJLink by FPGA hash and applying an auth code block update.
 */
namespace MELMELIA.XJLinkManager
{
    interface IAuthCodeUpdateCommand
    {
        void ValidateXJLink(uint fpgaHash);
        void Update(Hwif.AuthCodeBlock block);
    }
}
