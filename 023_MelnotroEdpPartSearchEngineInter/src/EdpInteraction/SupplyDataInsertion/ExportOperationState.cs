namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.SupplyDataInsertion
{
    /// <summary>
    /// Export operation state for specific data type.
    /// </summary>
    public class ExportOperationState
    {
        /// <summary>
        /// Is this operation avilable at the current time.
        /// </summary>
        public bool Enabled { get; }

        /// <summary>
        /// Is operation should be acessible for this export item data type.
        /// </summary>
        public bool Visible { get; }

        /// <summary>
        /// When export operation can be performed, button caption for that operation.
        /// </summary>
        public string Caption { get; }

        /// <summary>
        /// Caption may be null when the operation cannot be performed, as NotPossible shows.
        /// </summary>
        public ExportOperationState(bool enabled, bool visible, string caption)
        {
            Enabled = enabled;
            Visible = visible;
            Caption = caption;
        }

        /// <summary>
        /// Disabled, hidden and captionless; all properties are read-only, so one shared instance
        /// can be returned for every request.
        /// </summary>
        public static readonly ExportOperationState NotPossible = new ExportOperationState(false, false, null);

    }
}
