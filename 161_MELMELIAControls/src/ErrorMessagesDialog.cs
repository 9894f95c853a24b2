using System;
using System.ComponentModel;
using System.Windows.Forms;
using MELMELIA.Collections;
using MELMELIA.Controls.Settings;
using MELMELIA.Errors;

namespace MELMELIA.Controls
{
	/// <summary>
	/// Custom dialog for presenting errors.
	/// </summary>
	public class ErrorMessagesDialog : XJDialog
	{
		/// <summary>
		/// The title of the form.
		/// </summary>
		public String Title
		{
			get => this.Text;
			set => this.Text = value;
		}

		/// <summary>
		/// The main message box.
		/// </summary>
		public String Message => m_errorMessagesControl.Message;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="title">The title to show on the main dialog box.</param>
		/// <param name="mainMessage">The first line of the message.</param>
		/// <param name="messages">The messages to show.</param>
		public ErrorMessagesDialog(String title, String mainMessage, System.Collections.Generic.IEnumerable<ErrorBase> messages)
			: base(new NullFormLayoutSettings())
		{
			Initialize(title);
			m_errorMessagesControl.Populate(mainMessage, messages);
		}

		/// <summary>
		/// Constructor. Use when just displaying a single error.
		/// </summary>
		/// <param name="title">The title to show on the main dialog box.</param>
		/// <param name="message">The messages to show.</param>
		public ErrorMessagesDialog(String title, String message)
			: base(new NullFormLayoutSettings())
		{
			Initialize(title);
			// The message becomes a single Error under an empty heading. Interpolation turns a
			// null message into an empty string.
			m_errorMessagesControl.Populate("", new Error($"{message}").Singleton());
		}

		private void Initialize(String title)
		{
			// This must run first because it creates m_errorMessagesControl and sets the default
			// caption "Error Messages", which the title then overrides.
			InitializeComponent();

			// A null or empty title keeps the default caption.
			if (!String.IsNullOrEmpty(title))
				Title = title;
		}

		/// <summary>
		/// Registers the error dialog as a handler for displaying error messages.
		/// </summary>
		public static void Register()
		{
			// Each call adds another subscription, so registering twice shows every report twice.
			// Pair each call with one Unregister.
			ErrorHelper.DisplayErrors += ErrorHelper_DisplayErrors;
		}

		/// <summary>
		/// Unregisters the error dialog as a handler for displaying error messages.
		/// </summary>
		public static void Unregister()
		{
			ErrorHelper.DisplayErrors -= ErrorHelper_DisplayErrors;
		}

		private static void ErrorHelper_DisplayErrors(Object sender, DisplayErrorsEventArgs e)
		{
			// ShowDialog blocks until the user closes the dialog. A form shown modally is not
			// disposed on close, so the using block releases it afterwards.
			using (var errorDialog = new ErrorMessagesDialog(e.Title, e.Message, e.Errors))
				errorDialog.ShowDialog(e.Owner);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel2 = new Panel();
			this.m_errorMessagesControl = new ErrorMessagesControl();
			Button m_buttonOk = new System.Windows.Forms.Button();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			//
			// m_buttonOk
			//
			m_buttonOk.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
			m_buttonOk.DialogResult = DialogResult.OK;
			m_buttonOk.Location = new System.Drawing.Point(277, 2);
			m_buttonOk.Name = "m_buttonOk";
			m_buttonOk.Size = new System.Drawing.Size(75, 23);
			m_buttonOk.TabIndex = 2;
			m_buttonOk.Text = "OK";
			m_buttonOk.UseVisualStyleBackColor = true;

			this.panel2.Controls.Add(m_buttonOk);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 236);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(364, 34);
			this.panel2.TabIndex = 6;
			//
			// m_errorMessagesControl
			//
			this.m_errorMessagesControl.Dock = DockStyle.Fill;
			this.m_errorMessagesControl.Location = new System.Drawing.Point(0, 0);
			this.m_errorMessagesControl.Name = "m_errorMessagesControl";
			this.m_errorMessagesControl.Size = new System.Drawing.Size(364, 236);
			this.m_errorMessagesControl.TabIndex = 7;
			//
			// ErrorMessagesDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = m_buttonOk;
			this.ClientSize = new System.Drawing.Size(364, 270);
			this.Controls.Add(this.m_errorMessagesControl);
			this.Controls.Add(this.panel2);
			this.Name = "ErrorMessagesDialog";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Error Messages";
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code

		/// <summary>
		/// The container for the controls.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel panel2;
		private ErrorMessagesControl m_errorMessagesControl;
	}
}
