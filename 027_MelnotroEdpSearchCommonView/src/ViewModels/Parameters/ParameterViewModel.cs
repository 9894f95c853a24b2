/*
 * Holds the non-generic parameter base and the view model for a single name/value parameter. The
 * base's static preference list ranks parameter names when a short list is picked, and derived
 * lists can override SpecificPrefferedParameters to replace it. ParameterViewModel supplies the
 * clipboard with its name and value separated by a tab.
 */
using System.Diagnostics;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.UI.ViewModels;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Parameters
{
    public abstract class ParametersViewModelBase : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Null by default, which makes short-list selection fall back to PreferredParameters.
        /// </summary>
        public virtual ListOfPreferences SpecificPrefferedParameters => null;

        public static ListOfPreferences PreferredParameters { get; } = new ListOfPreferences(new[]
        {"Power", "Value*", "Resistance", "Res", "Capacitance", "Cap", "Cap_*",
            "Case*", "Package", "Tolerance*", "RoHC*", "Lead*", "Note*",
            "PN", "MPN", "Part Number", "PartNumber", "Footprint", "Footprint1", "Description"});
    }

   [DebuggerDisplay("{Name}, {Value}")]
    public class ParameterViewModel : NotifyPropertyChangedBase, INamedParameter, IClipboardData
    {
        protected SharedAppearanceViewModel SharedAppearance { get; set; }

        public bool IsMostRelevant { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public virtual bool IsFavorite { get; set; }

        public ParameterViewModel(string name, string value, SharedAppearanceViewModel sharedAppearanceViewModel = null)
        {
            Name = name;
            Value = value;

            SharedAppearance = sharedAppearanceViewModel;
        }

        public override string ToString()
        {
            // Includes the favorite flag, unlike GetClipboardData.
            return $"{Name}\t{Value}\t{IsFavorite}";
        }

        public string GetClipboardData()
        {
            return Name + '\t' + Value;
        }
    }
}
