/*
 * Holds the interaction state: current and long-term values for mouse mode, selection type and
 * multiple selection, plus measure type and units. A setter called with temporary true changes
 * only the current value; ResetToLongTerm copies the long-term values back. Every setter raises
 * StateChanged, even when the value is unchanged, passing the mouse mode from before the change.
 * Only SetMouseMode and ResetToLongTerm can make that argument differ from the current mode.
 */
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.Singleton, LifetimeScope.ProjectInstance)]
    class LayoutViewerState
    {
        /// <summary>
        /// The argument is the previous mouse mode, for example mode A when SetMouseMode switches
        /// from A to B.
        /// </summary>
        public event Action<MouseMode> StateChanged;

        public MouseMode MouseMode { get; private set; }

        public MouseMode LongTermMouseMode { get; private set; }

        public SelectionType SelectionType { get; private set; } = SelectionType.Any;

        public SelectionType LongTermSelectionType { get; private set; } = SelectionType.Any;

        /// <summary>
        /// Setting this property directly raises no event; the SetCentreToCentre, SetPointToPoint
        /// and SetNetToNet methods do.
        /// </summary>
        public SelectionType MeasureSelectionType { get; set; }

        public bool MultipleSelection { get; private set; }

        public bool LongTermMultipleSelection { get; private set; }

        public Units Units { get; private set; }

        public LayoutViewerState()
        {
        }

        void OnChanged(MouseMode oldMode)
        {
            StateChanged?.Invoke(oldMode);
        }
        public void SetMouseMode(MouseMode mode, bool temporary = false)
        {
            var oldMode = MouseMode;
            MouseMode = mode;
            // For example, with long-term mode A, SetMouseMode(B, true) makes the current mode B
            // while the long-term mode stays A, until ResetToLongTerm or a non-temporary call.
            if (!temporary) LongTermMouseMode = mode;
            OnChanged(oldMode);
        }

        public void SetSelectionType(SelectionType type, bool temporary = false)
        {
            SelectionType = type;
            if (!temporary) LongTermSelectionType = type;
            OnChanged(MouseMode);
        }

        public void SetMultipleSelection(bool multipleSelection, bool temporary = false)
        {
            MultipleSelection = multipleSelection;
            if (!temporary) LongTermMultipleSelection = multipleSelection;
            OnChanged(MouseMode);
        }

        public void ResetToLongTerm()
        {
            // Measure type and units are not part of the comparison or the restore.
            if ((MouseMode == LongTermMouseMode) && (SelectionType == LongTermSelectionType) && MultipleSelection == LongTermMultipleSelection)
            {
                // Nothing to change. Don't raise state changed event

                return;
            }
            
            // Captured before overwriting so listeners receive the temporary mode being left.
            var oldMouseMode = MouseMode;
            MouseMode = LongTermMouseMode;
            SelectionType = LongTermSelectionType;
            MultipleSelection = LongTermMultipleSelection;
            OnChanged(oldMouseMode);
        }

        public void SetCentreToCentre()
        {
            UpdateMeasureType(SelectionType.ComponentsOrPins);
        }

        public void SetPointToPoint()
        {
            UpdateMeasureType(SelectionType.Points);
        }

        public void SetNetToNet()
        {
            UpdateMeasureType(SelectionType.NetsOrPads);
        }

        void UpdateMeasureType(SelectionType type)
        {
            MeasureSelectionType = type;
            OnChanged(MouseMode);
        }

        public void SetUnits(Units units)
        {
            Units = units;
            OnChanged(MouseMode);
        }

    }
}
