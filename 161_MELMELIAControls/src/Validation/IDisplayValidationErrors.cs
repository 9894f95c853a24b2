namespace MELMELIA.Controls.Validation
{
    /// <summary>A view that shows validation errors next to the controls of its model's members.</summary>
    public interface IDisplayValidationErrors
    {
        void ClearErrors();

        /// <summary>Shows <paramref name="error"/> at the control of <paramref name="memberName"/>; the description names the item at fault, if any.</summary>
        void SetError(string memberName, string error, string description);
    }
}
