using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Autofac;

using MELMELIA.Common;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// This interface provide the ability to manipulate a status strip component in a 
    /// decoupled manner.
    /// </summary>
    public interface IStatusStripController
    {
        /// <summary>
        /// Set the status strip component used.
        /// </summary>
        /// <param name="statusStrip">
        /// The status strip component to set.
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Thrown when the status strip can be set only once.
        /// </exception>
        void SetStrip(StatusStrip statusStrip);

        /// <summary>
        /// Set the text of the status label.
        /// </summary>
        /// <param name="statusText">
        /// The new status label text.
        /// </param>
        void SetStatusText(string statusText);

        /// <summary>
        /// As per base, but also allows you to include an image.
        /// </summary>
        /// <param name="image"></param>
        /// <param name="statusText"></param>
        void SetStatusText(Image image, string statusText);

        /// <summary>
        /// Set whether the error flag is on or not.
        /// </summary>
        /// <param name="error">
        /// When <c>true</c> displays the status label text in red.
        /// When <c>false</c> displays the status label text in black.
        /// </param>
        void SetError(bool error);

        /// <summary>
        /// Clears both the status label text and status error flag.
        /// </summary>
        void ClearStatus();

        /// <summary>
        /// Set the running state label to the passed value.
        /// </summary>
        /// <param name="runningState">
        /// The running state text to set.
        /// </param>
        /// <param name="image">
        /// The image to use.
        /// </param>
        void SetRunningState(string runningState, Bitmap image);

        /// <summary>
        /// Clears and hides the running state label.
        /// </summary>
        void ClearRunningState();

        /// <summary>
        /// Makes the progress bar visible with animation enabled, allowing for any background
        /// thread to run at a good rate.
        /// </summary>
        /// <param name="visible"></param>
        void SetProgressBarVisible(bool visible);

        /// <summary>
        /// Set the building state label to the passed value
        /// </summary>
        /// <param name="buildingState">
        /// The building state text to set
        /// </param>
        void SetBuildingState(string buildingState);
    }

    /// <summary>
    /// Status Strip Controller.
    /// 
    /// Allows control of the status strip displayed at the bottom of the application
    /// </summary>
    [Lifetime(Lifetime.SingleInstance)]
    public class StatusStripController : IStatusStripController
    {
        /// <summary>
        /// The items are set up here, before any strip is attached, so they can be updated safely
        /// before SetStrip. The running-state label starts hidden.
        /// </summary>
        public StatusStripController()
        {
            InitialiseStatusLabel();
            InitialiseProgressBar();
            InitialiseRunningStateStatusLabel();
            InitialiseBuildingStateStatusLabel();
            ClearRunningState();
        }

        /// <summary>
        /// Can be called only once. The items are added in the order running state, status text,
        /// progress bar, building state, which sets their order on the strip from left to right.
        /// </summary>
        public void SetStrip(StatusStrip statusStrip)
        {
            if(m_statusStrip != null)
            {
                throw new InvalidOperationException("Cannot change status strip once set");
            }

            m_statusStrip = Guard.AgainstNull(statusStrip, nameof(statusStrip));
            m_statusStrip.Items.AddRange(new ToolStripItem[]
            {
                m_runningStateStatusLabel,
                m_statusLabel,
                m_statusProgressBar,
                m_buildingStateStatusLabel,
            });
        }

        public void SetStatusText(string statusText)
        {
            SetStatusText(null, statusText);
        }
        /// <summary>
        /// A null image removes any image shown before, which is what the text-only overload relies
        /// on.
        /// </summary>
        public virtual void SetStatusText(Image image, string statusText)
        {
            m_statusLabel.Text  = statusText;
            m_statusLabel.Image = image;
        }

        public void SetError(bool error)
        {
            m_error = error;
            m_statusLabel.ForeColor = m_error ? Color.Red : Color.Black;
        }

        /// <summary>
        /// Resets the text, the image and the error colour together.
        /// </summary>
        public void ClearStatus()
        {
            SetStatusText(null, "");
            SetError(false);
        }

        public void SetRunningState(string runningState, Bitmap image)
        {
            m_runningStateStatusLabel.Text = runningState;
            m_runningStateStatusLabel.Image = image;
            m_runningStateStatusLabel.Visible = true;
        }

        public void ClearRunningState()
        {
            m_runningStateStatusLabel.Text = string.Empty;
            m_runningStateStatusLabel.Image = null;
            m_runningStateStatusLabel.Visible = false;
        }
 
        public void SetProgressBarVisible(bool visible)
        {
            m_statusProgressBar.Visible = visible;
        }
        public void SetBuildingState(string buildingState)
        {
            m_buildingStateStatusLabel.Text = buildingState;
        }

        private void InitialiseRunningStateStatusLabel()
        {
            m_runningStateStatusLabel.BorderSides = ToolStripStatusLabelBorderSides.Right;
            m_runningStateStatusLabel.BorderStyle = Border3DStyle.Etched;
            m_runningStateStatusLabel.Padding     = new Padding(0, 0, 12, 0);
            m_runningStateStatusLabel.Size        = new Size(65, 19);
            m_runningStateStatusLabel.Text        = "STATUS";
            m_runningStateStatusLabel.TextAlign   = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// The marquee style shows activity without a measured value; the bar is hidden until
        /// SetProgressBarVisible is called.
        /// </summary>
        private void InitialiseProgressBar()
        {
            m_statusProgressBar.MarqueeAnimationSpeed = 30;
            m_statusProgressBar.Size = new Size(100, 18);
            m_statusProgressBar.Style = ProgressBarStyle.Marquee;
            m_statusProgressBar.Visible = false;
        }

        private void InitialiseStatusLabel()
        {
            m_statusLabel.Padding = new Padding(12, 0, 0, 0);
            m_statusLabel.Size    = new Size(142, 19);
        }

        /// <summary>
        /// Spring makes this label take up the remaining width, and its text is aligned to the
        /// right so it sits at the right edge of the strip.
        /// </summary>
        private void InitialiseBuildingStateStatusLabel()
        {
            m_buildingStateStatusLabel.Padding = new Padding(12, 0, 0, 0);
            m_buildingStateStatusLabel.Size = new Size(142, 19);
            m_buildingStateStatusLabel.Spring = true;
            m_buildingStateStatusLabel.TextAlign = ContentAlignment.MiddleRight;
        }
        
        private readonly ToolStripStatusLabel m_runningStateStatusLabel = new ToolStripStatusLabel();
        private readonly ToolStripStatusLabel m_statusLabel             = new ToolStripStatusLabel();
        private readonly ToolStripProgressBar m_statusProgressBar       = new ToolStripProgressBar();
        private readonly ToolStripStatusLabel m_buildingStateStatusLabel = new ToolStripStatusLabel();

        private bool      m_error;
        private StatusStrip m_statusStrip;
    }
}
