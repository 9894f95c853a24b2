/*
 * Shows the configuration names as radio buttons, so at most one can be chosen and added to the
 * base list.
 */
using System;
using System.Windows.Forms;

namespace SelectConfSpace
{
    public class SelectConfRadio:SelectConf
    {
        protected override void controls_initialization()
        {
            boxes = new RadioButton[control_names.Length];
            for (int a = 0; a < control_names.Length; a++) boxes[a] = new RadioButton();
            // The first option starts selected; with an empty name array nothing is created or
            // checked.
            if (boxes.Length > 0) ((RadioButton)(boxes[0])).Checked = true;
        }
        protected override void vybor(object sender, EventArgs e)
        {
            for (int a = 0; a < boxes.Length; a++)
            {
                if (((RadioButton)boxes[a]).Checked)
                {
                    configuration_names.Add(labels[a].Text);
                    // Buttons on one form exclude each other, so the loop stops at the single
                    // checked one.
                    break;
                }
            }
            forma.Close();
        }
        // конструктор класса:
        public SelectConfRadio(string[] parameters) : base(parameters)
        {
            // тут вроде как ничего:
            // все делает base
        }
    }// end of class SelectConfRadio
}
