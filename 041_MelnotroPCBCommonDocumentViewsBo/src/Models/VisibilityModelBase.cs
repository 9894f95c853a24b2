/*
 * Base state for a named visibility entry bound to a board. The board and name are fixed at
 * construction, and the virtual properties are plain stored values unless a subclass overrides
 * them.
 */
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Infra;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Models
{
    public class VisibilityModelBase
    {
        protected readonly BoardModel Board;


        private readonly string name;

        public VisibilityModelBase(BoardModel model, string name)
        {
            Board = model;
            this.name = name;
        }

        /// <summary>
        /// Null means no draft state is cached, and ResetDraftState restores this. The next
        /// DraftMode read in KeepoutsVisibilityModel then reloads the value from the board.
        /// </summary>
        public bool? IsDraft { get; set; }

        public virtual bool IsVisible { get; set; }

        public virtual float Opacity { get; set; }

        public virtual bool DraftMode { get; set; }

        public string Name => name;

        public virtual bool IsMixed { get; }

        public void ResetDraftState()
        {
            IsDraft = null;
        }
    }
}
