/*
 * Builds a scrolling list of check boxes from an IPromptsModel, one per prompt, under optional
 * bold category headings, and keeps each prompt's State in step with its box. SetModel walks the
 * model's categories in order. AddCategory adds a heading, then passes each prompt to AddCheckBox,
 * which stores the prompt in the box's Tag. CheckStateChanged reads that Tag back and copies the
 * checked state into the prompt, so the model follows user clicks with no separate save step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MELMELIA.AppsCommon.PresentationLayer.ViewModels;
using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls
{
    //=================================================================================================================
    /// <summary>
    /// Control designed for showing a list of dialog prompts, grouped by category.
    /// </summary>
    public partial class PromptsCtrl : UserControl
    {
        //-------------------------------------------------------------------------------------------------------------
        private readonly List<CheckBox> m_checkBoxes = new List<CheckBox>();

        //-------------------------------------------------------------------------------------------------------------
        public PromptsCtrl()
        {
            InitializeComponent();
        }

        //-------------------------------------------------------------------------------------------------------------
        public void SetModel(IPromptsModel model)
        {
            // Each call adds to whatever the panel already holds, because nothing is cleared
            // first. The SuspendDraw object is disposed only after every category has been added.
            using ( new SuspendDraw(m_panelPrompts) )
            {
                foreach ( PromptsCategory c in model.GetCategories() )
                {
                    AddCategory(c);
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        private void AddCategory(PromptsCategory category)
        {
            // A category with an empty name gets no heading, so its check boxes follow straight
            // after the previous category's.
            if ( category.Name != "" )
            {
                // The bold font is built once, from the control's Font at the time of first use,
                // and shared by every heading.
                if ( m_categoryLabelFont == null )
                {
                    m_categoryLabelFont = new Font(Font, FontStyle.Bold);
                }

                var label = new Label
                {
                    Text = category.Name,
                    Margin = new Padding(0, 8, 3, 3),
                    AutoSize = true,
                    Font = m_categoryLabelFont,
                };
                m_panelPrompts.Controls.Add(label);
                // A flow break after each heading and check box puts every item on its own row.
                m_panelPrompts.SetFlowBreak(label, true);
            }

            foreach ( PromptCheckBox cb in category.CheckBoxes )
            {
                AddCheckBox(cb);
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        private void AddCheckBox(PromptCheckBox model)
        {
            var cb = new CheckBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                AutoSize = true,
                Checked = model.State,
                Text = model.Text,
                Tag = model,
            };
            // Checked is set before the handler is attached, so the initial value does not write
            // back to the model.
            cb.CheckStateChanged += CheckStateChanged;

            m_checkBoxes.Add(cb);

            m_panelPrompts.Controls.Add(cb);
            m_panelPrompts.SetFlowBreak(cb, true);
        }

        //-------------------------------------------------------------------------------------------------------------
        private void CheckStateChanged(object sender, EventArgs e)
        {
            // The handler ignores senders that are not check boxes and boxes whose Tag is not a
            // PromptCheckBox.
            var cb = sender as CheckBox;
            if ( cb != null )
            {
                var model = cb.Tag as PromptCheckBox;
                if ( model != null )
                {
                    model.State = cb.Checked;
                }
            }
        }

        //-------------------------------------------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
