/*
 * Holds layout choices for the detail panel: whether parameters are expanded, which parameters are
 * favourites, and the visibility and heights of the symbol and footprint previews.
 */
using System.Collections.Generic;
using Melnotro.Controls.Wpf;

namespace Melnotro.Edp.Search.Common.View.ViewModels.Details
{
    public class SharedAppearanceViewModel : NotifyPropertyChangedBase
    {
        private bool parametersExpanded;
        /// <summary>
        /// Static, so every instance reads and replaces the same dictionary. The setter swaps it
        /// for all instances but raises PropertyChanged only on the instance it was called on.
        /// </summary>
        private static Dictionary<string, bool> favoriteParameters = new Dictionary<string, bool>();

        public bool ParametersExpanded
        {
            get { return parametersExpanded; }
            set { Set(ref parametersExpanded, value); }
        }

        public Dictionary<string, bool> FavoriteParameters
        {
            get { return favoriteParameters; }
            set { Set(ref favoriteParameters, value); }
        }

        private bool showSymbol = true;
        public bool ShowSymbol
        {
            get { return showSymbol; }
            set { Set(ref showSymbol, value); }
        }

        /// <summary>
        /// The symbol host starts 165 high, and the footprint host uses the same default.
        /// </summary>
        private double symbolHostHeight = 165;
        public double SymbolHostHeight
        {
            get { return symbolHostHeight; }
            set { Set(ref symbolHostHeight, value); }
        }

        private bool showfootprints = true;
        public bool ShowFootprints
        {
            get { return showfootprints; }
            set { Set(ref showfootprints, value); }
        }

        private double footprintHostHeight = 165;
        public double FootprintHostHeight
        {
            get { return footprintHostHeight; }
            set { Set(ref footprintHostHeight, value); }
        }
    }
}
