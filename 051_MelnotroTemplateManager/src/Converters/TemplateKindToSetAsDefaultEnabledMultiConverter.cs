using Melnotro.Controls.Wpf;
using Melnotro.TemplateManager.Common;
using Melnotro.TemplateManager.Common.Interfaces;
using RT_Workspace;
using System;
using System.Windows;
using System.Windows.Data;

namespace Melnotro.TemplateManager.Converters
{
    using Melnotro.Edp.Classes;
    using EDP_Utilities;
    using Consts = Melnotro.TemplateManager.Common.Consts;

    /// <summary>
    /// Converts a template kind to a set-as-default enabled property.
    /// </summary>
    public class TemplateKindToSetAsDefaultEnabledMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (values.Length < 4)
            {
                return false;
            }

            // The first flag overrides everything else: when it is set the button is always
            // disabled.
            if ((bool)values[0])
            {
                // This is a default template of a migrated exe.
                return false;
            }

            TTemplateKind templateKind = (TTemplateKind)values[1];
            // Worked out first, but only returned once the location check below has passed.
            bool isAllowedKind = !Consts.DisabledForSetAsDefaultKinds.Contains(templateKind);

            // To adapt to model view changes to locked directories
            if ((TemplateLocation)values[2] != TemplateLocation.Server && !(bool)values[3])
            {
                return false;
            }

            return isAllowedKind;
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object. This method is called only in TwoWay bindings.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
