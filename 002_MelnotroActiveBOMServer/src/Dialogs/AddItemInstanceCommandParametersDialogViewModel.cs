/*
 * Dialog state for adding item instances: a quantity that defaults to one, a designator prefix and
 * a separator. IsOk is true only for a positive quantity and a non-blank prefix.
 */
namespace Melnotro.ActiveBOM.Server.Dialogs
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using BOM.Common.UI.Dialogs.Core;

    public class AddItemInstanceCommandParametersDialogViewModel : DialogViewModelBase
    {
        private string designatorPrefix;

        public AddItemInstanceCommandParametersDialogViewModel()
        {
        }

        public override string Title { get; } = "Add to BOM Components";

        public int Quanitity { get; set; } = 1;

        public string DesignatorPrefix
        {
            get { return designatorPrefix; }
            // A blank prefix throws rather than being stored, so the prefix stays null, and IsOk
            // stays false, until a non-blank value is set.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentOutOfRangeException("value", "Value cannot be empty");
                }

                Set(ref designatorPrefix, value);
            }
        }

        public string Separator { get; set; }

        public bool IsOk => Quanitity > 0 && !string.IsNullOrWhiteSpace(DesignatorPrefix);
    }
}
