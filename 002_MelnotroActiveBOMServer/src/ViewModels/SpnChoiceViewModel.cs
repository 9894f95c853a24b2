/*
 * Builds one selectable supplier part number entry, reading all display data through the owning
 * solution's accessors and pushing a selection back to it.
 */
using Melnotro.SupplyChain.Views;

namespace Melnotro.ActiveBOM.Server.ViewModels
{
    public class SpnChoiceViewModel<TPartChoice> : SpnChoiceViewModel
    {
        private readonly SupplySolutionItemViewModelBase<TPartChoice> target;
        private bool selected;

        public SpnChoiceViewModel(TPartChoice choice, SupplySolutionItemViewModelBase<TPartChoice> target)
        {
            this.target = target;
            Choice = choice;

            // Mirrors the solution's current choice at construction time only.
            selected = Equals(target.Choosen, choice);

            // The text has the part number, two spaces and the unit price with currency sign, then
            // "(250 in stock)" or "(no stock info)".
            var stockText = target.GetAvailableQuantity(choice).IsValidQuantity()
                ? string.Format("{0} in stock", target.GetAvailableQuantity(choice))
                : "no stock info";

            Text = target.GetSupplierPartNo(choice) + "  "
                   + target.GetUnitPrice(choice).FormatWithCurrencySign(target.GetPricesCurrency(choice))
                   + " (" + stockText + ")";
        }

        public TPartChoice Choice { get; }

        public override string Text { get; }

        public override bool Selected
        {
            get { return selected; }
            set
            {
                Set(ref selected, value, nameof(Selected));

                // Only selecting pushes the choice to the solution, whose Choosen setter refreshes
                // every derived property; deselecting leaves its choice unchanged.
                if (value)
                {
                    target.Choosen = Choice;
                }
            }
        }
    }
}
