using System.Windows;

namespace Melnotro.BOM.Report
{
    public partial class BomReportWindow : Window
    {
        public BomReportWindow()
        {
            InitializeComponent();
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
