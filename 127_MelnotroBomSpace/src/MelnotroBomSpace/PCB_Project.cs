/*
 * Reads a PCB project into variants. Action compiles the project when needed, takes its flattened
 * document and reads the notes. It then builds the default variant from the flattened components
 * of the kinds listed in MelnotroConstants.ReadersComponentKind, adding board placement when a
 * board exists. GetVariants then builds one Variant per project variant. Each one combines the
 * default rows adjusted by that variant's fitted states, the checkbox rows of the three note
 * collections for that variant's description, and the board row. When the project has no variants,
 * a temporary "-00" variant is added for the reading and removed afterwards.
 */
using System;
using System.Collections.Generic;
using SpacePCB = BOM_pcb.PcbBoardSpace;
using ConstantSpace;
using System.Windows.Forms;
using SpisokSpace;
using SpaceXML;

namespace MelnotroBomSpace
{
    using EDP = RT_Workspace;
    //Source Bom of PCB project
    class PCB_Project : BomSource
    {
        DefaultVariant default_variant;

        /// <summary>
        /// Initialised at declaration: C# runs derived field initializers before the base
        /// constructor, so the list exists when the base constructor calls Action.
        /// </summary>
        List<string[]> components = new List<string[]>();
        EDP.IDocument DocumentFlattened;

        /// <summary>
        /// All work happens in the base constructor's call sequence.
        /// </summary>
        public PCB_Project()
            : base()
        {
        }

        protected override void Action()
        {
            // Compiling first makes the flattened document reflect the current schematic.
            if (project.DM_NeedsCompile())
            {
                project.DM_Compile();
            }
            DocumentFlattened = project.DM_DocumentFlattened();
            ReadNotes();
            GetDefaultVariant();
        }

        /// <summary>
        /// Добавить вариант исполнения.
        /// </summary>
        private void AddVariant()
        {
            EDP.IProjectVariant variant = project.DM_AddProjectVariant();
            // The description becomes the VariableVariant Name, so UIDs are looked up with the
            // suffix "@-00".
            variant.DM_SetDescription("-00");
        }

        private void GetDefaultVariant()
        {
            string error_string = "";
            try
            {
                for (int i = 0; i < DocumentFlattened.DM_ComponentCount(); i++)
                {
                    if (Array.Exists(MelnotroConstants.ReadersComponentKind, element => element == (int)DocumentFlattened.DM_Components(i).DM_ComponentKind()))
                    {
                        EDP.IComponent temp_component = DocumentFlattened.DM_Components(i);
                        Component component = new Component(temp_component);
                        if (active_board != null)
                        {
                            component.GetBoard(active_board);
                        }
                        // An empty designator means true_designator rejected it. Reading stops at
                        // the first such component, but the rows already collected still form the
                        // default variant.
                        if (component.Values[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")].Equals(""))
                        {
                            shemas_report = false;
                            MessageBox.Show("В проекте обнаружены непронумерованные компоненты.\r\nВыполните действие Project\\Variants", "Нет вариантов исполнений!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            break;
                        }
                        components.Add(component.Values);
                    }
                }
            }
            catch (Exception ex)
            {
                error_string = "В проекте нарушена идентификация компонентов.\r\n" + ex.Message + "\r\nПроверьте идентификацию элементов:\r\nВыполните действия: Project\\Component Links...\r\nDesign\\Update PCB Document...";
                shemas_report = false;
            }
            default_variant = new DefaultVariant("default", components);
            // Checks runs only when allRight is already false, which GetDocuments sets when
            // several PCB documents exist.
            if (!allRight && !Checks())
            {
                error_string += "\r\nНарушена внутренняя идентификация проекта.";
                shemas_report = false;
            }
            if (!shemas_report)
            {
                MessageBox.Show(error_string, "Ошибка идентификации элементов!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // allRight ends equal to shemas_report.
            allRight = shemas_report;
        }

        /// <summary>
        /// Считать варианты исполнения проекта.
        /// </summary>
        protected override void GetVariants()
        {
            bool added = false;
            int ProjectVariantCount = project.DM_ProjectVariantCount();

            if (ProjectVariantCount == 0)
            {
                added = true;
                AddVariant();
                ProjectVariantCount = project.DM_ProjectVariantCount();
            }
            // Both arrays have one entry per project variant, including a temporary one.
            VariableVariant[] vv = new VariableVariant[ProjectVariantCount];
            variants = new Variant[vv.Length];

            //для каждого варианта:
            for (int i = 0; i < ProjectVariantCount; i++)
            {
                vv[i] = new VariableVariant(project.DM_ProjectVariants(i), default_variant, properties);
                vv[i].AddComponents(dn.CheckBoxs.VariantCollection(project.DM_ProjectVariants(i).DM_Description(), XMLConstants.tags_attributes));//добавить компоненты с чекбоксами
                vv[i].AddComponents(cn.CheckBoxs.VariantCollection(project.DM_ProjectVariants(i).DM_Description(), XMLConstants.tags_attributes));
                vv[i].AddComponents(mn.CheckBoxs.VariantCollection(project.DM_ProjectVariants(i).DM_Description(), XMLConstants.tags_attributes));
                // AddRange copies references, so every variant shares the same board row arrays.
                vv[i].AddComponents(idem_components);
                variants[i] = new Variant(vv[i].Name, vv[i].elements, vv[i].Properties);
            }
            if (added)
            {
                // Removal happens after the temporary variant's rows are copied into variants, so
                // the result keeps them.
                project.DM_RemoveProjectVariant(0);
            }
        }

        /// <summary>
        /// Проверить количество элементов.
        /// </summary>
        /// <returns>Количество элементов совпадает с количеством компонентов платы.</returns>
        private bool CheckCount()
        {
            // Compares the default variant's row count with the number of board placements.
            return default_variant.elements.Count == active_board.Coordinats.Count;
        }

        /// <summary>
        /// Проверить номера позиционного обозначения.
        /// </summary>
        /// <returns>Все элементы имеют позиционное обозначение.</returns>
        private bool CheckDesignators()
        {
            return !default_variant.elements.Exists(x => x[Array.IndexOf(XMLConstants.tags_attributes, "DM_PhysicalDesignator")].Equals(""));
        }

        /// <summary>
        /// Простые проверки.
        /// </summary>
        /// <returns>Успешность выполнения.</returns>
        protected override bool Checks()
        {
            // Without a board (more than one was found) there is nothing to check against.
            if (active_board == null)
            {
                return false;
            }
            // Both checks are evaluated before combining, so check_Ids runs even when the counts
            // differ.
            var t1 = CheckCount(); var t2 = check_Ids();
            return t1 && t2;
        }

        /// <summary>
        /// Постинициализация по завершению чтения всех документов.
        /// </summary>
        protected override void PostInitialization()
        {
        }

        /// <summary>
        /// Добавить позиционные обозначения в текущий проект.
        /// </summary>
        /// <param name="positions">Позиционные обозначения.</param>
        public override void GetPositions(Positions positions)
        {
        }
    }
}
