/*
 * An empty appearance options type carrying only its base's change-notification behaviour.
 */
using Melnotro.BOM;

namespace Melnotro.ActiveBOM.Options
{
    public class BomDocumentAppearanceOptions : NotifyPropertyChanged
    {
    }
}
