namespace Melnotro.BOM
{
    /// <summary>Interface implemented by schematics (and other types of documents) that can contain BOM parameters.</summary>
    public interface IBomManagerOwner
    {
        /// <summary>Get the project manager that coordinates the CSMP record for this project model.</summary>
        /// <returns>Reference to the BOM manager.</returns>
        IBomManager GetBomManager();
    }
}
