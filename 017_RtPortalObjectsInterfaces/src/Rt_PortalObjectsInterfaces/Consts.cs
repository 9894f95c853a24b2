namespace Rt_PortalObjectsInterfaces
{
    /// <summary> Constants </summary>
    public class Consts
    {
    }
}
