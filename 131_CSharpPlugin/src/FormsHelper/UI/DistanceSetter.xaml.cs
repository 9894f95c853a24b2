/*
 * A WPF control lets the user edit the current mate's Z offset as text. Show fills the box from
 * the mate's settings and raises VisibilityChanged with true only when the control is not visible;
 * Hide and the Return key raise it with false. Typed and pasted input is range-checked before it
 * reaches the box. A text change that parses applies the offset, sends an apply-settings command
 * and, if the mate changed, pushes an undoable operation holding the settings from before and
 * after the change. Showing or hiding the control itself is left to whoever handles
 * VisibilityChanged.
 */
using CSharpPlugin.Operations;
using CSharpPlugin.Parts.Camera;
using CSharpPlugin.Parts.Matings;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace CSharpPlugin.FormsHelper.UI
{

    // Interaction logic for DistanceSetter.xaml
    public partial class DistanceSetter : System.Windows.Controls.UserControl, INotifyPropertyChanged
    {
        DocumentViewInstance documentViewInstance;

        public event EventHandler<bool> VisibilityChanged;
        public event EventHandler<RoutedEventArgs> MouseLeaveEv;

        public event PropertyChangedEventHandler PropertyChanged;
        
        public string Distance { get => distanceStr; 
                                 set
                                 {
                                    distanceStr = value;
                                    RaisePropertyChanged(nameof(Distance));
                                }
                               }

        string distanceStr;

        public DistanceSetter(DocumentViewInstance documentViewInstance)
        {
            InitializeComponent();
            FixWPFGlytch();
            this.documentViewInstance = documentViewInstance;
        }


        /// <summary>
        /// Repeated calls while visible only refresh the text. The offset gets at most three
        /// decimals, so 1.23456 becomes "1.235" and 2 becomes "2".
        /// </summary>
        public void Show(MatingPair mate)
        {
            if(!this.IsVisible)
            {
                VisibilityChanged?.Invoke(this, true);
            }

            Distance = mate.Settings.ZOffset.ToString("0.###", CultureInfo.InvariantCulture);
        }

        public void Hide()
        {
            // Hiding an already hidden control raises nothing.
            if (!this.IsVisible)
                return;

            this.VisibilityChanged?.Invoke(this, false);
        }

        private void OnGridMouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeaveEv?.Invoke(sender, e);
        }

        private void OnDistanceChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {

            const NumberStyles GOOD_NUM_FORMAT = NumberStyles.Number;

            // IsValidDistance accepts a lone sign, but this TryParse rejects "+" or "-", so typing
            // just a sign applies nothing. An empty box also fails here.
            if (this.IsValidDistance(Distance) && double.TryParse(Distance, GOOD_NUM_FORMAT, CultureInfo.InvariantCulture, out double value))
            {
                // This is built from the mate before any change so that IsEquals can later tell
                // whether applying the offset altered anything.
                MatingPair beforeState = new MatingPair(documentViewInstance.CurrentMate);

                // Placements are captured for ItemB's superassembly only for
                // component-to-component mates; otherwise -1 is passed.
                int uid = (beforeState.Environment == MatingPair.MateEnvironment.Components) ? beforeState.ItemB.SuperassemblyUID : -1;
                PlacementsHybridCollection componentPlacementsBeforeChanging = new PlacementsHybridCollection(documentViewInstance, uid);

                CameraState cameraState = documentViewInstance.CurrentCameraState;
                // The settings string is taken before and after ApplyZOffset; the operation stores
                // both. The parsed double is narrowed to float here.
                string beforeZOffsetChanging_settings_asString = documentViewInstance.CurrentMate.Settings.AsString(false, false, true);

                documentViewInstance.CurrentMate.Settings.ApplyZOffset((float)value);

                string afterZOffsetChanging_settings_asString = documentViewInstance.CurrentMate.Settings.AsString(false, false, true);

                documentViewInstance.ProcessCommand(new Command(Command.CommandType.Command_Mating_ApplyConstraintSettings, documentViewInstance.CurrentMate.MateID, 0,
                                                                afterZOffsetChanging_settings_asString, null, null));

                // An undo entry is pushed only when the mate really changed, so re-entering the
                // same value adds nothing to the stack.
                if (!beforeState.IsEquals(documentViewInstance.CurrentMate))
                {
                    OperationTuneMateApplySettings operationTuneMateApplySettings = new OperationTuneMateApplySettings(documentViewInstance.OperationsStack, cameraState,
                                                                                                                 documentViewInstance.CurrentMate.MateID, afterZOffsetChanging_settings_asString,
                                                                                                                 beforeZOffsetChanging_settings_asString, componentPlacementsBeforeChanging,
                                                                                                                 Operation.AppendingGroup.ZOffsetByPanel);

                    documentViewInstance.OperationsStack.Push(operationTuneMateApplySettings);
                }
            }
            
        }

        private void OnDistanceTextBoxKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch(e.Key)
            {
                case Key.Return:
                    Hide();
                    break;
            }

        }

        /// <summary>This method resolves transparent rendering glytch of <see cref="System.Windows.Controls.UserControl"/> in <see cref="System.Windows.Interop.HwndHost"/> </summary>
        private void FixWPFGlytch()
        {
            this.Loaded += (sender, args) =>
            {
                // This runs on Loaded because the control has a PresentationSource only once it is
                // shown. It then switches that host's HwndTarget to software rendering.
                if (System.Windows.PresentationSource.FromVisual(this).CompositionTarget is HwndTarget hT)
                    hT.RenderMode = RenderMode.SoftwareOnly;
            };
        }

        private void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private bool IsValidDistance(string text)
        {
            if(text == "+" || text == "-")
            {
                // A lone sign is padded to "+0.000" or "-0.000" so that starting with a sign is
                // not blocked.
                text += "0.000";
            }

            // Values from -5E7 to 5E7 inclusive pass, so "50000000" is accepted and "50000001" is
            // refused.
            const double MAX_X_Y_Z_DISPLACEMENT_INCH = 5E7;

            if (!double.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out double distance) || 
                 distance > MAX_X_Y_Z_DISPLACEMENT_INCH || distance < -MAX_X_Y_Z_DISPLACEMENT_INCH)
            {
                return false;

            }

            return true;
        }

        /// <summary>Checks is inputed value suitable</summary>
        private void DistanceTextBoxValidation(object sender, TextCompositionEventArgs e)
        {
            string text;
            if (this.distanceTextBox.SelectionLength > 0)
            {
                text = this.distanceTextBox.Text.Replace(this.distanceTextBox.SelectedText, e.Text);
            }
            else
            {
                // The candidate text is the current text with the new characters inserted at the
                // caret. It is checked before WPF changes the box.
                text = this.distanceTextBox.Text.Insert(this.distanceTextBox.CaretIndex, e.Text);
            }

            // Marking the event handled drops the typed characters when the result would be
            // invalid.
            e.Handled = !this.IsValidDistance(text);

        }

        private void DistanceTextBoxPastingValidation(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetDataPresent(typeof(String)))
            {
                string text = (String)e.DataObject.GetData(typeof(String));
                // The pasted string is checked as if inserted at the caret.
                string resultText = this.distanceTextBox.Text.Insert(this.distanceTextBox.CaretIndex, text);

                if (!this.IsValidDistance(resultText))
                {
                    e.CancelCommand();
                }
            }
            else
            {
                // Any paste that carries no string is refused.
                e.CancelCommand();
            }
        }
    }
}
