/*
 * A modal dialog for editing the debug settings of the connection test. The constructor copies the
 * project's current DebugSettingsInfo into the controls through the Settings setter, and reading
 * Settings builds a new DebugSettingsInfo from the controls' state. Two CheckedChanged handlers
 * make the seed box and the "starting after test" box editable only while their checkboxes are
 * ticked. The OK and Cancel buttons return their DialogResult, so the caller decides whether to
 * read Settings back.
 */
using System;
using System.Windows.Forms;

using MELMELIA.Help;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.ConnectionTest;
using MELMELIA.ProjectClasses.Developer;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs
{
    [HelpTopic(Topic = "reference/screens/debugconnectiontestscreen.html", AppId = AppId.XJDeveloper)]
    [HelpTopic("screens/debugconnectiontestscreen.html")]
    public class DebugConnTestSettingsDialog : XJDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Panel m_panelDebug;
        private XJPanel developerPanel8;
        private XJTextBox textBox8;
        private XJTextBox textBox7;
        private XJTextBox m_textBoxDebugRandomSeed;
        private Label label7;
        private CheckBox m_checkBoxDebugRandom;
        private XJPanel developerPanel7;
        private XJTextBox textBox5;
        private CheckBox m_checkBoxDebugWaitForKeypress;
        private XJPanel developerPanel6;
        private Panel panel8;
        private RadioButton m_radioButtonDebugDirectionBackwards;
        private RadioButton m_radioButtonDebugDirectionForward;
        private XJTextBox textBox4;
        private Label label4;
        private Button m_buttonCancel;
        private Button m_buttonOK;
        private Button m_helpBtn;
        private XJPanel developerPanel9;
        private CheckBox m_checkBoxDebugTestAllDrivers;
        private XJTextBox textBox1;
        private XJTextBox m_textBoxKeypressFromNo;
        private Label m_labelFromTestNo;
        private XJPanel developerPanel5;
        private Label label6;
        private Label label5;
        private CheckBox m_checkBoxStep6;
        private CheckBox m_checkBoxStep5;
        private CheckBox m_checkBoxStep4;
        private CheckBox m_checkBoxStep3;
        private CheckBox m_checkBoxStep2;
        private CheckBox m_checkBoxStep1;
        private XJTextBox xjTextBox1;

        /// <summary>
        /// The settings parameter is the form layout settings passed to the base dialog, not the
        /// debug settings, which come from state.
        /// </summary>
        public DebugConnTestSettingsDialog( IProjectState state, IFormLayoutSettings settings ) : base( settings )
        {
            // This must run before Settings is assigned, because the setter writes straight into
            // controls that InitializeComponent creates.
            InitializeComponent();

            Settings = state.DeveloperProject.DebugSettingsInfo;
        }

        /// <summary>
        /// Returns the details of the current model for the dialog
        /// </summary>
        public DebugSettingsInfo Settings
        {
            get
            {
                // If the seed text does not parse, TryParse leaves seed at 0, so an empty or
                // invalid seed box yields RandomSeed 0 rather than an error.
                uint seed;
                // Ignore error this might cause.
                GetDebugRandom_Seed( out seed );

                DebugSettingsInfo settings = new DebugSettingsInfo {
                    IsDirectionForwards = DebugForwards,
                    IsRandom = GetDebugRandom_State(),
                    WaitForKeypress = WaitForKeypress,
                    WaitForKeypressTestNo = WaitForKeypressFromTestNo,
                    TestUsingAllDrivers = UseAllDrivers,
                    RandomSeed = seed,
                    SelectedProfileName = SelectedProfileName,
                    EnabledSteps = 0
                };

                settings.EnabledSteps |= m_checkBoxStep6.Checked? NetTestStep.Step6_HiZHigh : NetTestStep.None;
                settings.EnabledSteps |= m_checkBoxStep5.Checked? NetTestStep.Step5_HiZLow : NetTestStep.None;
                settings.EnabledSteps |= m_checkBoxStep4.Checked? NetTestStep.Step4_LowHiZ : NetTestStep.None;
                settings.EnabledSteps |= m_checkBoxStep3.Checked? NetTestStep.Step3_HighLow : NetTestStep.None;
                settings.EnabledSteps |= m_checkBoxStep2.Checked? NetTestStep.Step2_LowHigh : NetTestStep.None;
                settings.EnabledSteps |= m_checkBoxStep1.Checked? NetTestStep.Step1_HiZLow : NetTestStep.None;

                return settings;
            }
            set
            {
                DebugForwards = value.IsDirectionForwards;
                WaitForKeypress = value.WaitForKeypress;
                WaitForKeypressFromTestNo = value.WaitForKeypressTestNo;
                UseAllDrivers = value.TestUsingAllDrivers;
                // When IsRandom is false the seed box is cleared, so reading Settings later
                // reports seed 0 whatever value was stored.
                SetDebugRandom( value.IsRandom, value.RandomSeed );
                SelectedProfileName = value.SelectedProfileName;

                // Each box is ticked when its flag bit is set, so the get and set mappings must
                // stay paired flag for flag.
                m_checkBoxStep1.Checked = (value.EnabledSteps & NetTestStep.Step1_HiZLow) != 0;
                m_checkBoxStep2.Checked = (value.EnabledSteps & NetTestStep.Step2_LowHigh) != 0;
                m_checkBoxStep3.Checked = (value.EnabledSteps & NetTestStep.Step3_HighLow) != 0;
                m_checkBoxStep4.Checked = (value.EnabledSteps & NetTestStep.Step4_LowHiZ) != 0;
                m_checkBoxStep5.Checked = (value.EnabledSteps & NetTestStep.Step5_HiZLow) != 0;
                m_checkBoxStep6.Checked = (value.EnabledSteps & NetTestStep.Step6_HiZHigh) != 0;
            }
        }

        private bool WaitForKeypress
        {
            get { return m_checkBoxDebugWaitForKeypress.Checked; }
            set { m_checkBoxDebugWaitForKeypress.Checked = value; }
        }

        /// <summary>
        /// Reading returns 0 when the text is empty, non-numeric, negative or above
        /// UInt32.MaxValue, because TryParse fails and leaves result at 0.
        /// </summary>
        private uint WaitForKeypressFromTestNo
        {
            get
            {
                uint result;
                UInt32.TryParse( m_textBoxKeypressFromNo.Text, out result );

                return result;
            }
            set
            {
                m_textBoxKeypressFromNo.Text = value.ToString();
            }
        }

        private bool UseAllDrivers
        {
            get { return m_checkBoxDebugTestAllDrivers.Checked; }
            set { m_checkBoxDebugTestAllDrivers.Checked = value; }
        }

        private bool DebugForwards
        {
            get { return m_radioButtonDebugDirectionForward.Checked; }
            set
            {
                // Both radio buttons are set explicitly, so passing false checks Backwards rather
                // than leaving neither option checked.
                m_radioButtonDebugDirectionForward.Checked = value;
                m_radioButtonDebugDirectionBackwards.Checked = !value;
            }
        }

        /// <summary>
        /// No control shows this value; it only carries the name from the Settings setter back out
        /// through the getter, so it survives a round trip unchanged.
        /// </summary>
        private string SelectedProfileName
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the random state and seed.
        /// </summary>
        private void SetDebugRandom( bool random, uint seed )
        {
            m_checkBoxDebugRandom.Checked = random;
            // An empty seed box pairs with the read-only state that the CheckedChanged handler
            // applies when the box is unticked.
            m_textBoxDebugRandomSeed.Text = random ? seed.ToString() : "";
        }

        private bool GetDebugRandom_State()
        {
            return m_checkBoxDebugRandom.Checked;
        }

        private bool GetDebugRandom_Seed( out uint seed )
        {
            return UInt32.TryParse( m_textBoxDebugRandomSeed.Text, out seed );
        }

        private void m_checkBoxDebugRandom_CheckedChanged( object sender, System.EventArgs e )
        {
            // The designer starts this box as ReadOnly. Setting Checked to false on a box that is
            // already unticked does not raise this event, so the box stays read-only.
            m_textBoxDebugRandomSeed.ReadOnly = !m_checkBoxDebugRandom.Checked;
        }

        private void m_helpBtn_Click( object sender, System.EventArgs e )
        {
            this.HandleHelp();
        }

        private void m_checkBoxDebugWaitForKeypress_CheckedChanged( object sender, System.EventArgs e )
        {
            // The keypress test number can be edited only while waiting for a keypress is enabled;
            // the value is still read and saved when it is disabled.
            m_textBoxKeypressFromNo.ReadOnly = !m_checkBoxDebugWaitForKeypress.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here; the child controls belong to the form
            // and are released by base.Dispose.
            if( disposing )
            {
                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( DebugConnTestSettingsDialog ) );
            this.m_panelDebug = new System.Windows.Forms.Panel();
            this.developerPanel8 = new MELMELIA.Controls.XJPanel();
            this.textBox8 = new MELMELIA.Controls.XJTextBox();
            this.textBox7 = new MELMELIA.Controls.XJTextBox();
            this.m_textBoxDebugRandomSeed = new MELMELIA.Controls.XJTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.m_checkBoxDebugRandom = new System.Windows.Forms.CheckBox();
            this.developerPanel9 = new MELMELIA.Controls.XJPanel();
            this.textBox1 = new MELMELIA.Controls.XJTextBox();
            this.m_checkBoxDebugTestAllDrivers = new System.Windows.Forms.CheckBox();
            this.developerPanel7 = new MELMELIA.Controls.XJPanel();
            this.m_textBoxKeypressFromNo = new MELMELIA.Controls.XJTextBox();
            this.m_labelFromTestNo = new System.Windows.Forms.Label();
            this.textBox5 = new MELMELIA.Controls.XJTextBox();
            this.m_checkBoxDebugWaitForKeypress = new System.Windows.Forms.CheckBox();
            this.developerPanel6 = new MELMELIA.Controls.XJPanel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.m_radioButtonDebugDirectionBackwards = new System.Windows.Forms.RadioButton();
            this.m_radioButtonDebugDirectionForward = new System.Windows.Forms.RadioButton();
            this.textBox4 = new MELMELIA.Controls.XJTextBox();
            this.developerPanel5 = new MELMELIA.Controls.XJPanel();
            this.xjTextBox1 = new MELMELIA.Controls.XJTextBox();
            this.m_checkBoxStep6 = new System.Windows.Forms.CheckBox();
            this.m_checkBoxStep5 = new System.Windows.Forms.CheckBox();
            this.m_checkBoxStep4 = new System.Windows.Forms.CheckBox();
            this.m_checkBoxStep3 = new System.Windows.Forms.CheckBox();
            this.m_checkBoxStep2 = new System.Windows.Forms.CheckBox();
            this.m_checkBoxStep1 = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_buttonCancel = new System.Windows.Forms.Button();
            this.m_buttonOK = new System.Windows.Forms.Button();
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.m_panelDebug.SuspendLayout();
            this.developerPanel8.ContentPanel.SuspendLayout();
            this.developerPanel8.SuspendLayout();
            this.developerPanel9.ContentPanel.SuspendLayout();
            this.developerPanel9.SuspendLayout();
            this.developerPanel7.ContentPanel.SuspendLayout();
            this.developerPanel7.SuspendLayout();
            this.developerPanel6.ContentPanel.SuspendLayout();
            this.developerPanel6.SuspendLayout();
            this.panel8.SuspendLayout();
            this.developerPanel5.ContentPanel.SuspendLayout();
            this.developerPanel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelDebug
            // 
            this.m_panelDebug.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_panelDebug.Controls.Add( this.developerPanel8 );
            this.m_panelDebug.Controls.Add( this.developerPanel9 );
            this.m_panelDebug.Controls.Add( this.developerPanel7 );
            this.m_panelDebug.Controls.Add( this.developerPanel6 );
            this.m_panelDebug.Controls.Add( this.developerPanel5 );
            this.m_panelDebug.Controls.Add( this.label4 );
            this.m_panelDebug.Location = new System.Drawing.Point( 0, -1 );
            this.m_panelDebug.Name = "m_panelDebug";
            this.m_panelDebug.Size = new System.Drawing.Size( 690, 630 );
            this.m_panelDebug.TabIndex = 4;
            // 
            // developerPanel8
            // 
            // 
            // developerPanel8.ContentPanel
            // 
            this.developerPanel8.ContentPanel.Controls.Add( this.textBox8 );
            this.developerPanel8.ContentPanel.Controls.Add( this.textBox7 );
            this.developerPanel8.ContentPanel.Controls.Add( this.m_textBoxDebugRandomSeed );
            this.developerPanel8.ContentPanel.Controls.Add( this.label7 );
            this.developerPanel8.ContentPanel.Controls.Add( this.m_checkBoxDebugRandom );
            this.developerPanel8.ContentPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.developerPanel8.ContentPanel.Location = new System.Drawing.Point( 0, 22 );
            this.developerPanel8.ContentPanel.Name = "ContentPanel";
            this.developerPanel8.ContentPanel.Size = new System.Drawing.Size( 690, 125 );
            this.developerPanel8.ContentPanel.TabIndex = 1;
            this.developerPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.developerPanel8.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.SubHeader;
            this.developerPanel8.HeaderText = "Random";
            this.developerPanel8.Location = new System.Drawing.Point( 0, 445 );
            this.developerPanel8.Name = "developerPanel8";
            this.developerPanel8.Size = new System.Drawing.Size( 690, 185 );
            this.developerPanel8.TabIndex = 5;
            // 
            // textBox8
            // 
            this.textBox8.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBox8.Location = new System.Drawing.Point( 246, 63 );
            this.textBox8.Multiline = true;
            this.textBox8.Name = "textBox8";
            this.textBox8.ReadOnly = true;
            this.textBox8.Size = new System.Drawing.Size( 364, 49 );
            this.textBox8.TabIndex = 4;
            this.textBox8.TabStop = false;
            this.textBox8.Text = "Used to seed the random number generator. This is used so that the user can reprod" +
                "uce previous problems.";
            // 
            // textBox7
            // 
            this.textBox7.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBox7.Location = new System.Drawing.Point( 246, 7 );
            this.textBox7.Multiline = true;
            this.textBox7.Name = "textBox7";
            this.textBox7.ReadOnly = true;
            this.textBox7.Size = new System.Drawing.Size( 364, 51 );
            this.textBox7.TabIndex = 3;
            this.textBox7.TabStop = false;
            this.textBox7.Text = resources.GetString( "textBox7.Text" );
            // 
            // m_textBoxDebugRandomSeed
            // 
            this.m_textBoxDebugRandomSeed.Location = new System.Drawing.Point( 46, 63 );
            this.m_textBoxDebugRandomSeed.Name = "m_textBoxDebugRandomSeed";
            this.m_textBoxDebugRandomSeed.ReadOnly = true;
            this.m_textBoxDebugRandomSeed.Size = new System.Drawing.Size( 100, 20 );
            this.m_textBoxDebugRandomSeed.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 5, 66 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 35, 13 );
            this.label7.TabIndex = 1;
            this.label7.Text = "Seed:";
            // 
            // m_checkBoxDebugRandom
            // 
            this.m_checkBoxDebugRandom.AutoSize = true;
            this.m_checkBoxDebugRandom.Location = new System.Drawing.Point( 12, 9 );
            this.m_checkBoxDebugRandom.Name = "m_checkBoxDebugRandom";
            this.m_checkBoxDebugRandom.Size = new System.Drawing.Size( 162, 17 );
            this.m_checkBoxDebugRandom.TabIndex = 0;
            this.m_checkBoxDebugRandom.Text = "Use random setting algorithm";
            this.m_checkBoxDebugRandom.UseVisualStyleBackColor = true;
            this.m_checkBoxDebugRandom.CheckedChanged += new System.EventHandler( this.m_checkBoxDebugRandom_CheckedChanged );
            // 
            // developerPanel9
            // 
            // 
            // developerPanel9.ContentPanel
            // 
            this.developerPanel9.ContentPanel.Controls.Add( this.textBox1 );
            this.developerPanel9.ContentPanel.Controls.Add( this.m_checkBoxDebugTestAllDrivers );
            this.developerPanel9.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.developerPanel9.ContentPanel.Location = new System.Drawing.Point( 0, 22 );
            this.developerPanel9.ContentPanel.Name = "ContentPanel";
            this.developerPanel9.ContentPanel.Size = new System.Drawing.Size( 690, 45 );
            this.developerPanel9.ContentPanel.TabIndex = 1;
            this.developerPanel9.Dock = System.Windows.Forms.DockStyle.Top;
            this.developerPanel9.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.SubHeader;
            this.developerPanel9.HeaderText = "Test all drivers";
            this.developerPanel9.Location = new System.Drawing.Point( 0, 378 );
            this.developerPanel9.Name = "developerPanel9";
            this.developerPanel9.Size = new System.Drawing.Size( 690, 67 );
            this.developerPanel9.TabIndex = 4;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point( 246, 7 );
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size( 364, 20 );
            this.textBox1.TabIndex = 6;
            this.textBox1.TabStop = false;
            this.textBox1.Text = "If set, the test will set each net from each available driver pin in turn.";
            // 
            // m_checkBoxDebugTestAllDrivers
            // 
            this.m_checkBoxDebugTestAllDrivers.AutoSize = true;
            this.m_checkBoxDebugTestAllDrivers.Location = new System.Drawing.Point( 12, 9 );
            this.m_checkBoxDebugTestAllDrivers.Name = "m_checkBoxDebugTestAllDrivers";
            this.m_checkBoxDebugTestAllDrivers.Size = new System.Drawing.Size( 111, 17 );
            this.m_checkBoxDebugTestAllDrivers.TabIndex = 0;
            this.m_checkBoxDebugTestAllDrivers.Text = "Test all driver pins";
            this.m_checkBoxDebugTestAllDrivers.UseVisualStyleBackColor = true;
            // 
            // developerPanel7
            // 
            // 
            // developerPanel7.ContentPanel
            // 
            this.developerPanel7.ContentPanel.Controls.Add( this.m_textBoxKeypressFromNo );
            this.developerPanel7.ContentPanel.Controls.Add( this.m_labelFromTestNo );
            this.developerPanel7.ContentPanel.Controls.Add( this.textBox5 );
            this.developerPanel7.ContentPanel.Controls.Add( this.m_checkBoxDebugWaitForKeypress );
            this.developerPanel7.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.developerPanel7.ContentPanel.Location = new System.Drawing.Point( 0, 22 );
            this.developerPanel7.ContentPanel.Name = "ContentPanel";
            this.developerPanel7.ContentPanel.Size = new System.Drawing.Size( 690, 62 );
            this.developerPanel7.ContentPanel.TabIndex = 1;
            this.developerPanel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.developerPanel7.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.SubHeader;
            this.developerPanel7.HeaderText = "Wait";
            this.developerPanel7.Location = new System.Drawing.Point( 0, 294 );
            this.developerPanel7.Name = "developerPanel7";
            this.developerPanel7.Size = new System.Drawing.Size( 690, 84 );
            this.developerPanel7.TabIndex = 3;
            // 
            // m_textBoxKeypressFromNo
            // 
            this.m_textBoxKeypressFromNo.Location = new System.Drawing.Point( 127, 30 );
            this.m_textBoxKeypressFromNo.Name = "m_textBoxKeypressFromNo";
            this.m_textBoxKeypressFromNo.ReadOnly = true;
            this.m_textBoxKeypressFromNo.Size = new System.Drawing.Size( 100, 20 );
            this.m_textBoxKeypressFromNo.TabIndex = 3;
            // 
            // m_labelFromTestNo
            // 
            this.m_labelFromTestNo.AutoSize = true;
            this.m_labelFromTestNo.Location = new System.Drawing.Point( 15, 33 );
            this.m_labelFromTestNo.Name = "m_labelFromTestNo";
            this.m_labelFromTestNo.Size = new System.Drawing.Size( 90, 13 );
            this.m_labelFromTestNo.TabIndex = 2;
            this.m_labelFromTestNo.Text = "Starting after test:";
            // 
            // textBox5
            // 
            this.textBox5.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBox5.Location = new System.Drawing.Point( 246, 7 );
            this.textBox5.Multiline = true;
            this.textBox5.Name = "textBox5";
            this.textBox5.ReadOnly = true;
            this.textBox5.Size = new System.Drawing.Size( 364, 46 );
            this.textBox5.TabIndex = 1;
            this.textBox5.TabStop = false;
            this.textBox5.Text = "Waits for the user to press a key after each net is set. This can be useful for t" +
                "racking down an increase in power consumption by stepping through until the incr" +
                "ease in current is seen.\r\n";
            // 
            // m_checkBoxDebugWaitForKeypress
            // 
            this.m_checkBoxDebugWaitForKeypress.AutoSize = true;
            this.m_checkBoxDebugWaitForKeypress.Location = new System.Drawing.Point( 16, 9 );
            this.m_checkBoxDebugWaitForKeypress.Name = "m_checkBoxDebugWaitForKeypress";
            this.m_checkBoxDebugWaitForKeypress.Size = new System.Drawing.Size( 108, 17 );
            this.m_checkBoxDebugWaitForKeypress.TabIndex = 0;
            this.m_checkBoxDebugWaitForKeypress.Text = "Wait for keypress";
            this.m_checkBoxDebugWaitForKeypress.UseVisualStyleBackColor = true;
            this.m_checkBoxDebugWaitForKeypress.CheckedChanged += new System.EventHandler( this.m_checkBoxDebugWaitForKeypress_CheckedChanged );
            // 
            // developerPanel6
            // 
            // 
            // developerPanel6.ContentPanel
            // 
            this.developerPanel6.ContentPanel.Controls.Add( this.panel8 );
            this.developerPanel6.ContentPanel.Controls.Add( this.textBox4 );
            this.developerPanel6.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.developerPanel6.ContentPanel.Location = new System.Drawing.Point( 0, 22 );
            this.developerPanel6.ContentPanel.Name = "ContentPanel";
            this.developerPanel6.ContentPanel.Size = new System.Drawing.Size( 690, 58 );
            this.developerPanel6.ContentPanel.TabIndex = 1;
            this.developerPanel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.developerPanel6.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.SubHeader;
            this.developerPanel6.HeaderText = "Direction";
            this.developerPanel6.Location = new System.Drawing.Point( 0, 214 );
            this.developerPanel6.Name = "developerPanel6";
            this.developerPanel6.Size = new System.Drawing.Size( 690, 80 );
            this.developerPanel6.TabIndex = 2;
            // 
            // panel8
            // 
            this.panel8.Controls.Add( this.m_radioButtonDebugDirectionBackwards );
            this.panel8.Controls.Add( this.m_radioButtonDebugDirectionForward );
            this.panel8.Location = new System.Drawing.Point( 12, 5 );
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size( 112, 49 );
            this.panel8.TabIndex = 12;
            // 
            // m_radioButtonDebugDirectionBackwards
            // 
            this.m_radioButtonDebugDirectionBackwards.AutoSize = true;
            this.m_radioButtonDebugDirectionBackwards.Location = new System.Drawing.Point( 4, 28 );
            this.m_radioButtonDebugDirectionBackwards.Name = "m_radioButtonDebugDirectionBackwards";
            this.m_radioButtonDebugDirectionBackwards.Size = new System.Drawing.Size( 78, 17 );
            this.m_radioButtonDebugDirectionBackwards.TabIndex = 1;
            this.m_radioButtonDebugDirectionBackwards.TabStop = true;
            this.m_radioButtonDebugDirectionBackwards.Text = "Backwards";
            this.m_radioButtonDebugDirectionBackwards.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonDebugDirectionForward
            // 
            this.m_radioButtonDebugDirectionForward.AutoSize = true;
            this.m_radioButtonDebugDirectionForward.Location = new System.Drawing.Point( 4, 4 );
            this.m_radioButtonDebugDirectionForward.Name = "m_radioButtonDebugDirectionForward";
            this.m_radioButtonDebugDirectionForward.Size = new System.Drawing.Size( 68, 17 );
            this.m_radioButtonDebugDirectionForward.TabIndex = 0;
            this.m_radioButtonDebugDirectionForward.TabStop = true;
            this.m_radioButtonDebugDirectionForward.Text = "Forwards";
            this.m_radioButtonDebugDirectionForward.UseVisualStyleBackColor = true;
            // 
            // textBox4
            // 
            this.textBox4.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.textBox4.Location = new System.Drawing.Point( 246, 5 );
            this.textBox4.Multiline = true;
            this.textBox4.Name = "textBox4";
            this.textBox4.ReadOnly = true;
            this.textBox4.Size = new System.Drawing.Size( 363, 49 );
            this.textBox4.TabIndex = 1;
            this.textBox4.TabStop = false;
            this.textBox4.Text = "Reverses the order that the nets are set in. Some conflicts may only be observed " +
                "when two nets are set in a particular order.";
            // 
            // developerPanel5
            // 
            // 
            // developerPanel5.ContentPanel
            // 
            this.developerPanel5.ContentPanel.Controls.Add( this.xjTextBox1 );
            this.developerPanel5.ContentPanel.Controls.Add( this.m_checkBoxStep6 );
            this.developerPanel5.ContentPanel.Controls.Add( this.m_checkBoxStep5 );
            this.developerPanel5.ContentPanel.Controls.Add( this.m_checkBoxStep4 );
            this.developerPanel5.ContentPanel.Controls.Add( this.m_checkBoxStep3 );
            this.developerPanel5.ContentPanel.Controls.Add( this.m_checkBoxStep2 );
            this.developerPanel5.ContentPanel.Controls.Add( this.m_checkBoxStep1 );
            this.developerPanel5.ContentPanel.Controls.Add( this.label6 );
            this.developerPanel5.ContentPanel.Controls.Add( this.label5 );
            this.developerPanel5.ContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.developerPanel5.ContentPanel.Location = new System.Drawing.Point( 0, 22 );
            this.developerPanel5.ContentPanel.Name = "ContentPanel";
            this.developerPanel5.ContentPanel.Size = new System.Drawing.Size( 690, 153 );
            this.developerPanel5.ContentPanel.TabIndex = 1;
            this.developerPanel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.developerPanel5.HeaderStyle = MELMELIA.Controls.HeaderStripStyle.SubHeader;
            this.developerPanel5.HeaderText = "Test Steps";
            this.developerPanel5.Location = new System.Drawing.Point( 0, 39 );
            this.developerPanel5.Name = "developerPanel5";
            this.developerPanel5.Size = new System.Drawing.Size( 690, 175 );
            this.developerPanel5.TabIndex = 0;
            // 
            // xjTextBox1
            // 
            this.xjTextBox1.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
            | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.xjTextBox1.Location = new System.Drawing.Point( 246, 46 );
            this.xjTextBox1.Multiline = true;
            this.xjTextBox1.Name = "xjTextBox1";
            this.xjTextBox1.ReadOnly = true;
            this.xjTextBox1.Size = new System.Drawing.Size( 363, 56 );
            this.xjTextBox1.TabIndex = 13;
            this.xjTextBox1.TabStop = false;
            this.xjTextBox1.Text = "Start with all steps enabled. When you know which step causes a problem you can g" +
                "et back to it quicker by disabling the preceding steps.";
            // 
            // m_checkBoxStep6
            // 
            this.m_checkBoxStep6.AutoSize = true;
            this.m_checkBoxStep6.Location = new System.Drawing.Point( 15, 131 );
            this.m_checkBoxStep6.Name = "m_checkBoxStep6";
            this.m_checkBoxStep6.Size = new System.Drawing.Size( 132, 17 );
            this.m_checkBoxStep6.TabIndex = 13;
            this.m_checkBoxStep6.Text = "Step 6: High to High-Z";
            this.m_checkBoxStep6.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxStep5
            // 
            this.m_checkBoxStep5.AutoSize = true;
            this.m_checkBoxStep5.Location = new System.Drawing.Point( 15, 108 );
            this.m_checkBoxStep5.Name = "m_checkBoxStep5";
            this.m_checkBoxStep5.Size = new System.Drawing.Size( 132, 17 );
            this.m_checkBoxStep5.TabIndex = 12;
            this.m_checkBoxStep5.Text = "Step 5: High-Z to High";
            this.m_checkBoxStep5.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxStep4
            // 
            this.m_checkBoxStep4.AutoSize = true;
            this.m_checkBoxStep4.Location = new System.Drawing.Point( 15, 85 );
            this.m_checkBoxStep4.Name = "m_checkBoxStep4";
            this.m_checkBoxStep4.Size = new System.Drawing.Size( 130, 17 );
            this.m_checkBoxStep4.TabIndex = 11;
            this.m_checkBoxStep4.Text = "Step 4: Low to High-Z";
            this.m_checkBoxStep4.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxStep3
            // 
            this.m_checkBoxStep3.AutoSize = true;
            this.m_checkBoxStep3.Location = new System.Drawing.Point( 15, 62 );
            this.m_checkBoxStep3.Name = "m_checkBoxStep3";
            this.m_checkBoxStep3.Size = new System.Drawing.Size( 120, 17 );
            this.m_checkBoxStep3.TabIndex = 10;
            this.m_checkBoxStep3.Text = "Step 3: High to Low";
            this.m_checkBoxStep3.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxStep2
            // 
            this.m_checkBoxStep2.AutoSize = true;
            this.m_checkBoxStep2.Location = new System.Drawing.Point( 15, 39 );
            this.m_checkBoxStep2.Name = "m_checkBoxStep2";
            this.m_checkBoxStep2.Size = new System.Drawing.Size( 120, 17 );
            this.m_checkBoxStep2.TabIndex = 9;
            this.m_checkBoxStep2.Text = "Step 2: Low to High";
            this.m_checkBoxStep2.UseVisualStyleBackColor = true;
            // 
            // m_checkBoxStep1
            // 
            this.m_checkBoxStep1.AutoSize = true;
            this.m_checkBoxStep1.Location = new System.Drawing.Point( 15, 16 );
            this.m_checkBoxStep1.Name = "m_checkBoxStep1";
            this.m_checkBoxStep1.Size = new System.Drawing.Size( 130, 17 );
            this.m_checkBoxStep1.TabIndex = 8;
            this.m_checkBoxStep1.Text = "Step 1: High-Z to Low";
            this.m_checkBoxStep1.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 9, 43 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 0, 13 );
            this.label6.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 9, 15 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 0, 13 );
            this.label5.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Location = new System.Drawing.Point( 0, 0 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 690, 39 );
            this.label4.TabIndex = 0;
            this.label4.Text = resources.GetString( "label4.Text" );
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // m_buttonCancel
            // 
            this.m_buttonCancel.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_buttonCancel.Location = new System.Drawing.Point( 604, 635 );
            this.m_buttonCancel.Name = "m_buttonCancel";
            this.m_buttonCancel.Size = new System.Drawing.Size( 75, 23 );
            this.m_buttonCancel.TabIndex = 1;
            this.m_buttonCancel.Text = "Cancel";
            this.m_buttonCancel.UseVisualStyleBackColor = true;
            // 
            // m_buttonOK
            // 
            this.m_buttonOK.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_buttonOK.Location = new System.Drawing.Point( 523, 635 );
            this.m_buttonOK.Name = "m_buttonOK";
            this.m_buttonOK.Size = new System.Drawing.Size( 75, 23 );
            this.m_buttonOK.TabIndex = 0;
            this.m_buttonOK.Text = "OK";
            this.m_buttonOK.UseVisualStyleBackColor = true;
            // 
            // m_helpBtn
            // 
            this.m_helpBtn.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.m_helpBtn.Location = new System.Drawing.Point( 12, 635 );
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpBtn.Size = new System.Drawing.Size( 75, 23 );
            this.m_helpBtn.TabIndex = 2;
            this.m_helpBtn.Text = "&Help";
            this.m_helpBtn.UseVisualStyleBackColor = true;
            this.m_helpBtn.Click += new System.EventHandler( this.m_helpBtn_Click );
            // 
            // DebugSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_buttonCancel;
            this.ClientSize = new System.Drawing.Size( 689, 666 );
            this.Controls.Add( this.m_helpBtn );
            this.Controls.Add( this.m_buttonOK );
            this.Controls.Add( this.m_buttonCancel );
            this.Controls.Add( this.m_panelDebug );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size( 642, 616 );
            this.Name = "DebugSettings";
            this.Text = "Debug Connection Test Settings";
            this.m_panelDebug.ResumeLayout( false );
            this.developerPanel8.ContentPanel.ResumeLayout( false );
            this.developerPanel8.ContentPanel.PerformLayout();
            this.developerPanel8.ResumeLayout( false );
            this.developerPanel9.ContentPanel.ResumeLayout( false );
            this.developerPanel9.ContentPanel.PerformLayout();
            this.developerPanel9.ResumeLayout( false );
            this.developerPanel7.ContentPanel.ResumeLayout( false );
            this.developerPanel7.ContentPanel.PerformLayout();
            this.developerPanel7.ResumeLayout( false );
            this.developerPanel6.ContentPanel.ResumeLayout( false );
            this.developerPanel6.ContentPanel.PerformLayout();
            this.developerPanel6.ResumeLayout( false );
            this.panel8.ResumeLayout( false );
            this.panel8.PerformLayout();
            this.developerPanel5.ContentPanel.ResumeLayout( false );
            this.developerPanel5.ContentPanel.PerformLayout();
            this.developerPanel5.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion

        private void m_textBoxDebugRandomSeed_TextChanged( object sender, EventArgs e )
        {

        }
    }
}
