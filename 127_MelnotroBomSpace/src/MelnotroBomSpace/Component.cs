/*
 * Turns one design component into a row of strings aligned with XMLConstants.tags_attributes.
 * There are three sources: a schematic component, a component variation of a project variant, or a
 * component of a BOM document. Each constructor starts from a copy of the tag list, so every slot
 * first holds its own tag name as a "not set" marker. It then fills the slots from its source and
 * ends with PostInitialization, which normalises a few columns and blanks every slot still holding
 * its tag name. GetBoard can be called afterwards to add placement and layer data from the board,
 * and SetParameter writes a value back to a BOM component.
 */
using System;
using SpacePCB = BOM_pcb.PcbBoardSpace;
using PCB = RT_PCB;
using ConstantSpace;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace MelnotroBomSpace
{
    using EDP = RT_Workspace;
    /// <summary>
    /// Компонент проекта.
    /// </summary>
    class Component
    {
        /// <summary>
        /// Массив тэгов создаваемого компонента.
        /// </summary>
        string[] parametrs;
        /// <summary>
        /// Set only by GetBoard.
        /// </summary>
        SpacePCB.Board board;

        /// <summary>
        /// Exactly one of these three is set, chosen by the constructor used; the other two stay
        /// null.
        /// </summary>
        EDP.IComponent comp;
        EDP.IComponentVariation comp_var;
        EDP.IBomComponent bom_component;

        /// <summary>
        /// Компонент проекта.
        /// </summary>
        /// <param name="comp">Компонент.</param>
        public Component(EDP.IComponent comp)
        {
            this.comp = comp;
            Initialization();
            GetVariablesByComponent();
            PostInitialization();
        }

        /// <summary>
        /// Заменить значения переменных.
        /// </summary>
        /// <param name="parameter_name">Имя устанавливаемого параметра.</param>
        /// <param name="parameter_value">Значение устанавливаемого параметра.</param>
        public void SetParameter(string parameter_name, string parameter_value)
        {
            // Only valid for an instance built from an IBomComponent; otherwise bom_component is
            // null.
            bom_component.GetParameters().SetStrValue(parameter_name, parameter_value);
        }

        /// <summary>
        /// Получить информацию о компоненте платы.
        /// </summary>
        /// <param name="board">Структура PCB компонента.</param>
        public void GetBoard(SpacePCB.Board board)
        {
            // Matches the board coordinate whose Id, with backslashes removed, equals this row's
            // UniqueID. PostInitialization has already removed backslashes from that UniqueID.
            // Layer becomes "1" for the top layer and "0" otherwise.
            this.board = board;
            if (this.board == null)
            {
                return;
            }
            SpacePCB.Coordinats coordinat = this.board.Coordinats.Find(x => x.Id.Replace("\\", "").Equals(parametrs[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")]));
            bool pcb_layer = coordinat.Layer == PCB.TV6_Layer.eTopLayer;
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Layer")] = Convert.ToInt32(pcb_layer).ToString();
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "StandOff")] = coordinat.Standoff.ToString();
            // Z is measured from the board's bottom face. A top part with board Height 1.6 and
            // Standoff 0.5 gets Z 2.1, and a bottom part with the same standoff gets -0.5.
            if (pcb_layer)
            {
                parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Z")] = (this.board.Height + coordinat.Standoff).ToString();
            }
            else
            {
                parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Z")] = (-coordinat.Standoff).ToString();
            }
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "X")] = coordinat.X.ToString();
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Y")] = coordinat.Y.ToString();
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Rotation")] = coordinat.Rotation.ToString();
        }

        /// <summary>
        /// Получить верное обозначение компонента. (Без спец. символов в начале обозначения).
        /// </summary>
        /// <param name="s">Исходное обозначение.</param>
        /// <returns>Верное обозначения.</returns>
        private string true_designator(string s)
        {
            string temp = "";
            if (s == null)
            {
                return temp;
            }
            // The match is anchored at the start: optional word characters must be followed by at
            // least one digit. "R12" and "R1a" are kept, while "?R1", "R" and "" become "".
            Regex reg = new Regex(@"^\w*\d+");
            if (reg.Match(s).Success)
            {
                temp = s;
            }
            return temp;
        }

        /// <summary>
        /// Получить название раздела спецификации.
        /// </summary>
        /// <param name="s">Исходное название раздела спецификации.</param>
        /// <returns>Корректное название раздела спецификации.</returns>
        private string true_razdel_sp(string s)
        {
            // Comparison ignores case and returns the spelling from Constants.podrazdel_spec_name,
            // so any casing of a known section name comes back in the list's form. Null, empty or
            // unknown names give "Прочие изделия".
            if (String.IsNullOrEmpty(s))
            {
                return "Прочие изделия";
            }
            foreach (var r in Constants.podrazdel_spec_name)
            {
                if (String.Compare(r, s, true) == 0)
                {
                    return r;
                }
            }
            return "Прочие изделия";
        }

        /// <summary>
        /// Получить значения переменных по компоненту.
        /// </summary>
        private void GetVariablesByComponent()
        {
            string s;
            // Schematic parameter "Раздел" fills the "Раздел_Сп" column and "Обозначение элемента"
            // fills "Обозначение". Any parameter whose name equals a tag fills that tag, and all
            // other parameters are ignored.
            for (int i = 0; i < comp.DM_ParameterCount(); i++)
            {
                s = comp.DM_Parameters(i).DM_Name();
                switch (s)
                {
                    case "Раздел":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")] = comp.DM_Parameters(i).DM_Value();
                        break;
                    case "Обозначение элемента":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")] = comp.DM_Parameters(i).DM_Value();
                        break;
                    default:
                        if (Array.Exists(XMLConstants.tags_attributes, element => element == comp.DM_Parameters(i).DM_Name()))
                        {
                            parametrs[Array.IndexOf(XMLConstants.tags_attributes, comp.DM_Parameters(i).DM_Name())] = comp.DM_Parameters(i).DM_Value();
                        }
                        break;
                }
            }
            // Designator and UniqueID are taken from the component itself after the loop, so they
            // override parameters of the same name.
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")] = true_designator(comp.DM_PhysicalDesignator());
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")] = comp.DM_UniqueId();
        }

        /// <summary>
        /// Получить значения переменных по компоненту двухэтапной составляющей.
        /// </summary>
        private void GetVariablesByComponentVariation()
        {
            // Fitted is "0" for a not-fitted variation and "1" for any other kind.
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")] = Convert.ToInt32(comp_var.DM_VariationKind() != EDP.TVariationKind.eVariation_NotFitted).ToString();
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")] = comp_var.DM_PhysicalDesignator();
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")] = comp_var.DM_UniqueId();
            // A not-fitted variation keeps only the identity columns and Fitted; its varied
            // parameter values are not read.
            if (comp_var.DM_VariationKind() == EDP.TVariationKind.eVariation_NotFitted)
            {
                return;
            }
            for (int i = 0; i < comp_var.DM_VariationCount(); i++)
            {
                if (Array.IndexOf(XMLConstants.tags_attributes, comp_var.DM_Variations(i).DM_ParameterName()) != -1)
                {
                    parametrs[Array.IndexOf(XMLConstants.tags_attributes, comp_var.DM_Variations(i).DM_ParameterName())] = comp_var.DM_Variations(i).DM_VariedValue();
                }
            }
        }

        /// <summary>
        /// Right after Initialization each slot still holds its tag name, so switching on
        /// parametrs[i] dispatches by tag. Each case maps a tag to a BOM column, for example X to
        /// "Ref-X(mm)" and Fitted to "Quantity", where "0" gives "0" and anything else gives "1".
        /// </summary>
        private void GetVariablesByBomComponent()
        {
            EDP.IBomParameterDictionary bom_components = bom_component.GetParameters();
            for (int i = 0; i < parametrs.Length; i++)
            {
                switch (parametrs[i])
                {
                    case "Раздел_Сп":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")] = true_razdel_sp(bom_components.GetStrValue("Раздел"));
                        break;
                    case "Обозначение":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")] = bom_components.GetStrValue("Обозначение");
                        break;
                    case "X":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "X")] = bom_components.GetStrValue("Ref-X(mm)");
                        break;
                    case "Y":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Y")] = bom_components.GetStrValue("Ref-Y(mm)");
                        break;
                    case "DM_PhysicalDesignator":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")] = true_designator(bom_components.GetStrValue("Designator"));
                        break;
                    case "Fitted":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")] = bom_components.GetStrValue("Quantity").Equals("0") ? "0" : "1";
                        break;
                    case "Part Number":
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Part Number")] = "";
                        // With no configured bom_parameters the part number is the BOM "Comment".
                        if (MelnotroConstants.bom_parameters.Length == 0)
                        {
                            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Part Number")] = bom_components.GetStrValue("Comment");
                            break;
                        }
                        // Otherwise the part number is built by concatenating each non-empty
                        // parameter value followed by its configured Value. With entries (A, "-")
                        // and (B, ""), A = "10k" and B empty, the result is "10k-".
                        for (int j = 0; j < MelnotroConstants.bom_parameters.Length; j++)
                        {
                            string temp = bom_components.GetStrValue(MelnotroConstants.bom_parameters[j].Name);
                            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Part Number")] += !string.IsNullOrEmpty(temp) ? temp + MelnotroConstants.bom_parameters[j].Value : string.Empty;
                        }
                        break;
                    default:
                        // Takes the BOM column of the same name when it is non-empty; otherwise
                        // the slot keeps its tag name and PostInitialization blanks it.
                        parametrs[Array.IndexOf(XMLConstants.tags_attributes, parametrs[i])] = !string.IsNullOrEmpty(bom_components.GetStrValue(parametrs[i])) ? bom_components.GetStrValue(parametrs[i]) : parametrs[Array.IndexOf(XMLConstants.tags_attributes, parametrs[i])];
                        break;
                }
                if (parametrs[i] == null)
                {
                    parametrs[i] = "";
                }
            }
        }
        /// <summary>
        /// Компонент проекта.
        /// </summary>
        /// <param name="comp_var">Компонент вариативной составляющей варианта исполнения.</param>
        public Component(EDP.IComponentVariation comp_var)
        {
            this.comp_var = comp_var;
            Initialization();
            GetVariablesByComponentVariation();
            PostInitialization();
        }

        /// <summary>
        /// Компонент проекта.
        /// </summary>
        /// <param name="bom_component">Компонент BOM-документа.</param>
        public Component(EDP.IBomComponent bom_component)
        {
            this.bom_component = bom_component;
            Initialization();
            GetVariablesByBomComponent();
            PostInitialization();
        }

        /// <summary>
        /// Значения компонента.
        /// </summary>
        public string[] Values { get { return parametrs; } }

        private void Initialization()
        {
            // Copies the tag list so rows never share the constant array; the copied tag names
            // serve as "not set" markers until PostInitialization.
            parametrs = (string[])XMLConstants.tags_attributes.Clone();
        }

        /// <summary>
        /// Провести постинициализацию данных компонента.
        /// </summary>
        private void PostInitialization()
        {
            // Requires a non-null UniqueID; backslashes are dropped so the value can be compared
            // with board coordinate Ids and variant UIDs.
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")] = parametrs[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")].Replace("\\", "");
            // Наименование always mirrors Part Number.
            parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")] = parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Part Number")];
            // A section still holding its tag name or left empty defaults to "Прочие изделия".
            if (parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")].Equals("Раздел_Сп") || parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")].Equals(""))
            {
                parametrs[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")] = "Прочие изделия";
            }
            try
            {
                // Any slot still equal to its own tag name was never filled and becomes empty. A
                // null slot throws here; the message box shows the error and the remaining slots
                // are left as they are.
                for (int i = 0; i < XMLConstants.tags_attributes.Length; i++)
                {
                    if (parametrs[i].Equals(XMLConstants.tags_attributes[i]))
                    {
                        parametrs[i] = "";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }  
    }
}
