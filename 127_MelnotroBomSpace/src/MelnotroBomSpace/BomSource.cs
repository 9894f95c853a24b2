/*
 * Gathers the bill-of-materials data of the active project into rows of strings, one value per tag
 * in XMLConstants.tags_attributes, and groups them into the project's variants. The constructor
 * runs a fixed sequence. Initialization comes first, and it stops there when the project has free
 * documents. Otherwise GetDocuments finds the PCB and BOM documents and builds the board, then the
 * subclass hooks Action, GetVariants and PostInitialization run, with AddBoardComponent between
 * Action and GetVariants. AddBoardComponent puts a row for the board itself into idem_components.
 * GetVariants can then append that row to every variant, so the order of these calls matters.
 */
using System;
using System.Collections.Generic;
using PCB = RT_PCB;
using ProjectPropertiesSpace;
using ConstantSpace;
using SpacePCB = BOM_pcb.PcbBoardSpace;
using SpisokSpace;
using System.Linq;
using NotesSpace;
using NotesCADSpace;
using System.Windows.Forms;
using SpaceXML;
using Comparers;

namespace MelnotroBomSpace
{
    using EDP = RT_Workspace;
//Source Bom of any project
    abstract class BomSource
    {
        /// <summary>
        /// Built in Initialization; every other piece of project state (project interface, path,
        /// properties) is taken from it.
        /// </summary>
        protected ActiveProject active_project;
        protected string project_full_path;
        protected Variant[] variants;
        protected SpacePCB.Board active_board;
        protected MaterialsNotes mn;
        protected DocumentsNotes dn;
        protected ComplectNotes cn;
        protected EDP.IProject project;
        /// <summary>
        /// Two-column table: column 0 holds a parameter name and column 1 its value.
        /// </summary>
        protected string[,] properties;
        protected ProjectProperties pp;
        /// <summary>
        /// Rows that belong to the project as a whole rather than to one variant; the only row
        /// added here is the board row, and PCB_Project appends this list to each variant.
        /// </summary>
        protected List<string[]> idem_components;
        protected SpacePCB.PcbDocument pcb_document;
        protected EDP.IDocument bom_document;
        protected EDP.IDocument active_document;
        protected Positions positions;

        public ActiveProject ActiveProject { get { return active_project; } }
        /// <summary>
        /// Схема выполнена полностью.
        /// </summary>
        protected bool allRight = true;
        /// <summary>
        /// Схема исполнена полностью.
        /// </summary>
        protected bool shemas_report = true;
        /// <summary>
        /// Схема свободна.
        /// </summary>
        protected bool itsFree = true;
        /// <summary>
        /// Компоненты схемы прочитаны без ошибок идентификации.
        /// </summary>
        public bool ShemasReport{get{return shemas_report;}}
        /// <summary>
        /// Схема выполнена верно.
        /// </summary>
        public bool AllRight{get{return allRight;}}
        /// <summary>
        /// Варианты исполнения данного проекта.
        /// </summary>
        public Variant[] Variants { get { return variants; } }
        /// <summary>
        /// Полный путь директории проекта.
        /// </summary>
        public string ProjectPath { get { return project_full_path; } }
        /// <summary>
        /// Интерфейс проекта.
        /// </summary>
        public EDP.IProject IProject { get { return project; } }
        /// <summary>
        /// Свойства схемы.
        /// </summary>
        public string[,] DocumentProperties { get { return properties; } }

        /// <summary>
        /// Calls the abstract hooks from the base constructor. Derived field initializers have
        /// already run by then, but derived constructor bodies have not.
        /// </summary>
        public BomSource()
        {
            Initialization();
            // With free documents only Initialization has run: variants and active_board stay null
            // and itsFree becomes false.
            if (active_project.isFreeDocuments)
            {
                itsFree = false;
                return;
            }
            GetDocuments();
            Action();
            // Must precede GetVariants, which copies idem_components into each variant.
            AddBoardComponent();
            GetVariants();
            PostInitialization();
        }

        /// <summary>
        /// Инициализация основных переменных.
        /// </summary>
        private void Initialization()
        {
            active_project = new ActiveProject();
            project = active_project.Project;
            project_full_path = active_project.PrjectFullPath;
            pp = active_project.Properties;
            properties = pp.Properties;
            idem_components = new List<string[]>();
        }

        /// <summary>
        /// Считать свойства проекта.
        /// </summary>
        private void ReadProjectProperties()
        {
            properties = new string[project.DM_ParameterCount(), 2];
            for (int i = 0; i < project.DM_ParameterCount(); i++)
            {
                properties[i, 0] = project.DM_Parameters(i).DM_Name();
                properties[i, 1] = project.DM_Parameters(i).DM_Value();
            }
            pp = new ProjectProperties(properties);
            properties = pp.Properties;
        }

