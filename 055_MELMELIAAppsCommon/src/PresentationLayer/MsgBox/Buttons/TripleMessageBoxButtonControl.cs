/*
 * A three-button strip whose buttons take their text and dialog result from the given details.
 * Clicking any button reports that result through OnButtonClicked. The class is abstract, and its
 * attributes name ConcreteTripleMessageBoxButtonControl as the concrete type for
 * ConcreteClassProvider. That subclass fixes the labels to First, Second and Third, each with
 * DialogResult.None. The buttons run left to right in argument order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MELMELIA.Controls;

namespace MELMELIA.AppsCommon.PresentationLayer.MsgBox.Buttons
{
    [TypeDescriptionProvider(typeof(ConcreteClassProvider))]
    [ConcreteClass(typeof(ConcreteTripleMessageBoxButtonControl))]
    internal abstract partial class TripleMessageBoxButtonControl : ButtonsControl
    {
        protected TripleMessageBoxButtonControl(ButtonDetails firstButtonDetails, ButtonDetails secondButtonDetails, ButtonDetails thirdButtonDetails)
        {
            // Must run first, since it creates the three buttons the following lines configure.
            InitializeComponent();

            m_buttonFirst.Text = firstButtonDetails.Text;
            m_buttonFirst.DialogResult = firstButtonDetails.Result;

            m_buttonSecond.Text = secondButtonDetails.Text;
            m_buttonSecond.DialogResult = secondButtonDetails.Result;

            m_buttonThird.Text = thirdButtonDetails.Text;
            m_buttonThird.DialogResult = thirdButtonDetails.Result;
        }

        private void m_buttonFirst_Click(object sender, EventArgs e)
        {
            // Each handler reports its own button's result, set in the constructor, not its text.
            OnButtonClicked(m_buttonFirst.DialogResult);
        }

        private void m_buttonSecond_Click(object sender, EventArgs e)
        {
            OnButtonClicked(m_buttonSecond.DialogResult);
        }

        private void m_buttonThird_Click(object sender, EventArgs e)
        {
            // The third button is the rightmost one, at x 165 in the layout.
            OnButtonClicked(m_buttonThird.DialogResult);
        }
    }

    internal class ConcreteTripleMessageBoxButtonControl : TripleMessageBoxButtonControl
    {
        public ConcreteTripleMessageBoxButtonControl()
            : base(new ButtonDetails("First", DialogResult.None), new ButtonDetails("Second", DialogResult.None), new ButtonDetails("Third", DialogResult.None))
        { }
    }
}
