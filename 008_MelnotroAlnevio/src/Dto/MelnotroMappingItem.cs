namespace Melnotro.Alnevio.Dto
{
    #region Response Data

    /// <summary>
    /// Links one Melnotro component id to one Alnevio component id.
    /// </summary>
    public class MelnotroMappingItem
    {
        public string MelnotroId { get; set; }

        public long AlnevioId { get; set; }
    }

    #endregion
}
