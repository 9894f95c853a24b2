/*
 * Builds an options page for editing output strings, with one or two labelled text boxes per
 * string. SetStringOverrideUpdater stores the updater and fetches the items, and the Load handler
 * builds controls from whatever was fetched, so it has to be called before the page loads. Each
 * box is keyed by its output string Id in shared dictionaries of boxes and defaults. Reset copies
 * the defaults back into the boxes, and CommitSettings turns every box into an output string and
 * hands the list to the updater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.AppsCommon.BusinessLayer.Localisation;
using static MELMELIA.Controls.OptionsDialog;
using Common;
using Ioc;
using IContainer = System.ComponentModel.IContainer;

namespace MELMELIA.AppsCommon.PresentationLayer
{
  [LifetimeAttribute(Lifetime.Session, MinimumLifetimeScope = LifetimeScope.Process)]
  public class LocalisationOptions : OptionsPage
  {
    public LocalisationOptions()
    {
      InitializeComponent();
    }

    #region Public api
    /// <summary>
    /// Returns a new list of the boxes, in the dictionary's enumeration order, so callers don't
    /// hold a live view of it.
    /// </summary>
    public IEnumerable<TextBox> TextBoxes => m_stringSettingTextBoxes.Values.ToList();

    public void SetStringOverrideUpdater(IStringOverrideUpdater updater)
    {
      m_stringOverrideUpdater = updater;
      // The items are read once here, and the Load handler builds the controls from them.
      m_stringOverrides = updater.GetItems();
    }

    public override string Title => "Output Localisation";
    public override MELMELIA.Controls.OptionsDialogPages Page => MELMELIA.Controls.OptionsDialogPages.LocalisationOptions;
    #endregion

    /// <summary>
    /// Keyed by output string Id, the same key used for m_defaultValues, so Reset can pair each box
    /// with its default.
    /// </summary>
    private readonly Dictionary<string, TextBox> m_stringSettingTextBoxes =
      new Dictionary<string, TextBox>();

    private readonly Dictionary<string, string> m_defaultValues = new Dictionary<string, string>();
    private readonly Dictionary<string, Label> m_sampleValues = new Dictionary<string, Label>();
    private readonly Dictionary<string, Label> m_2stringSampleValues = new Dictionary<string, Label>();

    private void AddDefinedOutputStringSetting(DefinedOutputStringItem ds)
    {
      // Items with an empty name get no controls, so they also have no boxes and are left out of
      // CommitSettings.
      if (ds.Name != "")
      {
        // The bold font is built once from the page font and then shared by every title label.
        if (m_labelFont == null)
        {
          m_labelFont = new Font(Font, FontStyle.Bold);
        }

        var titleLabel = new Label
        {
          Text = ds.Name,
          Margin = new Padding(0, 8, 3, 3),
          AutoSize = true,
          Font = m_labelFont
        };

        m_flowLayoutPanel.Controls.Add(titleLabel);
        m_flowLayoutPanel.SetFlowBreak(titleLabel, true);

        var detailLabel = new Label
        {
          Text = ds.Description,
          AutoSize = true,
          Margin = new Padding(0, 0, 0, 10)
        };

        m_flowLayoutPanel.Controls.Add(detailLabel);
        m_flowLayoutPanel.SetFlowBreak(detailLabel, true);

        // A single string gets one box 250 wide, while a pair gets two boxes 125 wide around a
        // "[Test Name]" label, so both kinds of row take the same box width.
        if (ds.SecondOutputString == null)
        {
          AddItem(ds.FirstOutputString);
        }
        else
        {
          AddItems(ds.FirstOutputString, ds.SecondOutputString);
        }
      }
    }

    private void AddItem(DefinedOutputStringSubItem data)
    {
      // The flow break after the box ends the row, so the next title starts on a new line.
      var textBox = AddItemCore(data, 250);
      m_flowLayoutPanel.SetFlowBreak(textBox, true);
    }

    private void AddItems(DefinedOutputStringSubItem data1, DefinedOutputStringSubItem data2)
    {
      AddItemCore(data1, 125);
      var middleLabel = new Label
      {
        Text = "[Test Name]",
        AutoSize = true,
        Padding = new Padding(0, 6, 0, 0)
      };
      m_flowLayoutPanel.Controls.Add(middleLabel);

      var textbox2 = AddItemCore(data2, 125);
      m_flowLayoutPanel.SetFlowBreak(textbox2, true);
    }

    private TextBox AddItemCore(DefinedOutputStringSubItem data, int width)
    {
      var pre = new Label
      {
        Text = data.Name,
        AutoSize = true,
        Padding = new Padding(0, 6, 0, 0)
      };
      m_flowLayoutPanel.Controls.Add(pre);

      var textbox = new TextBox()
      {
        Anchor = AnchorStyles.Top | AnchorStyles.Left,
        Width = width,
        Text = data.OutputString.Text,
        Tag = data.OutputString.Id
      };

      // Dictionary.Add throws on a repeated key, so Ids have to be unique across all items.
      m_defaultValues.Add(data.OutputString.Id, data.DefaultValue);
      m_stringSettingTextBoxes.Add(data.OutputString.Id, textbox);
      m_flowLayoutPanel.Controls.Add(textbox);

      return textbox;
    }

    private void OptionsLocalisation_Load(object sender, EventArgs e)
    {
      if (m_stringOverrides != null)
      {
        foreach (var item in m_stringOverrides)
        {
          AddDefinedOutputStringSetting(item);
        }
      }
    }

    private void m_resetButton_Click(object sender, EventArgs e)
    {
      // Restores every box to its default text; nothing is saved until CommitSettings runs.
      foreach (var tag in m_stringSettingTextBoxes.Keys)
      {
        m_stringSettingTextBoxes[tag].Text = m_defaultValues[tag];
      }
    }

    public override void CommitSettings()
    {
      // Tag holds the Id set in AddItemCore, so each override is matched to its string by Id.
      DefinedOutputString CreateOutputString(TextBox box)
      {
        return new DefinedOutputString { Id = box.Tag as string, Text = box.Text };
      }
      // The base page commits first, then the overrides built from the boxes are sent.
      base.CommitSettings();

      var overrides = TextBoxes.Select(CreateOutputString).ToList();
      m_stringOverrideUpdater.Update(overrides);
    }

    #region Private data
    private IEnumerable<DefinedOutputStringItem> m_stringOverrides;
    private IStringOverrideUpdater m_stringOverrideUpdater;
    #endregion

    #region Control fields
    private System.Windows.Forms.Button m_resetButton;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.FlowLayoutPanel m_flowLayoutPanel;
    private System.Windows.Forms.GroupBox m_groupBox1;
    private System.Windows.Forms.Panel panel2;
    private Font m_labelFont;
    #endregion

    #region Control code handling
    private IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The reset button sits in a top panel, and the flow panel fills the group box below it and
    /// scrolls when the rows overflow.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_resetButton = new System.Windows.Forms.Button();
      this.panel1 = new System.Windows.Forms.Panel();
      this.m_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.m_groupBox1 = new System.Windows.Forms.GroupBox();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      this.m_groupBox1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_resetButton
      // 
      this.m_resetButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.m_resetButton.Location = new System.Drawing.Point(292, 10);
      this.m_resetButton.Name = "m_resetButton";
      this.m_resetButton.Size = new System.Drawing.Size(141, 23);
      this.m_resetButton.TabIndex = 0;
      this.m_resetButton.Text = "Reset Test Output Text";
      this.m_resetButton.UseVisualStyleBackColor = true;
      this.m_resetButton.Click += new System.EventHandler(this.m_resetButton_Click);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.m_resetButton);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(449, 39);
      this.panel1.TabIndex = 2;
      // 
      // m_flowLayoutPanel
      // 
      this.m_flowLayoutPanel.AutoScroll = true;
      this.m_flowLayoutPanel.AutoSize = true;
      this.m_flowLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.m_flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_flowLayoutPanel.Location = new System.Drawing.Point(10, 23);
      this.m_flowLayoutPanel.Margin = new System.Windows.Forms.Padding(20);
      this.m_flowLayoutPanel.MinimumSize = new System.Drawing.Size(200, 200);
      this.m_flowLayoutPanel.Name = "m_flowLayoutPanel";
      this.m_flowLayoutPanel.Padding = new System.Windows.Forms.Padding(3);
      this.m_flowLayoutPanel.Size = new System.Drawing.Size(417, 250);
      this.m_flowLayoutPanel.TabIndex = 1;
      // 
      // m_groupBox1
      // 
      this.m_groupBox1.AutoSize = true;
      this.m_groupBox1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.m_groupBox1.Controls.Add(this.m_flowLayoutPanel);
      this.m_groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.m_groupBox1.Location = new System.Drawing.Point(6, 6);
      this.m_groupBox1.Name = "m_groupBox1";
      this.m_groupBox1.Padding = new System.Windows.Forms.Padding(10);
      this.m_groupBox1.Size = new System.Drawing.Size(437, 283);
      this.m_groupBox1.TabIndex = 2;
      this.m_groupBox1.TabStop = false;
      this.m_groupBox1.Text = "Set Test Output Text";
      // 
      // panel2
      // 
      this.panel2.AutoSize = true;
      this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panel2.Controls.Add(this.m_groupBox1);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel2.Location = new System.Drawing.Point(0, 39);
      this.panel2.Name = "panel2";
      this.panel2.Padding = new System.Windows.Forms.Padding(6);
      this.panel2.Size = new System.Drawing.Size(449, 295);
      this.panel2.TabIndex = 3;
      // 
      // OptionsLocalisation
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Name = "OptionsLocalisation";
      this.Size = new System.Drawing.Size(449, 334);
      this.Load += new System.EventHandler(this.OptionsLocalisation_Load);
      this.panel1.ResumeLayout(false);
      this.m_groupBox1.ResumeLayout(false);
      this.m_groupBox1.PerformLayout();
      this.panel2.ResumeLayout(false);
      this.panel2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
      this.MinimumSize = new Size(450, 500);
    }
    #endregion
  }
}
