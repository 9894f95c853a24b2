/*
 * A two-button strip whose buttons take their text and dialog result from the given details.
 * Clicking a button reports its result through OnButtonClicked. The class is abstract, and its
 * attributes name ConcreteDoubleMessageBoxButtonControl as the concrete type for
 * ConcreteClassProvider. That subclass fixes the labels to First and Second, both with
 * DialogResult.None.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteDoubleMessageBoxButtonControl))]
    internal abstract partial class DoubleMessageBoxButtonControl : ButtonsControl
    {
        protected DoubleMessageBoxButtonControl(ButtonDetails firstButtonDetails, ButtonDetails secondButtonDetails)
        {
            // Must run first, since it creates the buttons the following lines configure.
            InitializeComponent();

            m_buttonFirst.Text = firstButtonDetails.Text;
            m_buttonFirst.DialogResult = firstButtonDetails.Result;

            m_buttonSecond.Text = secondButtonDetails.Text;
            m_buttonSecond.DialogResult = secondButtonDetails.Result;
        }

        private void m_buttonFirst_Click(object sender, EventArgs e)
        {
            // Reports the result assigned in the constructor, not the button text.
            OnButtonClicked(m_buttonFirst.DialogResult);
        }

        private void m_buttonSecond_Click(object sender, EventArgs e)
        {
            OnButtonClicked(m_buttonSecond.DialogResult);
        }
    }

    internal class ConcreteDoubleMessageBoxButtonControl : DoubleMessageBoxButtonControl
    {
        public ConcreteDoubleMessageBoxButtonControl()
            : base(new ButtonDetails("First", DialogResult.None), new ButtonDetails("Second", DialogResult.None))
        { }
    }
}
