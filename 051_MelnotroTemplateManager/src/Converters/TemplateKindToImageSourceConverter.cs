/*
 * Maps a template kind to the resource path of its icon for a WPF binding. The input can be the
 * enum itself or any value whose ToString() parses to a TTemplateKind. Convert parses the value,
 * picks an image file name with a switch, and adds the assembly's Resources path in front of it. A
 * value that doesn't parse yields an empty string. ConvertBack returns null, so the mapping only
 * works from kind to path.
 */
using System;
using System.Windows.Data;
using RT_Workspace;
using RT_CommonInterfaces;
using Melnotro.Dxp.Classes;
using Rt_EDMS;
using Melnotro.TemplateManager.Common;
using Melnotro.Edp.Classes;
using EDP_Utilities;
using System.Xml.Serialization;

namespace Melnotro.TemplateManager.Converters
{
    /// <summary>
    /// Converts a template kind to an image source.
    /// </summary>
    public class TemplateKindToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Stays empty when the value can't be parsed, so the binding gets an empty string
            // rather than null.
            string uri = string.Empty;
            string imageFileName = string.Empty;

            TTemplateKind templateKind;
            // value?.ToString() turns a null value into a null string, which TryParse rejects.
            // This generic TryParse overload is case-sensitive. It also accepts numeric text such
            // as "3", even when no kind is defined with that value, and such a value falls through
            // to the default branch.
            if (Enum.TryParse(value?.ToString(), out templateKind))
            {
                switch (templateKind)
                {
                    case TTemplateKind.TT_BOM:
                        imageFileName = "BomTemplate.png";
                        break;
                    case TTemplateKind.TT_Sheet_Schematic:
                        imageFileName = "SchematicTemplate.png";
                        break;
                    case TTemplateKind.TT_Sheet_Draftsman:
                        imageFileName = "DraftsmanSheetTemplate.png";
                        break;
                    case TTemplateKind.TT_Doc_Draftsman:
                        imageFileName = "DraftsmanDocumentTemplate.png";
                        break;
                    case TTemplateKind.TT_Project:
                        imageFileName = "ProjectTemplate.png";
                        break;
                    case TTemplateKind.TT_Footprint:
                        imageFileName = "PcbComponent.png";
                        break;
                    case TTemplateKind.TT_Symbol:
                        imageFileName = "Symbol.png";
                        break;
                    case TTemplateKind.TT_OutputJobFile:
                        imageFileName = "Outputjob.png";
                        break;
                    case TTemplateKind.TT_PCB:
                        imageFileName = "PCB.png";
                        break;
                    case TTemplateKind.TT_ActiveBOM:
                        imageFileName = "ActiveBOM.png";
                        break;
                    case TTemplateKind.TT_MultiBoardSchematic:
                        imageFileName = "MultiBoardSchematic.png";
                        break;
                    case TTemplateKind.TT_MultiBoardAssembly:
                        imageFileName = "MultiBoardAssembly.png";
                        break;
                    case TTemplateKind.TT_Layerstack:
                        imageFileName = "Layerstack.png";
                        break;
                    case TTemplateKind.TT_CAMTastic:
                        imageFileName = "CAMTastic.png";
                        break;
                    case TTemplateKind.TT_DBLib:
                        imageFileName = "DatabaseLib.png";
                        break;
                    case TTemplateKind.TT_DBLink:
                        imageFileName = "DatabaseLink.png";
                        break;
                    case TTemplateKind.TT_Pcb3DLib:
                        imageFileName = "Pcb3DLib.png";
                        break;
                    // All eight script unit and form kinds share one icon, while
                    // TemplateKindToStringConverter gives each of them its own label.
                    case TTemplateKind.TT_ScriptUnit_Delphi:
                    case TTemplateKind.TT_ScriptForm_Delphi:
                    case TTemplateKind.TT_ScriptUnit_VB:
                    case TTemplateKind.TT_ScriptForm_VB:
                    case TTemplateKind.TT_ScriptUnit_Javascript:
                    case TTemplateKind.TT_ScriptForm_Javascript:
                    case TTemplateKind.TT_ScriptUnit_Tcl:
                    case TTemplateKind.TT_ScriptUnit_Basic:
                        imageFileName = "Script.png";
                        break;
                    // Any parsed kind not listed above, including an undefined numeric value, gets
                    // this fallback icon. So after a successful parse the file name is never
                    // empty.
                    default:
                        imageFileName = "PLMPublishTemplate.png";
                        break;
                }

                if (!string.IsNullOrEmpty(imageFileName))
                {
                    // A pack-style component path into this assembly's Resources folder, such as
                    // "/Melnotro.TemplateManager;component/Resources/PCB.png".
                    uri = "/Melnotro.TemplateManager;component/Resources/" + imageFileName;
                }
            }

            // Returns a plain string path, not an image object; turning it into an image is left
            // to the binding target.
            return uri;
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object. This method is called only in TwoWay bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning null means nothing is written back to the source through this converter.
            return null;
        }
    }
}
