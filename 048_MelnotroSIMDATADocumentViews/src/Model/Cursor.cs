// The cursor row class of the sim data panel; members are
// those the view model uses (index, wave name, x and y as text, a copy for roll-back).
namespace Melnotro.SimData.DocumentViews.Model
{
    using Melnotro.Controls.Wpf;
    using Melnotro.SimData.DocumentViews.Common;

    /// <summary>
    /// One measurement cursor row (A or B): the wave the cursor is on and its x and y as shown in
    /// the grid. Edits raise change notifications, which the view model turns into chart moves.
    /// </summary>
    internal class Cursor : NotifyPropertyChangedBase
    {
        private CursorIndex index;
        private string waveName;
        private string x;
        private string y;

        [Clipboard("Cursor", 0)]
        public CursorIndex Index
        {
            get => index;
            set => Set(ref index, value);
        }

        [Clipboard("Wave", 1)]
        public string WaveName
        {
            get => waveName;
            set => Set(ref waveName, value);
        }

        [Clipboard(2)]
        public string X
        {
            get => x;
            set => Set(ref x, value);
        }

        [Clipboard(3)]
        public string Y
        {
            get => y;
            set => Set(ref y, value);
        }

        /// <summary>A detached copy, kept as the last values taken from the chart.</summary>
        public Cursor Clone() => new Cursor { Index = Index, WaveName = WaveName, X = X, Y = Y };
    }
}
