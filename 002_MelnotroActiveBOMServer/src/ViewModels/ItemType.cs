/*
 * Kinds of BOM items; each member's Display attribute gives the name shown for it, such as "Custom
 * row".
 */
namespace Melnotro.ActiveBOM.Server.ViewModels
{
    using System.ComponentModel.DataAnnotations;

    public enum ItemType
    {
        [Display(Name = "Custom Managed component")]
        CustomVaultItem,
        [Display(Name = "Custom item")]
        CustomItem,
        [Display(Name = "Custom row")]
        CustomRow,
        [Display(Name = "Generated item")]
        Automatic
    }
}
