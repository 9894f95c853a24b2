/*
 * A dialog that edits the comma-separated TestParam of a Configuration through three checkboxes
 * tied to the tokens "0", "1" and "2", plus a CB_All box that sets all three at once. The
 * constructor keeps the passed configuration, builds the controls, then SetControls ticks each box
 * whose token appears in TestParam. OnClickOk gathers the ticked boxes into results in the fixed
 * order 0, 1, 2, replaces Configuration with a new object built by GetConfiguration, and reports
 * OK through DialogResultat. Cancel, Escape or closing the window leaves Configuration as the
 * passed object and DialogResultat as Cancel.
 */
using Melnotro.Controls.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;

namespace GOSTBOM2.Config
{
    public partial class SelectConfCheck : Melnotro.Controls.Wpf.Window
    {
        public Configuration Configuration { get; private set; }
        private List<int> results = new List<int>();

        /// <summary>
        /// Starts as Cancel, so any close that skips OnClickOk reports Cancel.
        /// </summary>
        private DialogResult dial_result = System.Windows.Forms.DialogResult.Cancel;
        public DialogResult DialogResultat { get { return dial_result; } }

        public Configuration GetConfiguration()
        {
            return new Configuration()
            {
                TestParam = string.Join(",", results.ToArray())
            };
        }

        private void SetControls()
        {
            // TestParam must not be null. Tokens are compared whole and untrimmed: "0,2" gives
            // {"0","2"} and ticks the first and third boxes, while " 1" would not match "1".
            string[] menu_names = this.Configuration.TestParam.Split(',');
            CB_RPE.IsChecked = menu_names.Contains("0");
            CB_RLP.IsChecked = menu_names.Contains("1");
            CB_RSP.IsChecked = menu_names.Contains("2");
            CB_All.IsChecked = IsAllChecked;
        }

        public SelectConfCheck(Configuration configuration)
        {
            this.Configuration = configuration;
            // InitializeComponent creates the checkbox fields, so SetControls can only run after
            // it.
            InitializeComponent();
            SetControls();
        }

        private void OnClickOk(object sender, RoutedEventArgs e)
        {
            dial_result = System.Windows.Forms.DialogResult.OK;
            // Clearing means only the current ticks count. With the first and third boxes ticked,
            // TestParam becomes "0,2".
            results.Clear();
            if (CB_RPE.IsChecked == true)
            {
                results.Add(0);
            }
            if (CB_RLP.IsChecked == true)
            {
                results.Add(1);
            }
            if (CB_RSP.IsChecked == true)
            {
                results.Add(2);
            }
            this.Configuration = GetConfiguration();
            this.Close();
        }

        private void ClickCancel(object sender, RoutedEventArgs e)
        {
            dial_result = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void CB_All_Checked(object sender, RoutedEventArgs e)
        {
            // Copies CB_All's state, whether true, false or null, to all three boxes.
            CB_RPE.IsChecked = CB_All.IsChecked;
            CB_RLP.IsChecked = CB_All.IsChecked;
            CB_RSP.IsChecked = CB_All.IsChecked;
        }

        private void SelectKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                this.Close();
            }
        }

        private void ConfigButton_OnClick(object sender, RoutedEventArgs e)
        {
            CB_All.IsChecked = IsAllChecked;
        }

        /// <summary>
        /// True only when every box is exactly true. An indeterminate (null) box counts as
        /// unticked.
        /// </summary>
        private bool IsAllChecked { get { return CB_RLP.IsChecked == true && CB_RPE.IsChecked == true && CB_RSP.IsChecked == true; } }
    }
}
