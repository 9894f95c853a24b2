/*
 * Implements a Windows Forms "save as" dialog that collects a base directory, a project filename,
 * a keep-directory-structure option and a list of additional files. The two text boxes and the
 * checkbox are two-way bound to a SaveAsViewModel, and the grid shows the model's AdditionalFiles.
 * Button clicks and grid selection changes are passed straight through as events, and other code
 * enables or disables the Save, Remove and Restore buttons through properties. Validation errors
 * appear beside the filename or directory box through an ErrorProvider. The project-path label
 * wraps to the width of the filename box, and the splitter and dialog height grow by the height of
 * the extra lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.AppsCommon.PresentationLayer.Utils;
using MELMELIA.AppsCommon.PresentationLayer.ViewModels;
using MELMELIA.Common;
using MELMELIA.Controls;
using MELMELIA.Controls.Validation;
using MELMELIA.Help;

namespace MELMELIA.AppsCommon.PresentationLayer.Dialogs.SaveAs
{
    /// <summary>
    /// The help topic page is chosen by application id, so the two hosting applications open
    /// different help files for the same dialog.
    /// </summary>
    [HelpTopic("saveasdialog.html", AppId = AppId.Assembler)]
    [HelpTopic(@"reference/menus/filemenu/saveasdialog.html", AppId = AppId.Developer)]
    [Lifetime(Lifetime.InstancePerDependency)]
    public class SaveAsDialog : XJDialog, ISaveAsDialog
    {
        #region Constructors

        /// <summary>
        /// Holds the designer's splitter distance of 136, read after InitializeComponent.
        /// WrapProjectPath adds the extra wrapped height to this fixed base rather than to the
        /// current distance, so repeated resizes do not keep adding height.
        /// </summary>
        private readonly int m_initialSplitterDistance;

        public SaveAsDialog(IFormLayoutSettings layoutSettings, SaveAsViewModel saveAsViewModel) :
            base(layoutSettings)
        {
            InitializeComponent();

            // BindModel reads Model, so the model must be assigned before binding.
            Model = saveAsViewModel;
            BindModel();

            m_initialSplitterDistance = m_splitContainer.SplitterDistance;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The bindings are made once, in the constructor, so assigning a new Model afterwards does
        /// not rebind the controls.
        /// </summary>
        public SaveAsViewModel Model { get; set; }

        #endregion Properties

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private Button m_browseButton;
        private XJTextBox m_directoryTextBox;
        private Label m_directoryLabel;
        private Label m_filename_label;
        private XJTextBox m_filenameTextBox;
        private Button m_helpButton;
        private Button m_cancelButton;
        private Button m_saveButton;
        private ErrorProvider m_errorProvider;
        private Label m_additionalFilesLabel;
        private Button m_addFileButton;
        private Label m_labelInfo;
        private Label m_projectFilePath;
        private Label m_projectFilePathLabel;
        private Button m_removeButton;
        private DataGridView m_additionalFilesDataGridView;
        private GroupBox m_groupBox1;
        private GroupBox m_groupBox2;
        private Button m_restoreButton;
        private SplitContainer m_splitContainer;
        private CheckBox m_dirStructureCheckBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Panel1 is the fixed panel and the splitter cannot be dragged, so resizing the dialog
        /// changes only the additional-files panel. Code can still move the splitter, as
        /// WrapProjectPath does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_browseButton = new System.Windows.Forms.Button();
            this.m_directoryTextBox = new MELMELIA.Controls.XJTextBox();
            this.m_directoryLabel = new System.Windows.Forms.Label();
            this.m_filename_label = new System.Windows.Forms.Label();
            this.m_filenameTextBox = new MELMELIA.Controls.XJTextBox();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_saveButton = new System.Windows.Forms.Button();
            this.m_errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.m_addFileButton = new System.Windows.Forms.Button();
            this.m_additionalFilesLabel = new System.Windows.Forms.Label();
            this.m_labelInfo = new System.Windows.Forms.Label();
            this.m_projectFilePathLabel = new System.Windows.Forms.Label();
            this.m_projectFilePath = new System.Windows.Forms.Label();
            this.m_removeButton = new System.Windows.Forms.Button();
            this.m_additionalFilesDataGridView = new System.Windows.Forms.DataGridView();
            this.m_groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_dirStructureCheckBox = new System.Windows.Forms.CheckBox();
            this.m_groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_restoreButton = new System.Windows.Forms.Button();
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_additionalFilesDataGridView)).BeginInit();
            this.m_groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_browseButton
            // 
            this.m_browseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_browseButton.Location = new System.Drawing.Point(697, 13);
            this.m_browseButton.Name = "m_browseButton";
            this.m_browseButton.Size = new System.Drawing.Size(75, 26);
            this.m_browseButton.TabIndex = 2;
            this.m_browseButton.Text = "&Browse...";
            this.m_browseButton.UseVisualStyleBackColor = true;
            // 
            // m_directoryTextBox
            // 
            this.m_directoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_directoryTextBox.Location = new System.Drawing.Point(95, 17);
            this.m_directoryTextBox.Name = "m_directoryTextBox";
            this.m_directoryTextBox.Size = new System.Drawing.Size(596, 20);
            this.m_directoryTextBox.TabIndex = 1;
            // 
            // m_directoryLabel
            // 
            this.m_directoryLabel.AutoSize = true;
            this.m_directoryLabel.Location = new System.Drawing.Point(6, 20);
            this.m_directoryLabel.Name = "m_directoryLabel";
            this.m_directoryLabel.Size = new System.Drawing.Size(79, 13);
            this.m_directoryLabel.TabIndex = 0;
            this.m_directoryLabel.Text = "Base &Directory:";
            // 
            // m_filename_label
            // 
            this.m_filename_label.AutoSize = true;
            this.m_filename_label.Location = new System.Drawing.Point(6, 56);
            this.m_filename_label.Name = "m_filename_label";
            this.m_filename_label.Size = new System.Drawing.Size(88, 13);
            this.m_filename_label.TabIndex = 3;
            this.m_filename_label.Text = "Project &Filename:";
            // 
            // m_filenameTextBox
            // 
            this.m_filenameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_filenameTextBox.Location = new System.Drawing.Point(95, 53);
            this.m_filenameTextBox.Name = "m_filenameTextBox";
            this.m_filenameTextBox.Size = new System.Drawing.Size(677, 20);
            this.m_filenameTextBox.TabIndex = 4;
            // 
            // m_helpButton
            // 
            this.m_helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_helpButton.Location = new System.Drawing.Point(9, 391);
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.Size = new System.Drawing.Size(85, 23);
            this.m_helpButton.TabIndex = 6;
            this.m_helpButton.Text = "&Help";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_cancelButton
            // 
            this.m_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Location = new System.Drawing.Point(697, 391);
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_cancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_cancelButton.TabIndex = 8;
            this.m_cancelButton.Text = "&Cancel";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_saveButton
            // 
            this.m_saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_saveButton.Location = new System.Drawing.Point(607, 391);
            this.m_saveButton.Name = "m_saveButton";
            this.m_saveButton.Size = new System.Drawing.Size(84, 23);
            this.m_saveButton.TabIndex = 7;
            this.m_saveButton.Text = "&Save";
            this.m_saveButton.UseVisualStyleBackColor = true;
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.BlinkRate = 0;
            this.m_errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_addFileButton
            // 
            this.m_addFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_addFileButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_addFileButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_errorProvider.SetIconAlignment(this.m_addFileButton, System.Windows.Forms.ErrorIconAlignment.TopLeft);
            this.m_addFileButton.Image = global::MELMELIA.AppsCommon.Properties.Resources.add_code_file;
            this.m_addFileButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_addFileButton.Location = new System.Drawing.Point(89, 211);
            this.m_addFileButton.Name = "m_addFileButton";
            this.m_addFileButton.Size = new System.Drawing.Size(52, 23);
            this.m_addFileButton.TabIndex = 10;
            this.m_addFileButton.Text = "&Add";
            this.m_addFileButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_addFileButton.UseVisualStyleBackColor = true;
            // 
            // m_additionalFilesLabel
            // 
            this.m_additionalFilesLabel.AutoSize = true;
            this.m_additionalFilesLabel.Location = new System.Drawing.Point(9, 16);
            this.m_additionalFilesLabel.Name = "m_additionalFilesLabel";
            this.m_additionalFilesLabel.Size = new System.Drawing.Size(80, 13);
            this.m_additionalFilesLabel.TabIndex = 9;
            this.m_additionalFilesLabel.Text = "Additional Files:";
            // 
            // m_labelInfo
            // 
            this.m_labelInfo.BackColor = System.Drawing.SystemColors.Control;
            this.m_labelInfo.Location = new System.Drawing.Point(92, 16);
            this.m_labelInfo.Name = "m_labelInfo";
            this.m_labelInfo.Size = new System.Drawing.Size(409, 30);
            this.m_labelInfo.TabIndex = 12;
            this.m_labelInfo.Text = "Include files that XJEase code references, such as image files for memory devices.    You do not need to include any XJEase files - these are included automatically. ";
            // 
            // m_projectFilePathLabel
            // 
            this.m_projectFilePathLabel.AutoSize = true;
            this.m_projectFilePathLabel.Location = new System.Drawing.Point(6, 89);
            this.m_projectFilePathLabel.Name = "m_projectFilePathLabel";
            this.m_projectFilePathLabel.Size = new System.Drawing.Size(83, 13);
            this.m_projectFilePathLabel.TabIndex = 8;
            this.m_projectFilePathLabel.Text = "Project file path:";
            // 
            // m_projectFilePath
            // 
            this.m_projectFilePath.AutoSize = true;
            this.m_projectFilePath.Location = new System.Drawing.Point(97, 89);
            this.m_projectFilePath.Name = "m_projectFilePath";
            this.m_projectFilePath.Size = new System.Drawing.Size(0, 13);
            this.m_projectFilePath.TabIndex = 9;
            this.m_projectFilePath.TextChanged += new System.EventHandler(this.m_projectFilePath_TextChanged);
            // 
            // m_removeButton
            // 
            this.m_removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_removeButton.Enabled = false;
            this.m_removeButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_removeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_removeButton.Image = global::MELMELIA.AppsCommon.Properties.Resources.delete_remove;
            this.m_removeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_removeButton.Location = new System.Drawing.Point(147, 211);
            this.m_removeButton.Name = "m_removeButton";
            this.m_removeButton.Size = new System.Drawing.Size(75, 23);
            this.m_removeButton.TabIndex = 11;
            this.m_removeButton.Text = "&Remove";
            this.m_removeButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_removeButton.UseVisualStyleBackColor = true;
            // 
            // m_additionalFilesDataGridView
            // 
            this.m_additionalFilesDataGridView.AllowUserToResizeColumns = false;
            this.m_additionalFilesDataGridView.AllowUserToResizeRows = false;
            this.m_additionalFilesDataGridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_additionalFilesDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.m_additionalFilesDataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.m_additionalFilesDataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.m_additionalFilesDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_additionalFilesDataGridView.ColumnHeadersVisible = false;
            this.m_additionalFilesDataGridView.Location = new System.Drawing.Point(95, 44);
            this.m_additionalFilesDataGridView.Name = "m_additionalFilesDataGridView";
            this.m_additionalFilesDataGridView.ReadOnly = true;
            this.m_additionalFilesDataGridView.RowHeadersVisible = false;
            this.m_additionalFilesDataGridView.ShowEditingIcon = false;
            this.m_additionalFilesDataGridView.Size = new System.Drawing.Size(677, 161);
            this.m_additionalFilesDataGridView.TabIndex = 13;
            // 
            // m_groupBox1
            // 
            this.m_groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBox1.Location = new System.Drawing.Point(0, 0);
            this.m_groupBox1.Name = "m_groupBox1";
            this.m_groupBox1.Size = new System.Drawing.Size(784, 136);
            this.m_groupBox1.TabIndex = 14;
            this.m_groupBox1.TabStop = false;
            // 
            // m_dirStructureCheckBox
            // 
            this.m_dirStructureCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_dirStructureCheckBox.AutoSize = true;
            this.m_dirStructureCheckBox.Location = new System.Drawing.Point(95, 113);
            this.m_dirStructureCheckBox.Name = "m_dirStructureCheckBox";
            this.m_dirStructureCheckBox.Size = new System.Drawing.Size(223, 17);
            this.m_dirStructureCheckBox.TabIndex = 5;
            this.m_dirStructureCheckBox.Text = "&Keep directory structure of existing project";
            this.m_dirStructureCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_groupBox2
            // 
            this.m_groupBox2.Controls.Add(this.m_restoreButton);
            this.m_groupBox2.Controls.Add(this.m_additionalFilesDataGridView);
            this.m_groupBox2.Controls.Add(this.m_addFileButton);
            this.m_groupBox2.Controls.Add(this.m_additionalFilesLabel);
            this.m_groupBox2.Controls.Add(this.m_labelInfo);
            this.m_groupBox2.Controls.Add(this.m_removeButton);
            this.m_groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_groupBox2.Location = new System.Drawing.Point(0, 0);
            this.m_groupBox2.Name = "m_groupBox2";
            this.m_groupBox2.Size = new System.Drawing.Size(784, 240);
            this.m_groupBox2.TabIndex = 15;
            this.m_groupBox2.TabStop = false;
            // 
            // m_restoreButton
            // 
            this.m_restoreButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_restoreButton.Enabled = false;
            this.m_restoreButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.m_restoreButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_restoreButton.Image = global::MELMELIA.AppsCommon.Properties.Resources.redo;
            this.m_restoreButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_restoreButton.Location = new System.Drawing.Point(636, 211);
            this.m_restoreButton.Name = "m_restoreButton";
            this.m_restoreButton.Size = new System.Drawing.Size(131, 23);
            this.m_restoreButton.TabIndex = 13;
            this.m_restoreButton.Text = "R&estore suggestions";
            this.m_restoreButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_restoreButton.UseVisualStyleBackColor = true;
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.m_splitContainer.IsSplitterFixed = true;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_directoryLabel);
            this.m_splitContainer.Panel1.Controls.Add(this.m_filename_label);
            this.m_splitContainer.Panel1.Controls.Add(this.m_projectFilePathLabel);
            this.m_splitContainer.Panel1.Controls.Add(this.m_projectFilePath);
            this.m_splitContainer.Panel1.Controls.Add(this.m_browseButton);
            this.m_splitContainer.Panel1.Controls.Add(this.m_filenameTextBox);
            this.m_splitContainer.Panel1.Controls.Add(this.m_directoryTextBox);
            this.m_splitContainer.Panel1.Controls.Add(this.m_dirStructureCheckBox);
            this.m_splitContainer.Panel1.Controls.Add(this.m_groupBox1);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_groupBox2);
            this.m_splitContainer.Size = new System.Drawing.Size(784, 380);
            this.m_splitContainer.SplitterDistance = 136;
            this.m_splitContainer.TabIndex = 16;
            // 
            // SaveAsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.ClientSize = new System.Drawing.Size(784, 426);
            this.Controls.Add(this.m_splitContainer);
            this.Controls.Add(this.m_saveButton);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_helpButton);
            this.MinimumSize = new System.Drawing.Size(800, 450);
            this.Name = "SaveAsDialog";
            this.Text = "";
            this.Resize += new System.EventHandler(this.SaveAsDialog_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_additionalFilesDataGridView)).EndInit();
            this.m_groupBox2.ResumeLayout(false);
            this.m_groupBox2.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        #region Methods

        /// <summary>
        /// OnPropertyChanged writes each edit to the model as it happens, rather than when the
        /// control loses focus. A second call would try to bind the same control properties again,
        /// and the bindings collection rejects that.
        /// </summary>
        public void BindModel()
        {
            m_directoryTextBox.DataBindings.Add("Text", Model, "Directory",
                                                false, DataSourceUpdateMode.OnPropertyChanged);
            m_filenameTextBox.DataBindings.Add("Text", Model, "Filename",
                                                false, DataSourceUpdateMode.OnPropertyChanged);

            m_dirStructureCheckBox.DataBindings.Add("Checked", Model, "KeepDirectoryStructure",
                                                        false, DataSourceUpdateMode.OnPropertyChanged);

            m_additionalFilesDataGridView.DataSource = Model.AdditionalFiles;
        }

        #endregion Methods

        #region Events

        /// <summary>
        /// Each event's add and remove go straight to the control's event, so handlers receive the
        /// button, form or grid as sender, not this dialog.
        /// </summary>
        public event EventHandler BrowseClicked
        {
            add
            {
                m_browseButton.Click += value;
            }

            remove
            {
                m_browseButton.Click -= value;
            }
        }


        public event EventHandler SaveClicked
        {
            add
            {
                m_saveButton.Click += value;
            }

            remove
            {
                m_saveButton.Click -= value;
            }
        }

        public event EventHandler FormShown
        {
            add
            {
                Shown += value;
            }

            remove
            {
                Shown -= value;
            }
        }

        public event EventHandler AddFileClicked
        {
            add
            {
                m_addFileButton.Click += value;
            }

            remove
            {
                m_addFileButton.Click -= value;
            }
        }

        public event EventHandler RemoveFileClicked
        {
            add
            {
                m_removeButton.Click += value;
            }

            remove
            {
                m_removeButton.Click -= value;
            }
        }

        public event EventHandler RestoreSuggestionsClicked
        {
            add
            {
                m_restoreButton.Click += value;
            }

            remove
            {
                m_restoreButton.Click -= value;
            }
        }

        public event EventHandler SelectedAdditionalFilesChanged
        {
            add
            {
                m_additionalFilesDataGridView.SelectionChanged += value;
            }

            remove
            {
                m_additionalFilesDataGridView.SelectionChanged -= value;
            }
        }

        /// <summary>
        /// Returns one row index per selected text-box cell. A row with several selected cells is
        /// returned more than once, and the order follows the grid's selected-cell collection.
        /// </summary>
        public IEnumerable<int> SelectedFileIndices => m_additionalFilesDataGridView.SelectedCells
                                                                                    .OfType<DataGridViewTextBoxCell>()
                                                                                    .Select(x => x.RowIndex);

        public string ProjectFilePath
        {
            get => m_projectFilePath.Text;
            set => m_projectFilePath.Text = value;
        }

        public bool SaveEnabled
        {
            get => m_saveButton.Enabled;
            set => m_saveButton.Enabled = value;
        }
        public bool RestoreAdditionalFilesEnabled
        {
            get => m_restoreButton.Enabled;
            set => m_restoreButton.Enabled = value;
        }

        public bool RemoveAdditionalFilesEnabled
        {
            get => m_removeButton.Enabled;
            set => m_removeButton.Enabled = value;
        }

        #endregion Events

        #region IDisplayValidationErrors

        public void ClearErrors()
        {
            m_errorProvider.Clear();
        }

        /// <summary>
        /// Only "Filename" and "Directory" are mapped to controls; an error for any other member is
        /// ignored.
        /// </summary>
        public void SetError(string member, string errorMessage, string context = null)
        {
            XJTextBox controlWithError;
            switch (member)
            {
                case "Filename":
                    controlWithError = m_filenameTextBox;
                    break;
                case "Directory":
                    controlWithError = m_directoryTextBox;
                    break;
                default:
                    controlWithError = null;
                    break;
            }

            if (controlWithError != null)
            {
                // Position the icon just inside the left hand side of the control.
                m_errorProvider.SetIconPadding(controlWithError, -m_errorProvider.Icon.Width - 5);
                m_errorProvider.SetError(controlWithError, errorMessage);
            }
        }

        #endregion

        #region Private and Protected Methods

        /// <summary>
        /// The minimum size is lowered before Height is reduced, because otherwise MinimumSize
        /// would clamp the new height. Panel2's height is read before collapsing, since collapsing
        /// changes it. With the designer sizes, Panel2 is about 240 pixels, so the dialog loses
        /// that much height.
        /// </summary>
        public void HideAdditionalFiles()
        {
            // Hides the frame behind the top fields, not the additional-files group.
            m_groupBox1.Hide();
            MinimumSize = new Size(Size.Width, Size.Height - m_splitContainer.Panel2.Height);
            Height -= m_splitContainer.Panel2.Height;
            m_splitContainer.Panel2Collapsed = true;
            m_splitContainer.Panel2.Hide();
        }

        private void SaveAsDialog_Resize(object sender, EventArgs e)
        {
            WrapProjectPath();
        }

        private void m_projectFilePath_TextChanged(object sender, EventArgs e)
        {
            WrapProjectPath();
        }

        /// <summary>
        /// For example, with 13-pixel lines a single space measures 13 high and a path wrapping to
        /// three lines measures 39. The splitter then moves to 136 + 26 = 162, and the dialog grows
        /// by whatever the splitter moved since the last call. Measuring " " rather than "" gives
        /// the height of one line as the baseline.
        /// </summary>
        private void WrapProjectPath()
        {
            var dialogMinSize = CalculateProjectPathSize(" ");
            var dialogCurSize = CalculateProjectPathSize(m_projectFilePath.Text);

            // Caps the auto-sized label at the measured size, so it wraps instead of growing past
            // the filename box.
            m_projectFilePath.MaximumSize = dialogCurSize;

            var prevSplitterDistance = m_splitContainer.SplitterDistance;
            m_splitContainer.SplitterDistance =
                m_initialSplitterDistance + Math.Max(dialogCurSize.Height - dialogMinSize.Height, 0);
            // Growing the dialog by the same amount the splitter moved keeps the lower panel's
            // height unchanged.
            Height += m_splitContainer.SplitterDistance - prevSplitterDistance;
        }

        private Size CalculateProjectPathSize(string text)
        {
            // The width matches the filename box and the height is unbounded, so the result's
            // height is the total height of all wrapped lines.
            Size maxSize = new Size(m_filenameTextBox.Width, int.MaxValue);
            // WordBreak wraps at word boundaries, and TextBoxControl measures the text the way a
            // text box lays it out.
            TextFormatFlags flags = TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak;
            return TextRenderer.MeasureText(text, m_projectFilePath.Font, maxSize, flags);
        }

        private void m_helpButton_Click(object sender, EventArgs e)
        {
            this.HandleHelp();
        }

        #endregion Private and Protected Methods
    }
}
