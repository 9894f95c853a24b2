using System;
using System.Windows.Forms;
using GOSTBOM2.Source_Code;

namespace GOSTBOM2.Config
{
    public sealed class Configuration
    {
        public Configuration() { }

        public static Configuration Defaults
        {
            get
            {
                // TestParam is a comma-separated list of report indexes: 0 parts list, 1 purchased
                // items, 2 specification. By default all three are selected.
                return new Configuration { TestParam = "0,1,2" };
            }
        }


        public string TestParam { get; set; }
    }

    public static class ConfigurationService
    {
        public static bool ShowConfigurationUi(Configuration configuration, out Configuration configurationResult)
        {
            // The static flag limits visual-style setup to the first dialog shown in the process.
            if (!isInitialized)
            {
                Application.EnableVisualStyles();
                try
                {
                    Application.SetCompatibleTextRenderingDefault(false);
                }
                catch (InvalidOperationException)
                {
                    // This exception occurs in cases, where CompatibleTextRenderingDefault was already set to one value. This can happen, when you start multiple GOSTBOM reports (one after the other).
                    // In this case it is neccessary to set the flag to the default value. 
                    // We do not have another possibility to check this outsite of the exception.
                }
                isInitialized = true;
            }
            var form = new SelectConfCheck(configuration);
            ((System.Windows.Window)form).ShowDialog();
            // Unless OK was pressed, this is the configuration that was passed in.
            configurationResult = form.Configuration;
            return form.DialogResultat == DialogResult.OK;
        }
        
        private static bool isInitialized = false;

    }
}
