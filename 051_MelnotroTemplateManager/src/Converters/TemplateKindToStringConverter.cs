/*
 * Maps a template kind to a readable label, such as "Output Job File", for display in the UI. The
 * input can be the enum or any value whose ToString() parses to a TTemplateKind. Convert parses
 * the value and picks the label with a switch that has no default branch. Kinds not listed and
 * values that fail to parse both give an empty string. ConvertBack returns null, so a label is
 * never turned back into a kind.
 */
using System;
using System.Windows.Data;
using System.IO;
using RT_Workspace;
using RT_CommonInterfaces;
using Melnotro.Dxp.Classes;
using Rt_EDMS;
using Melnotro.TemplateManager.Common;
using Melnotro.Edp.Classes;
using EDP_Utilities;
using Melnotro.TemplateManager.DataInfo;
using System.Xml.Serialization;

namespace Melnotro.TemplateManager.Converters
{
    /// <summary>
    /// Converts a template kind to a string representation.
    /// </summary>
    public class TemplateKindToStringConverter : IValueConverter
    {
        /// <summary>
        /// Modifies the source data before passing it to the target for display in the UI.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null input, text that doesn't parse and parsed kinds missing from the switch all end
            // with this empty value.
            string resultString = string.Empty;
            
            TTemplateKind templateKind;
            // The generic TryParse overload is case-sensitive, so "tt_pcb" fails while "TT_PCB"
            // succeeds. Numeric text such as "2" also parses, even to a value the enum doesn't
            // define, and then matches no case.
            if (Enum.TryParse(value?.ToString(), out templateKind))
            {
                switch (templateKind)
                {
                    // Some labels differ from the enum names: for example, TT_CAMTastic shows as
                    // "CAM Document" and TT_ActiveBOM as "ActiveBOM Document".
                    case TTemplateKind.TT_BOM:
                        resultString = "BOM";
                        break;
                    case TTemplateKind.TT_Sheet_Schematic:
                        resultString = "Schematic";
                        break;
                    case TTemplateKind.TT_Sheet_Draftsman:
                        resultString = "Draftsman Sheet";
                        break;
                    case TTemplateKind.TT_Doc_Draftsman:
                        resultString = "Draftsman Document";
                        break;
                    case TTemplateKind.TT_Project:
                        resultString = "Project";
                        break;
                    case TTemplateKind.TT_Footprint:
                        resultString = "Footprint";
                        break;
                    case TTemplateKind.TT_Symbol:
                        resultString = "Symbol";
                        break;
                    case TTemplateKind.TT_OutputJobFile:
                        resultString = "Output Job File";
                        break;
                    case TTemplateKind.TT_PCB:
                        resultString = "PCB";
                        break;
                    case TTemplateKind.TT_ActiveBOM:
                        resultString = "ActiveBOM Document";
                        break;
                    case TTemplateKind.TT_MultiBoardSchematic:
                        resultString = "Multi-board Schematic";
                        break;
                    case TTemplateKind.TT_MultiBoardAssembly:
                        resultString = "Multi-board Assembly";
                        break;
                    case TTemplateKind.TT_Layerstack:
                        resultString = "Layerstack";
                        break;
                    case TTemplateKind.TT_CAMTastic:
                        resultString = "CAM Document";
                        break;
                    case TTemplateKind.TT_DBLib:
                        resultString = "Database Lib File";
                        break;
                    case TTemplateKind.TT_DBLink:
                        resultString = "Database Link File";
                        break;
                    case TTemplateKind.TT_Pcb3DLib:
                        resultString = "PCB3D Library";
                        break;
                    // Each script kind gets its own label naming both the language and unit or
                    // form, whereas TemplateKindToImageSourceConverter gives them all one image.
                    case TTemplateKind.TT_ScriptUnit_Delphi:
                        resultString = "Delphi Script Unit";
                        break;
                    case TTemplateKind.TT_ScriptForm_Delphi:
                        resultString = "Delphi Script Form";
                        break;
                    case TTemplateKind.TT_ScriptUnit_VB:
                        resultString = "VB Script Unit";
                        break;
                    case TTemplateKind.TT_ScriptForm_VB:
                        resultString = "VB Script Form";
                        break;
                    case TTemplateKind.TT_ScriptUnit_Javascript:
                        resultString = "Java Script Unit";
                        break;
                    case TTemplateKind.TT_ScriptForm_Javascript:
                        resultString = "Java Script Form";
                        break;
                    case TTemplateKind.TT_ScriptUnit_Tcl:
                        resultString = "TCL Script Unit";
                        break;
                    case TTemplateKind.TT_ScriptUnit_Basic:
                        resultString = "Basic Script Unit";
                        break;
                }
            }
            // Callers get an empty string, never null, so a bound text element shows nothing for
            // an unknown kind.
            return resultString;
        }

        /// <summary>
        /// Modifies the target data before passing it to the source object. This method is called only in TwoWay bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returning null means no edited label flows back to the source through this
            // converter.
            return null;
        }
    }
}
