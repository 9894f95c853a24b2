/*
 * Records a module's rectangle and rotation point index from before and after a rotation.
 */
using System.Windows;

namespace Melnotro.Designer.SystemDesign.Services.Move
{
    public struct ModuleOldStateToNewState
    {
        public ModuleOldStateToNewState(Rect oldState, Rect newState, int? oldRotationIndex, int rotationIndex)
        {
            OldRect = oldState;
            NewRect = newState;
            RotationIndex = rotationIndex;
            OldRotationIndex = oldRotationIndex;
        }

        public Rect OldRect { get; set; }

        public Rect NewRect { get; set; }

        /// <summary>
        /// The old index is nullable because the module may have had no index before its first
        /// turn, while the new index is always set.
        /// </summary>
        public int? OldRotationIndex { get; set; }

        public int RotationIndex { get; set; }
    }
}
