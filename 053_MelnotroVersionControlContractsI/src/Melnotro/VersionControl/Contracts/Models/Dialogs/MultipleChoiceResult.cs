namespace Melnotro.VersionControl.Contracts.Models.Dialogs
{
    public enum MultipleChoiceResult
    {
        /// <summary>
        /// None is the value before the user chooses, or when the dialog is closed without a
        /// choice.
        /// </summary>
        None,
        YesToAll,
        Yes,
        No,
        // Names the file service uses.
        YesAll = YesToAll,
        NoAll
    }
}
