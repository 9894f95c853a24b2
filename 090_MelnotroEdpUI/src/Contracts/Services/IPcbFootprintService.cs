namespace Melnotro.Edp.UI.Contracts.Services
{
    public interface IPcbFootprintService
    {
        /// <summary>
        /// Returns needed footprint info
        /// </summary>
        /// <param name="keyPcbFootprint">Footprint key</param>
        /// <param name="forceLoad">If <see langword="false"/> cached result may be used</param>
        /// <returns>Needed footprint info</returns>
        PcbFootprintInfo GetFootprint(KeyPcbFootprint keyPcbFootprint, bool forceLoad);
    }
}
