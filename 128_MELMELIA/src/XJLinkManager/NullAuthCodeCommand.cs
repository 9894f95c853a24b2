/*
 * Auth-code update command whose validation and update methods both do nothing.
 */
namespace MELMELIA.XJLinkManager
{
    class NullAuthCodeCommand : IAuthCodeUpdateCommand
    {
        public virtual void ValidateXJLink(uint xjlinkSerialNo)
        {
        }

        public virtual void Update(MELMELIA.Hwif.AuthCodeBlock newCodes)
        {
        }
    }
}
