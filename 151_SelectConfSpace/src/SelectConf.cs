using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace SelectConfSpace
{
    public abstract class SelectConf
    {
        /// <summary>
        /// Null parameters make forma_settings throw on Length.
        /// </summary>
        protected string[] control_names;// массив с именами конфигураций
        protected Control[] boxes;// массив с галочками для каждой конфигурации
        protected Label[] labels;// массив с именами каждой конфигурации
        private Button vybor_conf;// кнопка "выбрать"

        // управление объектами формы "выбора конфигурация":
        private void forma_settings()
        {
            // The form must exist before controls_initialization runs, because the checkbox
            // variant adds its extra box to it.
            forma = new Form();
            forma.Text = "Выберите конфигурацию...";
            labels = new Label[control_names.Length];
            vybor_conf = new Button();
            // Fills boxes; the loop below assumes it holds exactly one control per name.
            controls_initialization();
            for (int a = 0; a < control_names.Length; a++)
            {
                boxes[a].Location = new Point(70, a * 20 + 30);
                boxes[a].AutoSize = true;
                labels[a] = new Label();
                labels[a].Location = new Point(boxes[a].Location.X + 15, boxes[a].Location.Y);
                labels[a].AutoSize = true;
                labels[a].Text = control_names[a];
                // Height grows with each row, so it ends 70 pixels below the last box; with no
                // names it stays at the default.
                forma.Height = boxes[a].Location.Y + 70;
                forma.Controls.Add(boxes[a]);
                forma.Controls.Add(labels[a]);
            }
            vybor_conf.Location = new Point(160, 20);
            vybor_conf.Text = "Выбрать";
            vybor_conf.Click += new EventHandler(vybor);
            forma.Controls.Add(vybor_conf);
            forma.MaximizeBox = false;
            forma.FormBorderStyle = FormBorderStyle.Fixed3D;
        }

        // список, в который управляющий метод (vybor)
        // сохраняет конфигурации, выбранные пользователем в forma:
        protected List<string> configuration_names = new List<string>();
        protected Form forma;

        // конструктор класса:
        public SelectConf(string[] parameters)
        {
            control_names = parameters; // array with names
            forma_settings();// управление объектами формы
            // The constructor blocks until the dialog closes, so configurations is filled once
            // construction returns.
            forma.ShowDialog();// показать форму
        }

        // управление формой выбора конфигураций:
        protected abstract void controls_initialization(); // инициализация вспомогательных объектов формы
        protected abstract void vybor(object sender, System.EventArgs e); // действия при выборе

        // массив с именами конфигураций, выбранных пользователем:
        public string[] configurations
        {
            // Empty if the window was closed without pressing the button.
            get { return configuration_names.ToArray(); }
        } // получить список выбранных пользователем конфигураций

    }// end of abstract class SelectConf
}