        /// <summary>
        /// Добавить информацию о плате.
        /// </summary>
        private void AddBoardComponent()
        {
            // active_board is null unless GetDocuments found exactly one PCB document.
            if (active_board == null)
            {
                return;
            }
            // Each value is written at the index of its tag name. Every name used here must exist
            // in XMLConstants.tags_attributes, otherwise IndexOf gives -1 and the write throws.
            string[] temp_board_component = new string[XMLConstants.tags_attributes.Length];
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Обозначение")] = active_board.Obozn;
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Наименование")] = active_board.Name;
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Формат")] = pp.GetProperties("Формат_PCB");
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Код_документа")] = pp.GetProperties("Код_документа");
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Fitted")] = "1";
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Раздел_Сп")] = active_board.Razdel;
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Board_filename")] = active_board.FileName;
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Кол-во слоев")] = active_board.LayersCount.ToString();
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "Толщина, мм")] = active_board.Height.ToString();
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "BOARD_OUTLINE")] = active_board.Outline;
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "BOARD_CUTOUT")] = active_board.CutOut;
            temp_board_component[Array.IndexOf(XMLConstants.tags_attributes, "DRILLED_HOLES")] = active_board.Drills;

            // Tags not set above become empty strings rather than null, so later .Equals("")
            // checks on any column of this row cannot hit a null.
            for (int i=0;i< temp_board_component.Length;i++)
            {
                if (temp_board_component[i]==null)
                {
                    temp_board_component[i] = "";
                }
            }
            idem_components.Add(temp_board_component);
        }

        /// <summary>
        /// Прочитать примечания.
        /// </summary>
        protected void ReadNotes()
        {
            // One NoteHandler feeds all three note collections; PCB_Project later reads their
            // CheckBoxs per variant description.
            NoteHandler notes = new NoteHandler(active_project);
            dn = new DocumentsNotes(notes);
            mn = new MaterialsNotes(notes);
            cn = new ComplectNotes(notes);
        }

        /// <summary>
        /// Получить документы проекта.
        /// </summary>
        private void GetDocuments()
        {
            active_document = active_project.ActiveServerDocument;
            EDP.IDocument temp_documentPCB = null;
            int pcb_counter = 0;
            // Counts PCB documents and keeps the last BOM document found; documents of other kinds
            // are ignored.
            for (int i = 0; i < project.DM_LogicalDocumentCount(); i++)
            {
                switch (project.DM_LogicalDocuments(i).DM_DocumentKind())
                {
                    case "PCB":
                        temp_documentPCB = project.DM_LogicalDocuments(i);
                        pcb_counter++;
                        break;
                    case "BOM":
                        bom_document = project.DM_LogicalDocuments(i);
                        break;
                }
            }
            // With no board, active_board stays null and allRight is left unchanged, so the board
            // row and board placement data are simply skipped later.
            if (pcb_counter == 0)
            {
                MessageBox.Show("В проекте отсутствует плата!");
                return;
            }
            if (pcb_counter == 1)
            {
                // The board's Obozn is replaced by the project property "Обозначение_PCB" right
                // after the board is read.
                pcb_document = new SpacePCB.PcbDocument(temp_documentPCB, project);
                active_board = pcb_document.Board;
                active_board.Obozn = pp.GetProperties("Обозначение_PCB");
            }
            else
            {
                // allRight = false here is what makes PCB_Project run Checks after building the
                // default variant.
                allRight = false;
                MessageBox.Show("Количество плат больше одной.");
            }
        }

        /// <summary>
        /// Проверка уникальности элементов.
        /// </summary>
        protected bool check_Ids()
        {
            // Requires variants and active_board to be set. It pools the rows of all variants and
            // keeps one row per UniqueID using Component_Repeat on that single column. It then
            // requires, for every board coordinate, some row whose UniqueID contains the
            // coordinate Id as a substring. For example, Id "A1" is found in "A1@-00". The result
            // is false as soon as one coordinate has no match.
            bool shit = true;
            List<string[]> temp_elements = new List<string[]>();
            foreach (Variant v in this.variants)
            {
                temp_elements.AddRange(v.elements);
            }
            int[] sravn_inds = { Array.IndexOf(XMLConstants.tags_attributes, "UniqueID") };
            temp_elements = temp_elements.Distinct(new Component_Repeat(sravn_inds)).ToList();
            string exception = "";
            for (int i = 0; i < active_board.Coordinats.Count; i++)
            {
                if (!temp_elements.Exists(s => s[Array.IndexOf(XMLConstants.tags_attributes, "UniqueID")].IndexOf(active_board.Coordinats[i].Id) != -1))
                {
                    shit = false;
                    exception += active_board.Coordinats[i].Id + "\r\n";
                }
            }
            return shit;
        }

        /// <summary>
        /// Добавить вариативные компоненты при наличии?
        /// </summary>
        protected abstract void GetVariants();

        /// <summary>
        /// Действия исполняемые после инициализации файла.
        /// </summary>
        protected abstract void Action();

        /// <summary>
        /// Простые проверки.
        /// </summary>
        /// <returns>Успешность выполнения.</returns>
        protected abstract bool Checks();

        /// <summary>
        /// Постинициализация по завершению чтения всех документов.
        /// </summary>
        protected abstract void PostInitialization();

        /// <summary>
        /// PCB_Project's override leaves the project unchanged.
        /// </summary>
        public abstract void GetPositions(Positions positions);
    }
}
