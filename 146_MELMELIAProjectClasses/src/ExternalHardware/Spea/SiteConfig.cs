/*
 * Value-equality record with a required site number and an optional serial number and pinmap
 * override.
 */
namespace MELMELIA.ProjectClasses.ExternalHardware.Spea
{
    public record SiteConfig(int SiteNum, uint XJLinkSerialNumber = 0, string PinmapOverride = "");
}
