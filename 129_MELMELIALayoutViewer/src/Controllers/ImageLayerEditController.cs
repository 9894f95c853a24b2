/*
 * Runs an edit dialog for one image layer. EditLayer records the layer's transform and opacity as
 * a baseline, shows the dialog and wires its events to handlers that change the layer and redraw
 * the board. IsEdited compares the layer with that baseline to decide whether Reset is enabled and
 * whether closing prompts to save; Save moves the baseline, Reset restores from it. A
 * fit-to-bounds mode records four clicks on the render control, alternating image and board
 * points, then fits the layer to them. EditLayer must run before any handler, since it sets the
 * layer, board controller and dialog they use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.Common;
using MELMELIA.Controls.Settings;
using MELMELIA.LayoutViewer.BusinessLayer;
using System.Diagnostics.CodeAnalysis;

namespace MELMELIA.LayoutViewer.Controllers
{
    [Lifetime(Lifetime.Scope, LifetimeScope.RootScope)]
    internal class ImageLayerEditController : IImageLayerEditController
    {
        /// <summary>
        /// Indexed by m_fitToBoundsStep. Entry 0 is the idle prompt, and entries 1 to 4 are shown
        /// before each of the four clicks: odd steps ask for an image point, even steps for the
        /// matching board point.
        /// </summary>
        private static readonly string[] m_fitToBoundsMessages =
        {
            "Press the start button to fit the image to bounds",
            "Choose the first point on the picture by clicking on the picture",
            "Choose the same point on the board by clicking on the board",
            "Choose the second point on the image by clicking on the image",
            "Choose the same point on the board by clicking on the board"
        };

        /// <summary>
        /// True from the start click until the fourth click or the dialog closes. While it is true,
        /// every mouse-down on the render control is recorded as a fit point.
        /// </summary>
        public bool IsFitting { get; private set; } = false;

        /// <summary>
        /// Raised from the dialog's FormClosed, after the handlers are detached, with the edited
        /// layer as its argument.
        /// </summary>
        public event EventHandler<ImageLayer> FormClosed;

        private readonly PresentationLayer.ILayoutForm m_mainForm;
        private readonly Renderer m_renderer;

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "<Pending>")]
        private PresentationLayer.ImageLayerEditDialog m_imageLayerEditDialog = null;
        private LayoutBoardController m_boardController = null;
        private ImageLayer m_imageLayer;

        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily", Justification = "<Pending>")]
        private int m_fitToBoundsStep = 0;

        /// <summary>
        /// Baseline captured in EditLayer and moved by SaveClick, together with m_uneditedOpacity.
        /// IsEdited compares against it, and ResetClick restores it.
        /// </summary>
        private SharpDX.Matrix3x2 m_uneditedTransform;
        /// <summary>
        /// Fit points in click order. Slots 0 and 2 hold image points and slots 1 and 3 hold board
        /// points; MouseDown writes slot step minus 1.
        /// </summary>
        private readonly SharpDX.Vector2[] points = new SharpDX.Vector2[4];

        private float m_uneditedOpacity;

        /// <summary>
        /// This value persists across edits and is divided or multiplied by m_scaleFactor on each
        /// zoom change. For example, 0.005 becomes about 0.004167 after one zoom in, or 0.006 after
        /// one zoom out.
        /// </summary>
        private decimal m_layerScaleIncrement = 0.005M;
        private readonly decimal m_scaleFactor = 1.2M;

        public ImageLayerEditController(PresentationLayer.ILayoutForm mainForm, Renderer renderer)
        {
            m_mainForm = mainForm;
            m_renderer = renderer;
            // Closing the main form also closes any open edit dialog, so that dialog's save prompt
            // and cleanup still run.
            mainForm.LayoutFormClosing += (_, e) => m_imageLayerEditDialog?.Close();

            // This subscription is made once for the controller's lifetime.
            // RenderControl_MouseDown ignores clicks unless fitting is active.
            mainForm.RenderControl.MouseDown += RenderControl_MouseDown;
        }

        /// <summary>
        /// Uses exact equality, so any difference in either the transform or the opacity counts as
        /// an edit.
        /// </summary>
        private bool IsEdited()
        {
            var wasMoved = m_uneditedTransform != m_imageLayer.Transform;
            var opacityWasChanged = m_uneditedOpacity != m_imageLayer.Opacity;

            return wasMoved || opacityWasChanged;
        }

        public void EditLayer(ImageLayer layer, LayoutBoardController boardController, Form owner)
        {
            m_imageLayer = layer;
            // The baseline is taken before the dialog is shown, so Reset returns the layer to its
            // state at this call.
            m_uneditedTransform = layer.Transform;
            m_uneditedOpacity = layer.Opacity;
            m_boardController = boardController;
            // A new dialog is created on every call. It starts with the current scale step, which
            // earlier zoom changes may already have adjusted.
            m_imageLayerEditDialog = new PresentationLayer.ImageLayerEditDialog(new NullFormLayoutSettings(), m_layerScaleIncrement) { Owner = owner };

            m_imageLayerEditDialog.Show();

            RegisterEvents();

            UpdateButtons();
            SetFitToBoundsText();
            SetOpacityTrackBarValue(m_uneditedOpacity);
        }

        private void SetFitToBoundsText()
        {
            //Assigns color for the help text.
            Color helpColor;
            string stepNumber;

            if (m_fitToBoundsStep == 0)
            {
                //Clears step number from help text.
                stepNumber = "";

                //Black is the default Label foreground color.
                helpColor = Color.Black;
            }
            else
            {
                //Assigns step number to help text.
                stepNumber = m_fitToBoundsStep.ToString();

                // For example, step 3 shows "3" in red, and step 4 shows "4" in green.
                helpColor = ((m_fitToBoundsStep % 2) == 1) ? Color.Red : Color.Green;
            }

            // m_fitToBoundsStep must stay within 0 to 4, or this lookup throws.
            m_imageLayerEditDialog.SetFitToBoundsText(m_fitToBoundsMessages[m_fitToBoundsStep], helpColor, stepNumber);
        }

        private void RegisterEvents()
        {
            m_imageLayerEditDialog.ScaleXValueChanged += ScaleXValueChanged;
            m_imageLayerEditDialog.ScaleYValueChanged += ScaleYValueChanged;
            m_imageLayerEditDialog.LeftClick += LeftClick;
            m_imageLayerEditDialog.RightClick += RightClick;
            m_imageLayerEditDialog.UpClick += UpClick;
            m_imageLayerEditDialog.DownClick += DownClick;
            m_imageLayerEditDialog.FlipHorizontalClick += FlipHorizontalClick;
            m_imageLayerEditDialog.FlipVerticalClick += FlipVerticalClick;
            m_imageLayerEditDialog.RotateClockwiseClick += RotateClockwiseClick;
            m_imageLayerEditDialog.RotateAntiClockwiseClick += RotateAntiClockwiseClick;
            m_imageLayerEditDialog.FormClosed += EditDialog_FormClosed;
            m_imageLayerEditDialog.FormClosing += EditDialog_FormClosing;
            m_imageLayerEditDialog.StartFitToBoundsClick += StartFitToBoundsClick;
            m_imageLayerEditDialog.ResetClick += ResetClick;
            m_imageLayerEditDialog.SaveClick += SaveClick;
            m_imageLayerEditDialog.OpacityTrackBarScroll += ImageLayerEditDialog_OpacityTrackBarScroll;

            // Removing before adding keeps a single ZoomChanged subscription across repeated
            // EditLayer calls. UnRegisterEvents leaves this subscription in place, so the scale
            // step keeps tracking zoom between edits.
            m_boardController.ZoomChanged -= BoardController_ZoomChanged;
            m_boardController.ZoomChanged += BoardController_ZoomChanged;
        }

        private void UnRegisterEvents()
        {
            m_imageLayerEditDialog.ScaleXValueChanged -= ScaleXValueChanged;
            m_imageLayerEditDialog.ScaleYValueChanged -= ScaleYValueChanged;
            m_imageLayerEditDialog.LeftClick -= LeftClick;
            m_imageLayerEditDialog.RightClick -= RightClick;
            m_imageLayerEditDialog.UpClick -= UpClick;
            m_imageLayerEditDialog.DownClick -= DownClick;
            m_imageLayerEditDialog.FlipHorizontalClick -= FlipHorizontalClick;
            m_imageLayerEditDialog.FlipVerticalClick -= FlipVerticalClick;
            m_imageLayerEditDialog.RotateClockwiseClick -= RotateClockwiseClick;
            m_imageLayerEditDialog.RotateAntiClockwiseClick -= RotateAntiClockwiseClick;
            m_imageLayerEditDialog.FormClosed -= EditDialog_FormClosed;
            m_imageLayerEditDialog.FormClosing -= EditDialog_FormClosing;
            m_imageLayerEditDialog.StartFitToBoundsClick -= StartFitToBoundsClick;
            m_imageLayerEditDialog.ResetClick -= ResetClick;
            m_imageLayerEditDialog.SaveClick -= SaveClick;
            m_imageLayerEditDialog.OpacityTrackBarScroll -= ImageLayerEditDialog_OpacityTrackBarScroll;
        }

        private void BoardController_ZoomChanged(object sender, bool zoomIn)
        {
            AdjustScaleIncrements(zoomIn);
        }

        private void AdjustScaleIncrements(bool zoomIn)
        {
            if (zoomIn)
            {
                m_layerScaleIncrement /= m_scaleFactor;
            }
            else
            {
                m_layerScaleIncrement *= m_scaleFactor;
            }

            // The field changes even when no dialog is open, so the next EditLayer passes the
            // adjusted step on.
            if (m_imageLayerEditDialog != null)
            {
                m_imageLayerEditDialog.LayerScaleIncrement = m_layerScaleIncrement;
            }
        }

        private void RenderControl_MouseDown(object sender, MouseEventArgs e)
        {
            if (IsFitting)
            {
                // The renderer converts the control's pixel location before the point is recorded.
                var position = m_renderer.GetMousePosition(e.Location);
                MouseDown(position);
            }
        }

        private void ImageLayerEditDialog_OpacityTrackBarScroll(object sender, ValueEventArgs<float> e)
        {
            // The trackbar runs from 0 to 255 and layer opacity from 0 to 1; for example, 128
            // gives about 0.502.
            m_imageLayer.Opacity = e.Value / 255f;

            UpdateScreen();
        }

        private void SetOpacityTrackBarValue(float opacity)
        {
            // This is the inverse of the trackbar mapping, rounded. Opacity 0.5 gives 127.5, which
            // Convert.ToInt32 rounds to the even value 128.
            int trackBarValue = Convert.ToInt32(opacity * 255);
            m_imageLayerEditDialog.OpacityTrackBarValue = trackBarValue;

        }

        private void EditDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!IsEdited())
            {
                return;
            }

            // Yes saves and lets the dialog close. Cancel keeps the dialog open. No closes it
            // without saving and without restoring the baseline, so the changes stay on the layer
            // object.
            switch (DialogBoxHelper.Show(() => MessageBox.Show("You have unsaved changes.\r\nWould You like to save your changes?", "Edit Image Layer", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question), PopupWindowType.Form))
            {
                case DialogResult.Cancel:
                    e.Cancel = true;
                    break;
                case DialogResult.Yes:
                    Save();
                    break;
            }
        }

        private void Save()
        {
            m_boardController.SaveImageLayer(m_imageLayer);
            // The layer is marked non-temporary only after the board controller has been asked to
            // save it.
            m_imageLayer.IsTemporary = false;
        }

        private void SaveClick(object sender, EventArgs e)
        {
            Save();
            // Moving the baseline to the saved values makes IsEdited false, so Reset becomes
            // disabled and a later close does not prompt.
            m_uneditedTransform = m_imageLayer.Transform;
            m_uneditedOpacity = m_imageLayer.Opacity;
            UpdateButtons();
        }

        private void ResetClick(object sender, EventArgs e)
        {
            m_imageLayer.Transform = m_uneditedTransform;
            m_imageLayer.Opacity = m_uneditedOpacity;
            // Assigning the opacity does not move the trackbar, so the trackbar is set here to
            // match.
            SetOpacityTrackBarValue(m_uneditedOpacity);
            UpdateButtons();
            m_boardController.RedrawLayout();
        }

        private void StartFitToBoundsClick(object sender, EventArgs e)
        {
            IsFitting = true;
            // Restarting at step 1 means any points collected earlier are overwritten by the new
            // clicks.
            m_fitToBoundsStep = 1;
            SetFitToBoundsText();
        }

        private void EditDialog_FormClosed(object sender, EventArgs e)
        {
            UnRegisterEvents();
            // Clears the fitting flag so that later render-control clicks are not recorded.
            IsFitting = false;
            FormClosed?.Invoke(sender, m_imageLayer);
        }

        private void UpdateButtons()
        {
            // When nothing differs from the baseline, Reset is disabled and focus moves to the
            // close button.
            m_imageLayerEditDialog.ResetButtonEnabled = IsEdited();
            if (!IsEdited())
            {
                m_imageLayerEditDialog.CloseButtonFocus();
            }
        }

        private void UpdateScreen()
        {
            UpdateButtons();
            m_boardController.RedrawLayout();
        }

        private void Rotate(float angle)
        {
            m_imageLayer.Rotate(angle);
            UpdateScreen();
        }

        private void RotateAntiClockwiseClick(object sender, EventArgs e)
        {
            var angle = m_imageLayerEditDialog.RotationAngle;
            // The dialog's angle is used as-is for anticlockwise and negated for clockwise, so the
            // layer's Rotate treats positive angles as anticlockwise.
            Rotate(angle);
        }

        private void RotateClockwiseClick(object sender, EventArgs e)
        {
            var angle = m_imageLayerEditDialog.RotationAngle;
            Rotate(-angle);
        }

        private void FlipVerticalClick(object sender, EventArgs e)
        {
            m_imageLayer.FlipVertical();
            UpdateScreen();
        }

        private void FlipHorizontalClick(object sender, EventArgs e)
        {
            m_imageLayer.FlipHorizontal();
            UpdateScreen();
        }

        private void UpClick(object sender, EventArgs e)
        {
            m_imageLayer.MoveUp(m_imageLayerEditDialog.TranslateAmount);
            UpdateScreen();
        }

        private void DownClick(object sender, EventArgs e)
        {
            m_imageLayer.MoveDown(m_imageLayerEditDialog.TranslateAmount);
            UpdateScreen();
        }

        private void LeftClick(object sender, EventArgs e)
        {
            m_imageLayer.MoveLeft(m_imageLayerEditDialog.TranslateAmount);
            UpdateScreen();
        }

        private void RightClick(object sender, EventArgs e)
        {
            m_imageLayer.MoveRight(m_imageLayerEditDialog.TranslateAmount);
            UpdateScreen();
        }

        private void ScaleXValueChanged(object sender, ImageScaleEventArgs e)
        {
            // The layer receives a relative factor rather than an absolute scale. Going from 1.0
            // to 1.2 passes 1.2, and then going from 1.2 to 1.44 passes 1.2 again.
            m_imageLayer.SetXScale(e.CurrentScaleValue / e.PreviousScaleValue);
            UpdateScreen();
        }

        private void ScaleYValueChanged(object sender, ImageScaleEventArgs e)
        {
            m_imageLayer.SetYScale(e.CurrentScaleValue / e.PreviousScaleValue);
            UpdateScreen();
        }

        private void MouseDown(SharpDX.Vector2 position)
        {
            // Step N stores the Nth click in slot N minus 1.
            points[m_fitToBoundsStep - 1] = position;

            // After the fourth click, fitting ends and the step returns to 0, which shows the idle
            // prompt again.
            if (m_fitToBoundsStep == points.Length)
            {
                IsFitting = false;
                m_fitToBoundsStep = 0;
                // FitToBounds receives the two image points first, followed by the two board
                // points in the same order.
                m_imageLayer.FitToBounds(points[0], points[2], points[1], points[3]);
                // The fit has already changed the layer's scale, so the dialog's scale inputs are
                // put back to their defaults.
                SetDefaultScaleValues();
                UpdateScreen();

            }
            else
            {
                m_fitToBoundsStep += 1;
            }

            SetFitToBoundsText();
        }

        private void SetDefaultScaleValues()
        {
            // The scale handlers are detached while the defaults are set, so any value-changed
            // events raised by that reset do not rescale the newly fitted layer.
            m_imageLayerEditDialog.ScaleXValueChanged -= ScaleXValueChanged;
            m_imageLayerEditDialog.ScaleYValueChanged -= ScaleYValueChanged;
            m_imageLayerEditDialog.SetDefaultScaleValues();
            m_imageLayerEditDialog.ScaleYValueChanged += ScaleYValueChanged;
            m_imageLayerEditDialog.ScaleXValueChanged += ScaleXValueChanged;
        }
    }
}
