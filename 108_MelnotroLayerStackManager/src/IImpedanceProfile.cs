namespace Melnotro.LayerStackManager
{
    /// <summary>
    /// An impedance profile of the stack-up.
    /// </summary>
    public interface IImpedanceProfile : IImpedanceProfileData
    {
    }
}
