/*
 * Controls a section view of a document view by sending clip-plane commands to the
 * DocumentViewInstance. It keeps its own state (Available, Disable or Changing), a flip flag and
 * the per-axis plane options held by ObjectsCutterPlane. Every change ends in RefreshViewer, which
 * picks one Command_SwitchClipPlanesEnable message from that state, and in ToggleVisible, which
 * shows the clip planes exactly when the state is Disable. ToggleEnable steps the state Available
 * to Disable to Changing and back to Available, and reports each new state to the view.
 */
using CSharpPlugin.Utils;
using RT_MBA.Types;

namespace CSharpPlugin
{
    public class ObjectsCutter
    {
        /// <summary>
        /// Cast to int (Off 0, Positive 1, Negative 2, Freeze 3) and sent as the first argument of
        /// the clip-planes command.
        /// </summary>
        private enum Function
        {
            Off,
            Positive,
            Negative,
            Freeze
        }

        private DocumentViewInstance documentViewInstance;
        private bool visible;
        private bool flipCutoutZone;
        private ObjectsCutterPlane clipPlanesFunction;
        /// <summary>
        /// Because the start state is Available, the constructor's RefreshViewer sends the (0, 0)
        /// command.
        /// </summary>
        private TMBASectionViewState state = TMBASectionViewState.Available;

        public ObjectsCutter(DocumentViewInstance documentViewInstance)
        {
            this.documentViewInstance = documentViewInstance;
            clipPlanesFunction = new ObjectsCutterPlane();
            RefreshViewer();
        }

        public void ToggleVisible(bool? isvisible = null)
        {
            // A null argument flips the current visibility; a value sets it. The view then
            // receives 1 for visible and 0 for hidden.
            visible = isvisible ?? !visible;

            documentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_SwitchClipPlaneVisibility,
                visible ? 1 : 0));
        }

        public void SetSettings(SectionViewPlaneOptions sectionViewPlaneXOptions, SectionViewPlaneOptions sectionViewPlaneYOptions, SectionViewPlaneOptions sectionViewPlaneZOptions, bool flipCutoutZone, TMBASectionViewState state)
        {
            if (this.state == TMBASectionViewState.Available && state == TMBASectionViewState.Changing)
            {
                // save MiniView position, than turn off sectionview before position was saved

                // stop ReDraw if MiniView can temporarily appear
                documentViewInstance.RenderingStateSetPause();
                // The inner call passes Disable, so its own check fails and it cannot recurse
                // again. It sets the state to Disable and applies the planes before the outer call
                // moves on to Changing.
                SetSettings(sectionViewPlaneXOptions, sectionViewPlaneYOptions, sectionViewPlaneZOptions, flipCutoutZone, TMBASectionViewState.Disable);

                // Refresh MiniView with NEW (old) position cutting edge without sectionView
                documentViewInstance.ProcessCommand(Command.CommandType.Command_ForcedRefreshVisual);

                documentViewInstance.RenderingStateContinue();
            }

            this.state = state;
            this.flipCutoutZone = flipCutoutZone;
            this.clipPlanesFunction.Set(sectionViewPlaneXOptions, sectionViewPlaneYOptions, sectionViewPlaneZOptions);
            // The clip planes are shown only while the state is Disable; Available and Changing
            // hide them.
            this.ToggleVisible(state == TMBASectionViewState.Disable);
            RefreshViewer();
        }

        /// <summary>
        /// A state outside the three cases below is left unchanged, but the view is still refreshed
        /// and notified. The viewer is refreshed before visibility changes, and the view learns the
        /// new state last.
        /// </summary>
        public void ToggleEnable()
        {
            switch (this.state)
            {
                case TMBASectionViewState.Available:
                    this.state = TMBASectionViewState.Disable;
                    break;
                case TMBASectionViewState.Disable:
                    this.state = TMBASectionViewState.Changing;
                    break;
                case TMBASectionViewState.Changing:
                    this.state = TMBASectionViewState.Available;
                    break;
            }

            RefreshViewer();
            this.ToggleVisible(state == TMBASectionViewState.Disable);
            this.documentViewInstance.SetSectionViewState(state);
        }

        private void RefreshViewer()
        {
            if (state == TMBASectionViewState.Changing)
            {
                // undo sectionview
                documentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_SwitchClipPlanesEnable,
                3, 0));
                return;
            }

            // In the Disable state with no active plane, the same (0, 0) command is sent as for
            // Available.
            if (state == TMBASectionViewState.Available || clipPlanesFunction.NoOnePlaneActive())
            {
                documentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_SwitchClipPlanesEnable,
                0, 0));
                return;
            }

            // With flipCutoutZone set, Negative (2) is sent, otherwise Positive (1). The second
            // argument is the code built from the current plane options.
            var viewPlane = flipCutoutZone ? Function.Negative : Function.Positive;
            documentViewInstance.ProcessCommand(new Command(
                Command.CommandType.Command_SwitchClipPlanesEnable,
                (int)viewPlane, clipPlanesFunction.GetFunctionCode()));
        }
    }
}
