/*
 * Shows one check box per configuration name, all ticked at the start, plus a top box that sets or
 * clears all of them; the button copies the ticked names into the base list and closes the dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SelectConfSpace
{
    public class SelectConfCheck:SelectConf
    {
        // дополнительный объект формы - галочка
        // снимает или ставит остальные галочки форма
        private CheckBox select_all = new CheckBox();

        protected override void controls_initialization()
        {
            boxes = new CheckBox[control_names.Length];
            for(int a=0; a<control_names.Length; a++)
            {
                boxes[a] = new CheckBox();
                ((CheckBox)boxes[a]).Checked = true;
            }
            select_all.Location = new Point(70, 10);
            select_all.AutoSize = true;
            select_all.Checked = true;
            select_all.Click += new EventHandler(select_all_boxes);
            forma.Controls.Add(select_all);
        }

        /// <summary>
        /// By the time Click fires, the top box has already flipped its own state, so every box
        /// takes the new value.
        /// </summary>
        private void select_all_boxes(object sender, EventArgs e)
        {
            foreach (Control check in boxes)
            {
                ((CheckBox)check).Checked = select_all.Checked;
            }
        } // отменить (поставить) выбор галочками всех пунктов
        /// <summary>
        /// Names come from the labels in index order, so they keep the order of the original array;
        /// closing the form ends the modal call in the base constructor.
        /// </summary>
        protected override void vybor(object sender, EventArgs e)
        {
            for (int a = 0; a < boxes.Length; a++)
            {
                if (((CheckBox)boxes[a]).Checked)
                {
                    configuration_names.Add(labels[a].Text);
                }
            }
            forma.Close();
        }
        // конструктор класса:
        public SelectConfCheck(string[] parameters): base(parameters)
        {
            // тут вроде как ничего:
            // все делает base
        }
   }
}
